using OneApp.PageModels.Music.Tidal;
using OneApp.Pages.Music.Base;

namespace OneApp.Pages.Music.Tidal;

/// <summary>
/// TIDAL artist details; the list and header come from the details base.
/// </summary>
public class TidalArtistDetailsPage : MediaDetailsArchetypePageBase
{
    public TidalArtistDetailsPage(TidalArtistDetailsPageViewModel model) : base(model)
    {
    }
}
