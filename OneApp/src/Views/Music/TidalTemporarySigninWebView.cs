/*
 * Signs into Tidal through an embedded web view. SignIn shows a dialog and may load the provider's
 * sign-in URL, while Load and Unload attach and detach a navigation handler. Every navigated URL
 * is checked for a code query parameter. When a code is found, it is passed to the Tidal
 * authentication API, a message is shown if sign-in fails, and navigation goes back two pages in
 * either case.
 */
using System.Web;
using Microsoft.Maui.Controls;
using OneApp.Application.Interfaces.Services;
using OneApp.Application.Services;
using OneApp.Core.Interfaces.Managers;
using OneApp.Sources.Tidal.Api;
using OneApp.Sources.Tidal.Utilities;
using OneApp.Strings;

namespace OneApp.Views.Music;

public class TidalTemporarySigninWebView : ContentView
{
    private readonly ITidalApi _tidalApi = ServiceHelper.GetService<ITidalApi>();
    private readonly IAppServices _appServices = ServiceHelper.GetService<IAppServices>();
    private readonly WebView _webView;
    private readonly TidalSignInProvider _signInProvider;

    public TidalTemporarySigninWebView()
    {
        var accountManager = ServiceHelper.GetService<IAccountManager>();
        _signInProvider = new TidalSignInProvider(accountManager);
        
        _webView = new WebView();
        Content = _webView;
    }

    public async void SignIn()
    {
        var confirmed = await _appServices.Dialog.ShowMessageAsync(
            AppCenter.Text("There are limitations to sign into Tidal with AppCenter builds. This is a temporary fix, allowing you to sign into Tidal with AppCenter (does not work with Google or Facebook accounts)"),
            AppCenter.Text("Note!"),
            FeatureResources.GeneralContinue);
        
        // The web view is shown and given the sign-in URL only when the dialog result is false.
        if (!confirmed)
        {
            _webView.IsVisible = true;
            _webView.Source = _signInProvider.SignInUrl;
        }
    }
    
    public void Load()
    {
        _webView.Navigating += OnNavigating;
    }

    public void Unload()
    {
        _webView.Navigating -= OnNavigating;
    }
    
    private void OnNavigating(object? sender, WebNavigatingEventArgs e)
    {
        HandleRedirect(e.Url);
    }

    private async void HandleRedirect(string url)
    {
        var code = TryExtractCodeFromUrl(url);

        // A null result (no code parameter) and an empty one (empty URL) both skip sign-in, so
        // ordinary navigations pass through.
        if (!string.IsNullOrEmpty(code))
        {
            var success = await _tidalApi.Authentication.SignInAsync(code);
            
            if (!success)
                await _appServices.Dialog.ShowMessageAsync(AppCenter.Text("Sign in failed during redirecting"));
            
            _appServices.Navigation.GoBack(2);
        }
    }

    private string? TryExtractCodeFromUrl(string url)
    {
        if (!string.IsNullOrEmpty(url))
        {
            // The query keeps its leading question mark. A redirect ending in ?code=abc&state=1
            // yields abc for the code key.
            var uriBuilder = new UriBuilder(url);
            var queryString = HttpUtility.ParseQueryString(uriBuilder.Query);
            return queryString["code"];
        }

        return string.Empty;
    }
}
