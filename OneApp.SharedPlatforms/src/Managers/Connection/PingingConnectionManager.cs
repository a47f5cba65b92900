/*
 * Extends the Bonjour-aware manager with a repeating socket ping that runs only while the product
 * is connected. After each connection update, UpdateConnectionSubject starts the loop if still
 * connected and cancels it otherwise. Each ping result goes back through UpdateConnectionSubject,
 * so a failed ping that leaves the product disconnected cancels its own loop. The loop is tied to
 * one CancellationTokenSource field, which StartBackgroundPing replaces and StopBackgroundPing
 * cancels and clears.
 */
using OneApp.Core.Interfaces;
using OneApp.Core.Interfaces.Networking.Bonjour;
using OneApp.Core.Interfaces.Product;
using OneApp.Core.Models.Product;
using OneApp.Utilities.App;
using OneApp.Utilities.Threading;

namespace OneApp.SharedPlatforms.Managers.Connection;

public abstract class PingingConnectionManager<TManager> : BonjourAwareConnectionManager<TManager>
    where TManager : PingingConnectionManager<TManager>
{
    private CancellationTokenSource? _ctsBackgroundPing;

    public PingingConnectionManager(ProductInfo productInfo, IBonjourDiscovery bonjourDiscovery,
        INetworkPlatformAdapter networkPlatformAdapter,
        string pingEndpoint) : base(productInfo, bonjourDiscovery, networkPlatformAdapter, pingEndpoint)
    {
    }

    protected virtual TimeSpan BackgroundPingInterval => TimeSpan.FromSeconds(5);

    /// <summary>
    /// A null field, meaning never started or already stopped, counts as not pinging.
    /// </summary>
    protected bool IsBackgroundPinging => _ctsBackgroundPing?.IsCancellationRequested == false;

    protected override bool UpdateConnectionSubject(bool isConnected)
    {
        // The base update runs first so that IsConnected already holds the new state, including
        // the Wi-Fi check, before the loop is started or stopped.
        var changed = base.UpdateConnectionSubject(isConnected);

        if (!IsConnected)
        {
            StopBackgroundPing();
        }
        else
        {
            StartBackgroundPing(false);
        }

        return changed;
    }

    protected void StartBackgroundPing(bool restart)
    {
        if (!IsActive)
        {
            Logger.Trace(() => $"{nameof(StartBackgroundPing)}({restart}) was called while not active");
            return;
        }

        Logger.Trace(() => $"{nameof(StartBackgroundPing)}({restart})");
        // Secondary products never background-ping, and any loop still running for them is
        // stopped.
        if (ProductInfo.IsSecondary)
        {
            StopBackgroundPing();
            return;
        }

        // Without restart an existing loop is kept, so repeated connected updates do not stack
        // loops.
        if (IsBackgroundPinging)
        {
            if (!restart)
            {
                return; // Nothing to do
            }

            StopBackgroundPing();
        }

        _ctsBackgroundPing = new CancellationTokenSource();
        // The task is started but not awaited, so the loop runs on its own until its token is
        // cancelled.
        BackgroundPingAsync(PingEndpoint, _ctsBackgroundPing.Token).ConfigureAwait(false);
    }

    protected void StopBackgroundPing()
    {
        Logger.Trace(() => $"{nameof(StopBackgroundPing)}: Was background pinging {IsBackgroundPinging}");

        _ctsBackgroundPing?.Cancel();
        _ctsBackgroundPing = null;
    }

    private async Task BackgroundPingAsync(string? endpoint, CancellationToken cancellationToken)
    {
        try
        {
            while (!cancellationToken.IsCancellationRequested)
            {
                // Connected products get a 5-second ping timeout and disconnected ones 60 seconds.
                // The pause after each ping is 5 seconds when connected and 1 second when not.
                var waitTimeout = TimeSpan.FromSeconds(IsConnected ? 5 : 60);
                var result = await SocketPingAsync(ProductInfo.HttpDeviceUrl, endpoint,
                    allowDelayedReply: false,
                    timeout: waitTimeout,
                    cancellationToken).ConfigureAwait(false);
                UpdateConnectionSubject(result);

                // A failed ping while the app is in the background deactivates the manager.
                if (!result && ApplicationStateHandler.ApplicationState == ApplicationState.Background)
                {
                    SetActive(false); // Nobody else is using connection
                }

                // Cancelling the token during this delay throws, which ends the loop through the
                // cancellation handlers below.
                await Task.Delay(TimeSpan.FromSeconds(IsConnected ? 5 : 1), cancellationToken).ConfigureAwait(false);
            }
        }
        catch (TaskCanceledException)
        {
            Logger.Debug(() => "Background pinging canceled: " + ProductInfo.LogName);
        }
        catch (OperationCanceledException)
        {
            Logger.Debug(() => "Background pinging canceled: " + ProductInfo.LogName);
        }
        catch (Exception e)
        {
            Logger.Error(e, "Unexpected exception in background pinging " + ProductInfo.LogName);

            // Any other exception restarts the loop with a fresh token. The restart is skipped if
            // the manager is inactive or the product is secondary.
            StartBackgroundPing(true);
        }
    }
}
