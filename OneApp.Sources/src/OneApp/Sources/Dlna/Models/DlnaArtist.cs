/*
 * Wraps a bare artist name as an IArtist for playback, always reporting DLNA as its content
 * source.
 */
using OneApp.Core.Interfaces.Playback;
using IImage = OneApp.Core.Interfaces.Playback.IImage;
using OneApp.Core.Models.Content;

namespace OneApp.Sources.Dlna.Models;

internal class DlnaArtist : IArtist
{
    public DlnaArtist(string artist)
    {
        Name = artist;
    }

    public string Id { get; }

    public string SourceId { get; }

    public ContentSource ContentSource => ContentSource.Dlna;

    public string Name { get; }

    /// <summary>
    /// Stays null until a caller assigns an image.
    /// </summary>
    public IImage Image { get; set; }
}
