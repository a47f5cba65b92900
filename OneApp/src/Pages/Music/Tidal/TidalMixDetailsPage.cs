using OneApp.PageModels.Music.Tidal;
using OneApp.Pages.Music.Base;
using OneApp.Sources.Tidal.Models;

namespace OneApp.Pages.Music.Tidal;

/// <summary>
/// TIDAL mix details; the list and header come from the details base.
/// </summary>
public class TidalMixDetailsPage : MixDetailsArchetypePageBase<AppTidalMix>
{
    public TidalMixDetailsPage(TidalMixDetailsPageViewModel model) : base(model)
    {
    }
}
