/*
 * Opens a URL in a browser, mapping the app's launch mode to MAUI's BrowserLaunchMode, and only
 * logs failures as warnings.
 */
using System;
using System.Threading.Tasks;
using Microsoft.Maui.ApplicationModel;
using OneApp.Application.Interfaces.Services;
using OneApp.Application.Interfaces.Services.Browser;
using OneApp.Logging;

namespace OneApp.Services;

public class BrowserService : IBrowserService
{
    private static readonly ILogger _logger = LoggerFactory.CreateLogger(nameof(BrowserService));

    public async Task OpenUrlInBrowserAsync(string url, AppBrowserLaunchMode launchMode = AppBrowserLaunchMode.Default)
    {
        try
        {
            // Any mode other than ExternalApp falls back to the system-preferred browser.
            var mode = launchMode switch
            {
                AppBrowserLaunchMode.Default => BrowserLaunchMode.SystemPreferred,
                AppBrowserLaunchMode.ExternalApp => BrowserLaunchMode.External,
                _ => BrowserLaunchMode.SystemPreferred
            };

            // A malformed url throws here and lands in the same warning log, so callers never see
            // an exception.
            var uri = new Uri(url);
            await Browser.Default.OpenAsync(uri, mode).ConfigureAwait(true);
        }
        catch (Exception exception)
        {
            _logger.Warn(exception, "Unable to open browser");
        }
    }
}
