/*
 * Converts the marketing permissions DTO into the core model. A null DTO still gives a non-null
 * info object whose fields are all null. Each nested opt-in DTO is converted by the private
 * overload, which keeps only the opt-in flag and its last-updated time.
 */
using OneApp.Cloud.DTO.Marketing;
using OneApp.Core.Models.Marketing;

namespace OneApp.Cloud.Extensions;

internal static class MarketingExtensions
{
    internal static MarketingPermissionsInfo FromDto(this MarketingPermissionsDto? marketingPermissionsDto)
    {
        return new MarketingPermissionsInfo
        {
            HasAnyInterests = marketingPermissionsDto?.HasAnyInterests,
            PushMarketing = marketingPermissionsDto?.PushMarketing?.FromDto(),
            HeadphoneInterest = marketingPermissionsDto?.HeadphoneInterest?.FromDto(),
            Language = marketingPermissionsDto?.Language,
            LatestUpdate = marketingPermissionsDto?.LatestUpdate,
            Services = marketingPermissionsDto?.Services?.FromDto(),
            SpeakerInterest = marketingPermissionsDto?.SpeakerInterest?.FromDto(),
            Surveys = marketingPermissionsDto?.Surveys?.FromDto(),
            TelevisionInterest = marketingPermissionsDto?.TelevisionInterest?.FromDto()
        };
    }

    /// <summary>
    /// This is the overload called for each nested opt-in section above; a null section returns
    /// null.
    /// </summary>
    private static MarketingOptInInfo? FromDto(this MarketingOptInDto? marketingOptInDto)
    {
        if (marketingOptInDto == null)
        {
            return null;
        }

        return new MarketingOptInInfo
        {
            IsOptIn = marketingOptInDto.IsOptIn,
            LastUpdated = marketingOptInDto.LastUpdated
        };
    }
}
