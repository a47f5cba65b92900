using OneApp.Layouts.Archetypes;
using OneApp.PageModels.Music;
using OneApp.Views.Music;

namespace OneApp.Pages.Music.Tidal;

/// <summary>
/// TIDAL sign-in in a web view.
/// </summary>
public class TidalTemporarySignInPage : ContentArchetype
{
    public TidalTemporarySignInPage(TidalTemporarySignInPageViewModel model) : base(model)
    {
        Container = new TidalTemporarySigninWebView();
    }
}
