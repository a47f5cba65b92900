/*
 * Builds a minimal album for DLNA content: only Title is supplied and Image can be assigned later.
 * Every other member keeps its default of null or 0.
 */
using OneApp.Core.Interfaces.Playback;
using IImage = OneApp.Core.Interfaces.Playback.IImage;
using OneApp.Core.Models.Content;

namespace OneApp.Sources.Dlna.Models;

class DlnaAlbum(string title) : IAlbum
{
    public string Id { get; }
    public string SourceId { get; }
    /// <summary>
    /// Always reports Dlna as the source.
    /// </summary>
    public ContentSource ContentSource => ContentSource.Dlna;
    public string Title { get; } = title;
    public int ReleaseYear { get; }
    public IImage Image { get; set; }
    public IArtist MainArtist { get; }
    public List<string> TrackIds { get; }
    public List<ITrack> Tracks { get; }
}
