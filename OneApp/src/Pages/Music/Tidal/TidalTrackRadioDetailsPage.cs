using OneApp.PageModels.Music.Tidal;
using OneApp.Pages.Music.Base;

namespace OneApp.Pages.Music.Tidal;

/// <summary>
/// TIDAL track radio details; the list and header come from the details base.
/// </summary>
public class TidalTrackRadioDetailsPage : MediaDetailsArchetypePageBase
{
    public TidalTrackRadioDetailsPage(TidalTrackRadioDetailsPageViewModel model) : base(model)
    {
    }
}
