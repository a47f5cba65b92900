using OneApp.Layouts.Archetypes;
using OneApp.PageModels.Music.Deezer;

namespace OneApp.Pages.Music.Deezer;

/// <summary>
/// Deezer sign-in; layout and content come from the archetype and page model.
/// </summary>
public class DeezerSignInView : FixedArchetype
{
    public DeezerSignInView(DeezerSignInViewModel model) : base(model)
    {
    }
}
