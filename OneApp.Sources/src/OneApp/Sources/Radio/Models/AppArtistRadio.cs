using OneApp.Core.Interfaces.Playback;
using OneApp.Core.Models.Content;
using OneApp.Sources.Tidal.Entities;

namespace OneApp.Sources.Radio.Models;

/// <summary>
/// The TIDAL radio of an artist: the tracks TIDAL picks around the artist, whose id it carries.
/// </summary>
public class AppArtistRadio : IContentItem
{
    public AppArtistRadio(TidalArtist tidalArtist)
    {
        Id = tidalArtist.Id.ToString();
    }

    public string Id { get; }

    public string SourceId => Id;

    public ContentSource ContentSource => ContentSource.Tidal;
}
