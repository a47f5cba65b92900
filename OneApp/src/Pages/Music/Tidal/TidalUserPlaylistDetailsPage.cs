using OneApp.PageModels.Music.Tidal;
using OneApp.Pages.Music.Base;
using OneApp.Sources.Tidal.Models;

namespace OneApp.Pages.Music.Tidal;

/// <summary>
/// The user's own TIDAL playlist; the list and header come from the details base.
/// </summary>
public class TidalUserPlaylistDetailsPage : PlaylistDetailsArchetypePageBase<AppTidalPlaylist>
{
    public TidalUserPlaylistDetailsPage(TidalUserPlaylistDetailsPageViewModel model) : base(model)
    {
    }
}
