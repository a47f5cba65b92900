/*
 * Metadata for a stored track, with artist, album and duration; the ImageList is passed straight
 * to the base instead of being converted.
 */
using OneApp.Dratedex.Api.Common;
using OneApp.Core.Models.Content;
using OneApp.Core.Models.Product.Playback;

namespace OneApp.Dratedex.Models.Playback
{
    public class StoredMusicMetadata : Metadata
    {
        /// <summary>
        /// trackId is used both as the base source id and as TrackId; Album and Duration are
        /// inherited members set here.
        /// </summary>
        public StoredMusicMetadata(
            string playQueueItemId,
            string trackId,
            ContentSource contentSource,
            string name,
            int? duration,
            string artistName,
            string? album,
            ImageList image) : base(playQueueItemId, trackId, contentSource, image)
        {
            TrackId = trackId;
            Name = name;
            Album = album;
            ArtistName = artistName;
            Duration = duration;
        }

        public string ArtistName { get; }

        public string TrackId { get; }

        /// <summary>
        /// The provider is always reported as Deezer.
        /// </summary>
        public virtual ContentProvider ContentProvider => ContentProvider.Deezer;
    }
}
