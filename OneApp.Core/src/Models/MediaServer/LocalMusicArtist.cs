/*
 * Models a music artist from a local DLNA source, built from the artist name alone; Image can be
 * assigned after construction.
 */
using OneApp.Core.Interfaces.Playback;
using IImage = OneApp.Core.Interfaces.Playback.IImage;
using OneApp.Core.Models.Content;

namespace OneApp.Core.Models.MediaServer;

public class LocalMusicArtist(string artist) : IArtist
{
    public string Id { get; }
    public string Name { get; } = artist;
    public string SourceId { get; }
    public IImage Image { get; set; }
    /// <summary>
    /// Every instance reports Dlna as its content source.
    /// </summary>
    public ContentSource ContentSource => ContentSource.Dlna;
}
