namespace OneApp.Application.Interfaces.Services.Browser;

/// <summary>
/// Explicit values keep the numbers stable if the members are reordered or stored.
/// </summary>
public enum AppBrowserLaunchMode
{
    External= 0,
    InApp = 1,
    Default = 2,
    ExternalApp = 3,
    SystemPreferred = 4,
    SameApp = 5,
    SafariWebPageSheet = 6,
    PreferredPackages = 7,
    InternalWebView = 8,
    AppBrowser = 9,
    LaunchUrl = 10,
    SecureWebAuthenticationUI = 11
}

/// <summary>
/// Opens urls in a browser.
/// </summary>
public interface IBrowserService
{
    /// <summary>
    /// Opens an url in the default browser or in app.
    /// </summary>
    /// <param name="url">Targetted url</param>
    Task OpenUrlInBrowserAsync(string url, AppBrowserLaunchMode launchMode = AppBrowserLaunchMode.External);
}
