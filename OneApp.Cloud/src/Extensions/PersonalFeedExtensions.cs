/*
 * Converts personalized feed DTOs into core feed items, either one at a time or as a list, copying
 * every field unchanged.
 */
using OneApp.Cloud.DTO.Notifications;
using OneApp.Core.Models;
namespace OneApp.Cloud.Extensions;

public static class PersonalFeedExtensions
{
    /// <summary>
    /// Converts to.
    /// </summary>
    /// <param name="dtos">The dtos.</param>
    public static List<PersonalizedFeed> Convert(this List<PersonalizedFeedDto> dtos)
    {
        // A null list returns null; otherwise each element is converted in order by the
        // single-item overload.
        return dtos?.Select(s => s.Convert()).ToList();
    }
    /// <summary>
    /// Converts to.
    /// </summary>
    /// <param name="dto">The dto.</param>
    public static PersonalizedFeed Convert(this PersonalizedFeedDto? dto)
    {
        // Every field is copied straight across; the DTO must be non-null here even though the
        // parameter is declared nullable.
        return new PersonalizedFeed
        {
            FeedItemId = dto.FeedItemId,
            EventTime = dto.EventTime,
            EndTime = dto.EndTime,
            Category = dto.Category,
            Header = dto.Header,
            TagCaption = dto.TagCaption,
            Message = dto.Message,
            Disclaimer = dto.Disclaimer,
            ImageUrl = dto.ImageUrl,
            IsRead = dto.IsRead,
            RelatedToSn = dto.RelatedToSn,
            ButtonText = dto.ButtonText,
            ButtonAction = dto.ButtonAction,
            AdditionalParameters = dto.AdditionalParameters
        };
    }
}
