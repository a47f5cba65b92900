/*
 * Caches the signed-in user's subscription info fetched through the Tidal API, and refreshes it
 * each time the app moves to the foreground. The constructor hooks the static
 * ApplicationStateChanged event, so each constructed instance refreshes on every foreground
 * change. UpdateSubscriptionDataAsync can also be called directly, and CleanUp only drops the
 * cached value.
 */
using System;
using System.Threading.Tasks;
using OneApp.Core.Models.Authentication;
using OneApp.Core.Interfaces.Managers.Music;
using OneApp.Sources.Tidal.Api;
using OneApp.Utilities.App;
using OneApp.Utilities.Threading;
using OneApp.Logging;


namespace OneApp.Sources.Tidal.Managers;

public class TidalUserSubscriptionManager : ITidalUserSubscriptionManager
{
    private static readonly ILogger _logger = LoggerFactory.CreateLogger("TidalUserSubscriptionManager");
    private readonly ITidalApi _tidalApi;
    public TidalUserSubscription UserSubscription { get; private set; }

    public TidalUserSubscriptionManager(ITidalApi tidalApi)
    {
        _tidalApi = tidalApi;
        // This subscription is the only thing that drives automatic refreshes.
        ApplicationStateHandler.ApplicationStateChanged += OnApplicationStateChanged;
    }

    public async Task UpdateSubscriptionDataAsync()
    {
        // When not authenticated, the earlier UserSubscription is kept as is. Only CleanUp clears
        // it.
        if (await _tidalApi.Identity.IsAuthenticatedAsync())
        {
            UserSubscription = await _tidalApi.Authentication.GetSubscriptionInfoAsync();
        }
    }

    public void CleanUp()
    {
        UserSubscription = null;
    }

    private void OnApplicationStateChanged(object sender, EventArgs e)
    {
        if (ApplicationStateHandler.ApplicationState == ApplicationState.Foreground)
        {
            // The update task starts here, before it is handed off. Its failures are logged as
            // warnings through the callback instead of reaching the event raiser.
            BackgroundTask.RunNonBlocking(UpdateSubscriptionDataAsync(), ex =>
                {
                    _logger.Warn(ex, "Failed to update tidal subscription");
                });
        }
    }
}
