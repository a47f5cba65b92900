/*
 * Describes a local music track as an ITrack with settable metadata that is always readable and
 * tagged LocalMusic.
 */
using OneApp.Core.Interfaces.Playback;
using IImage = OneApp.Core.Interfaces.Playback.IImage;
using OneApp.Core.Models.Content;

namespace OneApp.Core.Models.MediaServer;

public class LocalMusicTrack : ITrack
{
    public string Title { get; set; }
    public int Duration { get; set; }
    public string SourceUrl { get; set; }
    public IImage Image { get; set; }
    public IArtist MainArtist { get; set; }
    public IAlbum Album { get; set; }
    public string SourceId { get; set; }
    /// <summary>
    /// Id has no storage of its own and mirrors SourceId.
    /// </summary>
    public string Id => SourceId;
    public bool Readable => true;
    public ContentSource ContentSource => ContentSource.LocalMusic;
}
