using OneApp.Core.Interfaces.Playback;
using OneApp.Core.Models.Content;
using OneApp.Sources.Tidal.Entities;

namespace OneApp.Sources.Radio.Models;

/// <summary>
/// The TIDAL radio of a track: the tracks TIDAL picks around the seed track, whose id it carries.
/// </summary>
public class AppTrackRadio : IContentItem
{
    public AppTrackRadio(TidalTrack tidalTrack)
    {
        Id = tidalTrack.Id.ToString();
    }

    public string Id { get; }

    public string SourceId => Id;

    public ContentSource ContentSource => ContentSource.Tidal;
}
