/*
 * Describes a playable track: title, duration, source URL, a readable flag, image, main artist and
 * album.
 */
using OneApp.Core.Models.Content;

namespace OneApp.Core.Interfaces.Playback
{
    public interface ITrack : IContentItem
    {
        string Title { get; }
        int Duration { get; }
        string SourceUrl { get; }
        bool Readable { get; }
        IImage Image { get; }
        IArtist MainArtist { get; }
        IAlbum Album { get;  }
    }
}
