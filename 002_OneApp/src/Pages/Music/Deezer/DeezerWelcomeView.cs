using OneApp.Layouts.Archetypes;
using OneApp.PageModels.Music.Deezer;

namespace OneApp.Pages.Music.Deezer;

/// <summary>
/// Deezer welcome; layout and content come from the archetype and page model.
/// </summary>
public class DeezerWelcomeView : FixedArchetype
{
    public DeezerWelcomeView(DeezerWelcomeViewModel model) : base(model)
    {
    }
}
