using OneApp.PageModels.Music.Tidal;
using OneApp.Pages.Music.Base;

namespace OneApp.Pages.Music.Tidal;

/// <summary>
/// TIDAL album details; the list and header come from the details base.
/// </summary>
public class TidalAlbumDetailsPage : MediaDetailsArchetypePageBase
{
    public TidalAlbumDetailsPage(TidalAlbumDetailsPageViewModel model) : base(model)
    {
    }
}
