/*
 * Wraps a local music album as an IAlbum that is known only by its title, with its content source
 * fixed to Dlna.
 */
using OneApp.Core.Interfaces.Playback;
using IImage = OneApp.Core.Interfaces.Playback.IImage;
using OneApp.Core.Models.Content;
using System.Collections.Generic;

namespace OneApp.Core.Models.MediaServer;

public class LocalMusicAlbum : IAlbum
{
    public LocalMusicAlbum(string title)
    {
        Title = title;
    }

    public ContentSource ContentSource => ContentSource.Dlna;
    /// <summary>
    /// Only Title is assigned; these get-only members have no setter, so they keep their default
    /// values.
    /// </summary>
    public string Id { get; }
    public string Title { get; }
    public string SourceId { get; }
    public int ReleaseYear { get; }
    public IImage Image { get; }
    public IArtist MainArtist { get; }
    public List<string> TrackIds { get; }
    public List<ITrack> Tracks { get; }
}
