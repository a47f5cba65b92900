/*
 * Builds playback Metadata models from play-queue items or now-playing notification payloads, and
 * converts notification and API image lists into the core ImageList type. Play-queue items are
 * resolved to their playable content and dispatched by runtime type in the private From overload.
 * That overload uses ContentConverter to turn a content provider into a ContentSource. The
 * notification overloads read payload fields directly, and those for net radio, number-and-name
 * and legacy data always report ContentSource.None.
 */
namespace OneApp.Dratedex.Helpers
{
    using System;
    using System.Collections.Generic;
    using System.Linq;
    using OneApp.Dratedex.Api.Common;
    using OneApp.Dratedex.Api.Content.Models;
    using OneApp.Dratedex.Api.Content.Models.Stations;
    using OneApp.Dratedex.Api.Content.Models.Tracks;
    using OneApp.Dratedex.Api.Notification.Notifications;
    using OneApp.Dratedex.Api.Zone.Resources.Playqueue;
    using OneApp.Dratedex.Extensions;
    using OneApp.Dratedex.Models.Playback;
    using OneApp.Core.Models.Content;
    using OneApp.Core.Models.Product.Playback;
    using ImageInfo = OneApp.Dratedex.Api.Notification.Notifications.ImageInfo;
    using ImageList = OneApp.Core.Models.Product.Playback.ImageList;

    internal static class MetadataConverter
    {
        /// <summary>
        /// Null gives null. Each entry's Size goes through ToString, unlike the BnrImage overload,
        /// which passes its size through unchanged.
        /// </summary>
        public static ImageList Convert(Api.Notification.Notifications.ImageList imageList)
        {
            if (imageList is null)
            {
                return null;
            }

            return new ImageList(imageList.Select(i => new Core.Models.Product.Playback.ImageInfo(i.Url, i.Size.ToString(), i.MediaType)));
        }

        public static ImageList Convert(Api.Common.BnrImage image)
        {
            if (image is null)
            {
                return null;
            }

            return new ImageList(image.Select(i => new Core.Models.Product.Playback.ImageInfo(i.Url, i.Size, i.MediaType)));
        }

        public static Metadata From(PlayQueueItem playQueueItem)
        {
            if (playQueueItem == null)
            {
                return null;
            }

            // A null item gives null, as does any content type the private overload does not
            // handle.
            return From(playQueueItem.Id, playQueueItem.GetPlayableContent());
        }

        public static Metadata From(NowPlayingStoredMusicNotificationData data)
        {
            // Takes the first image list that is non-null and has entries, trying track, then
            // album, then artist images. For example, an empty track list and a filled album list
            // yield the album images; if none qualify, the images are null.
            var availableImages = new List<ImageList>
            {
                Convert(data.TrackImage),
                Convert(data.AlbumImage),
                Convert(data.ArtistImage)
            }.FirstOrDefault(i => i is not null && i.Any());

            // Parsing ignores case and treats a null source as empty text. When parsing fails,
            // contentSource keeps the enum's default value instead of raising an error.
            Enum.TryParse(data.OriginalSource ?? string.Empty, true, out ContentSource contentSource);
            // The id falls back to the name when the notification has no play-queue item id.
            return new StoredMusicMetadata(
                data.PlayQueueItemId ?? data.Name,
                data.TrackId,
                contentSource,
                data.Name,
                data.Duration,
                data.Artist,
                data.Album,
                availableImages);
        }

        public static Metadata From(NowPlayingNetRadioNotificationData data)
        {
            const ContentSource nowPlayingNetRadioSource = ContentSource.None;
            return new NetRadioMetadata(
                data.PlayQueueItemId ?? data.Name,
                data.StationId,
                data.Name,
                data.LiveDescription,
                nowPlayingNetRadioSource,
                data.Image?.Convert());
        }

        /// <summary>
        /// Only the number and name come from the payload; the ids are an empty string and null,
        /// and there are no images.
        /// </summary>
        public static Metadata From(NumberAndNameNotificationData data)
        {
            const ContentSource source = ContentSource.None;
            return new NumberAndNameMetadata(
                string.Empty,
                null,
                data.Number,
                data.Name,
                source,
                null);
        }

        public static Metadata From(NowPlayingLegacyNotificationData data)
        {
            const ContentSource source = ContentSource.None;
            return new LegacyMetadata(null, null, data.TrackNumber, source, null);
        }

        /// <summary>
        /// A track becomes stored-music metadata with duration and artist but no album. A Deezer
        /// station is also treated as stored music, with no duration, artist or album. Any other
        /// station becomes net radio metadata that uses its BnrImage directly. A favorite-list
        /// station uses its inner station, and when that is null its id, name and image are null.
        /// Any other content yields null.
        /// </summary>
        private static Metadata From(string playQueueItemId, PlayableContent playableContent)
        {
            switch (playableContent)
            {
                case Track track:
                    return new StoredMusicMetadata(
                        playQueueItemId,
                        track.Id,
                        ContentConverter.ToBnrModel(track.GetContentProvider()),
                        track.Name,
                        track.Duration,
                        track.ArtistName,
                        null,
                        Convert(track.GetMostSpecificImage()));
                case Station station:
                    return station is DeezerStation
                        ? new StoredMusicMetadata(
                            playQueueItemId,
                            station.Id,
                            ContentConverter.ToBnrModel(station.GetContentProvider()),
                            station.Name,
                            null,
                            null,
                            null,
                            Convert(station.BnrImage))
                        : new NetRadioMetadata(
                            playQueueItemId,
                            station.Id,
                            station.Name,
                            ContentSource.None,
                            station.BnrImage);
                case FavoriteListStation favoriteListStation:
                    var favoriteStation = favoriteListStation.Station;
                    return new NetRadioMetadata(
                        playQueueItemId,
                        favoriteStation?.Id,
                        favoriteStation?.Name,
                        ContentSource.None,
                        favoriteStation?.BnrImage);
                default:
                    return null;
            }
        }
    }
}
