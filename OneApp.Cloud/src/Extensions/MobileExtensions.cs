/*
 * Copies the CDN host and country code from the mobile context DTO into the core model.
 */
using OneApp.Cloud.DTO.Mobile;
using OneApp.Core.Models.Mobile;

namespace OneApp.Cloud.Extensions;

internal static class MobileExtensions
{
    internal static MobileContextInfo FromDto(this MobileContextDto mobileContextDto)
    {
        return new MobileContextInfo
        {
            BaseCdnHost = mobileContextDto.BaseCdnHost,
            CountryCode = mobileContextDto.CountryCode
        };
    }
}
