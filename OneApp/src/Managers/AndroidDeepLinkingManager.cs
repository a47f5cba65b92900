/*
 * Decides at launch whether an incoming Android intent is handled here. A chooser-link intent on a
 * task-root activity starts the app and is re-launched. A data URL accepted by the base class is
 * redirected through it. Otherwise a signed-in user whose intent carries an "ip_address" extra for
 * a product not yet on the account enters setup. Each path awaits StartUpInControlPageAsync before
 * acting, and it can be awaited twice when the URL branch does not redirect.
 */
using OneApp.Logging;
using System.Linq;

using Android.Content;
using Android.Net;

using OneApp.Application.Providers.ProductSetup;
using OneApp.Platforms.Android.Interfaces;
using OneApp.Sources.Tidal;

using IAppServices = OneApp.Application.Interfaces.Services.IAppServices;
using OneApp.Core.Interfaces;
using OneApp.Core.Interfaces.Managers;
using OneApp.Core.Interfaces.Services;
using OneApp.Sources.Shared.Interfaces.Managers;
using OneApp.Sources.Tidal.Api;

namespace OneApp.Managers;

public class AndroidDeepLinkingManager : SharedDeepLinkingManagerBase, IDeepLinkingManager
{
    private static readonly ILogger _logger = LoggerFactory.CreateLogger("AndroidDeepLinkingManager");

    /// <summary>
    /// Held as Lazy so each service is resolved only when its private property, or
    /// _productList.Value, is first read.
    /// </summary>
    private readonly Lazy<IProductSetupInitializer> _productSetupInitializer;
    private readonly Lazy<IAuthenticationManager> _authenticationManager;
    private readonly Lazy<IProductList> _productList;
    private readonly Lazy<INavigationService> _navigationService;
    private readonly Lazy<IStartFlowManager> _startFlowManager;

    /// <summary>
    /// The same authenticationManager goes to the base class and is also kept here for IsSignedIn.
    /// </summary>
    public AndroidDeepLinkingManager(
        IAppServices appServices,
        IAppManagers appManagers,
        ITinyMessengerHub tinyMessengerHub,
        INewMusicManager newMusicManager,
        Lazy<IStartFlowManager> startFlowManager,
        Lazy<ITidalApi> tidalApi,
        Lazy<IProductSetupInitializer> productSetupInitializer,
        Lazy<IAuthenticationManager> authenticationManager,
        Lazy<IProductList> productList,
        Lazy<INavigationService> navigationService)
        : base(appServices, tinyMessengerHub, newMusicManager, tidalApi, authenticationManager)
    {
        _productSetupInitializer = productSetupInitializer;
        _authenticationManager = authenticationManager;
        _productList = productList;
        _navigationService = navigationService;
        _startFlowManager = startFlowManager;
    }

    private IProductSetupInitializer ProductSetupInitializer => _productSetupInitializer.Value;
    private IAuthenticationManager AuthenticationManager => _authenticationManager.Value;
    private INavigationService NavigationService => _navigationService.Value;
    private IStartFlowManager StartFlowManager => _startFlowManager.Value;

    /// <summary>
    /// Returns true only when a re-launch, a URL redirect or the Google Home setup flow took the intent.
    /// </summary>
    public async Task<bool> RedirectIfRequestedAsync(Context context, Intent intent, bool isRedirectingActivityTaskRoot)
    {
        // Matches only when the intent's data string ends with the chooser link, compared ignoring
        // case; an intent with no data string never matches.
        if (IsSupportedAppLink(intent))
        {
            // When this activity is the task root, the app starts up and the intent is
            // re-launched, then waits one second and hands the intent over.
            if (isRedirectingActivityTaskRoot)
            {
                await StartFlowManager.StartUpInControlPageAsync();
                context.StartActivity(intent);
                await Task.Delay(1000);
                return true;
            }
        }

        Unfinished.Tidal.FUTURE("Clean up when and reuse Handler logic when 5.9 is merged to release");
        // Every data URL is checked here, not only the chooser link, so a chooser link that was
        // not re-launched is redirected here.
        if (IsSupportedAppLink(intent.DataString))
        {
            await StartFlowManager.StartUpInControlPageAsync();
            await Task.Delay(1000);
            // A true result ends handling; a false result falls through to the Google Home setup
            // check.
            bool result = await PerformUrlRedirectIfPossibleAsync(intent.DataString);
            if (result)
            {

                return true;
            }
        }
        // This final branch also runs when the task-root check matched the link but the activity
        // was not the task root.
        return await ProceedInGoogleHomeSetupFlowOrOpenAppAsync(context, intent, isRedirectingActivityTaskRoot);
    }

    private async Task<bool> ProceedInGoogleHomeSetupFlowOrOpenAppAsync(Context context, Intent intent, bool isRedirectingActivityTaskRoot)
    {
        // Start-up runs even when the intent ends up not being redirected, so a plain launch still
        // prepares the app.
        await StartFlowManager.StartUpInControlPageAsync();
        bool isSignedIn = IsSignedIn();
        if (isSignedIn)
        {
            // Yields an empty string when the extra is missing, so the setup branch is skipped.
            string? ipAddress = GetIPAdressFromIntent(intent);
            if (!string.IsNullOrEmpty(ipAddress))
            {
                // Setup starts only for an address that no listed product has; an address already
                // on the account is logged and the method returns false.
                if (!_productList.Value.Products.Any(x => x.IpAddress == ipAddress))
                {
                    _logger.Debug(() => "Did redirect");
                    await Task.Delay(1000);
                    // The one-second delay before this call follows the same pattern as the other
                    // redirect branches.
                    await ProductSetupInitializer.InitializePostGoogleHomeAsync(ipAddress);
                    return true;
                }

                _logger.Debug(() => "Product is already on the account");
            }
        }

        _logger.Info($"Did not redirect. Is signed in {nameof(isSignedIn)}{isSignedIn}");
        return false;
    }

    private bool IsSupportedAppLink(Intent intent)
    {
        // The null-conditional with ?? false turns a missing data URL into "not a supported link"
        // instead of throwing.
        return intent.DataString?.EndsWith(UniversalLinkIdentifiers.ChooseDealerDeepLinkURI, StringComparison.InvariantCultureIgnoreCase) ?? false;
    }

    private bool IsSignedIn()
    {
        // Uses the automatic sign-in state from application start, not a live session check.
        return AuthenticationManager.IsAutomaticallySignedInOnApplicationStart();
    }

    private string GetIPAdressFromIntent(Intent intent)
    {
        // GetStringExtra returns null when the extra is absent, which the next return maps to an
        // empty string.
        string ipAddress = intent.GetStringExtra("ip_address");
        _logger.Info("Retrieved ip-address; " + ipAddress);
        return ipAddress ?? string.Empty;
    }
}
