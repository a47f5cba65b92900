/*
 * Turns a flattened list of playback nodes into per-item display metadata for a player queue. Only
 * BnrPlaybackNode entries produce output, so the result can be shorter than the input. Stations,
 * including those wrapped in a favorite list, are rewrapped as NetRadioTrack so that tracks and
 * stations share one image-selection path.
 */
namespace OneApp.Dratedex.Helpers
{
    using System.Collections.Generic;
    using System.Linq;
    using OneApp.Dratedex.Api.Common;
    using OneApp.Dratedex.Api.Content.Models;
    using OneApp.Dratedex.Api.Content.Models.Stations;
    using OneApp.Dratedex.Api.Content.Models.Tracks;
    using OneApp.Dratedex.Models.Playback;
    using OneApp.Core.Models.Playback;
    using OneApp.Core.Models.Product.Playback;

    public static class PlayQueueMappers
    {
        public static List<PlayerTrackMetadata> ToMetadata(IEnumerable<PlaybackNode> flattenPlaybackNodes)
        {
            var playerTrackMetadata = new List<PlayerTrackMetadata>();

            foreach (var node in flattenPlaybackNodes)
            {
                if (node is BnrPlaybackNode)
                {
                    var tracks = new PlayerTrackMetadata();

                    var bnrPlaybackNode = node as BnrPlaybackNode;
                    var playableContent = bnrPlaybackNode?.PlayQueueItem?.GetPlayableContent();

                    var track = playableContent as Track;
                    var station = playableContent as Station ?? (playableContent as FavoriteListStation)?.Station;

                    if (station != null)
                    {
                        // Wrapping the station as a track lets the cover selection below read its
                        // images through Image.
                        track = new NetRadioTrack(station.Id, station.Name, station.BnrImage);
                    }

                    // Looks up the first entry overall, then the entries labelled "small",
                    // "medium" and "large". CoverImageUrl prefers "medium", then "large", "small"
                    // and the first entry. CoverLargeImageUrl prefers "large", then "medium",
                    // "small" and the first entry. For entries [large, small] there is no
                    // "medium", so both URLs come from the "large" entry.
                    if (track?.Image?.Any() == true)
                    {
                        var smallImage = track.Image.FirstOrDefault();
                        var mediumImage = track.Image.FirstOrDefault(i => i.Size == "small");
                        var largeImage = track.Image.FirstOrDefault(i => i.Size == "medium");
                        var xLargeImage = track.Image.FirstOrDefault(i => i.Size == "large");
                        var coverImage = BestOptionNotNull(
                            largeImage,
                            xLargeImage,
                            mediumImage,
                            smallImage);
                        tracks.CoverImageUrl = coverImage?.Url;
                        var coverLargeImage = BestOptionNotNull(
                            xLargeImage,
                            largeImage,
                            mediumImage,
                            smallImage);
                        tracks.CoverLargeImageUrl = coverLargeImage?.Url;
                    }
                    else if (track?.Artists != null)
                    {
                        var artistImages = track.Artists.FirstOrDefault()?.BnrImage;
                        var smallImage = artistImages?.FirstOrDefault();
                        var mediumImage = artistImages?.FirstOrDefault(i => i.Size == "small");
                        var largeImage = artistImages?.FirstOrDefault(i => i.Size == "medium");
                        var xLargeImage = artistImages?.FirstOrDefault(i => i.Size == "large");
                        var coverImage = BestOptionNotNull(
                            largeImage,
                            xLargeImage,
                            mediumImage,
                            smallImage);
                        tracks.CoverImageUrl = coverImage?.Url;
                        var coverLargeImage = BestOptionNotNull(
                            xLargeImage,
                            largeImage,
                            mediumImage,
                            smallImage);
                        tracks.CoverLargeImageUrl = coverLargeImage?.Url;
                    }

                    tracks.Id = track?.Id;
                    tracks.TrackName = track?.Name;
                    tracks.ArtistName = track?.ArtistName;
                    tracks.PlayQueueItemId = bnrPlaybackNode.PlayQueueItemId;
                    // The item counts as removable only when its play-queue item can build a
                    // delete request; a missing item gives false.
                    tracks.CanBeRemovedFromQueue = bnrPlaybackNode?.PlayQueueItem?.BuildDeleteRequest() != null;
                    tracks.CurrentPlaybackNode = bnrPlaybackNode;
                    playerTrackMetadata.Add(tracks);
                }
            }

            return playerTrackMetadata;
        }

        /// <summary>
        /// Returns the first non-null argument in order, or default when all are null.
        /// </summary>
        static T BestOptionNotNull<T>(params T[] items)
        {
            return items.FirstOrDefault(i => i != null);
        }
    }
}
