/*
 * Describes an album content item: title, release year, artwork, main artist and tracks.
 */
using OneApp.Core.Models.Content;
using System.Collections.Generic;

namespace OneApp.Core.Interfaces.Playback
{
    public interface IAlbum : IContentItem
    {
        string Title { get; }
        int ReleaseYear { get; }
        IImage Image { get; }
        IArtist MainArtist { get; }
        /// <summary>
        /// Nothing here ties TrackIds to Tracks in count or order.
        /// </summary>
        List<string> TrackIds { get; }
        List<ITrack> Tracks { get; }
    }
}
