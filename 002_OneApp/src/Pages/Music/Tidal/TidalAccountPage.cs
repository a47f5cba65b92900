using OneApp.Layouts.Archetypes;
using OneApp.PageModels.Music;

namespace OneApp.Pages.Music.Tidal;

/// <summary>
/// TIDAL account; layout and content come from the archetype and page model.
/// </summary>
public class TidalAccountPage : FixedArchetype
{
    public TidalAccountPage(TidalAccountPageViewModel model) : base(model)
    {
    }
}
