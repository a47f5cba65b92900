using OneApp.PageModels.Music.Tidal;
using OneApp.Pages.Music.Base;
using OneApp.Sources.Tidal.Models;

namespace OneApp.Pages.Music.Tidal;

/// <summary>
/// TIDAL playlist details; the list and header come from the details base.
/// </summary>
public class TidalPlaylistDetailsPage : PlaylistDetailsArchetypePageBase<AppTidalPlaylist>
{
    public TidalPlaylistDetailsPage(TidalPlaylistDetailsPageViewModel model) : base(model)
    {
    }
}
