using OneApp.PageModels.Music.Tidal;
using OneApp.Pages.Music.Base;

namespace OneApp.Pages.Music.Tidal;

/// <summary>
/// TIDAL artist radio details; the list and header come from the details base.
/// </summary>
public class TidalArtistRadioDetailsPage : MediaDetailsArchetypePageBase
{
    public TidalArtistRadioDetailsPage(TidalArtistRadioDetailsPageViewModel model) : base(model)
    {
    }
}
