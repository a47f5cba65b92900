/*
 * Maps both the media library's IMediaItem and TelveRoerTrackInfo onto PlayerTrackMetadata for the
 * player.
 */
using MediaManager.Library;
using OneApp.Core.Models.Product.Playback;

namespace OneApp.SharedPlatforms.Services.RalvinexMediaManager
{
    public static class TelveRoerItemExtensions
    {
        public static PlayerTrackMetadata ToPlayerTrackMetaData(this IMediaItem item)
        {
            return new PlayerTrackMetadata
            {
                PlayQueueItemId = item.Id,
                TrackName = item.DisplayTitle,
                ArtistName = item.Artist,
                CoverImageUrl = item.ImageUri,
                Duration = (int)item.Duration.TotalSeconds
            };
        }

        public static PlayerTrackMetadata ToPlayerTrackMetadata(this TelveRoerTrackInfo info)
        {
            // Every field is read through ?., so a null info gives metadata with all fields null
            // instead of throwing; the IMediaItem mapper above leaves CoverLargeImageUrl unset.
            return new PlayerTrackMetadata
            {
                PlayQueueItemId = info?.QueueItemId,
                TrackName = info?.Title,
                ArtistName = info?.ArtistName,
                CoverImageUrl = info?.ImageUrl,
                CoverLargeImageUrl = info?.LargeImageUrl,
                Duration = info?.Duration
            };
        }
    }
}
