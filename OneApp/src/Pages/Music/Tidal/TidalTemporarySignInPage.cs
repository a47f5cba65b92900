using OneApp.Layouts.Archetypes;
using OneApp.PageModels.Music;
using OneApp.Views.Music;

namespace OneApp.Pages.Music.Tidal;

/// <summary>
/// TIDAL sign-in in a web view: while the page is loaded the view watches its navigations for the
/// redirect with the code, and the sign-in starts when the page appears.
/// </summary>
public class TidalTemporarySignInPage : ContentArchetype
{
    private readonly TidalTemporarySigninWebView _signInView = new();

    public TidalTemporarySignInPage(TidalTemporarySignInPageViewModel model) : base(model)
    {
        Container = _signInView;
    }

    protected override void OnViewLoading()
    {
        base.OnViewLoading();
        _signInView.Load();
        _signInView.SignIn();
    }

    protected override void OnViewUnloading()
    {
        _signInView.Unload();
        base.OnViewUnloading();
    }
}
