/*
 * Tracks whether a product counts as connected by combining Bonjour discovery reports with the
 * phone's Wi-Fi state. Bonjour "found" reports mark the product reachable directly, while "lost"
 * reports are handled by the subclass's LostStrategy. The strategy can be to disconnect at once,
 * ignore the report, or verify with a background ping. A connectivity event from the network
 * adapter feeds UpdateNetworkConnectivity: losing Wi-Fi forces a disconnect, and regaining it
 * while disconnected triggers a ping. Every connection update passes through
 * UpdateConnectionSubject, which reports connected only while the device is on Wi-Fi.
 */
using OneApp.Core.Helpers;
using OneApp.Core.Interfaces;
using OneApp.Core.Interfaces.Networking.Bonjour;
using OneApp.Core.Interfaces.Product;
using OneApp.Core.Models.Product;
using OneApp.Utilities.Threading;

namespace OneApp.SharedPlatforms.Managers.Connection;

public abstract class BonjourAwareConnectionManager<TManager> : ProductConnectionManager<TManager>,
    IBonjourAware
    where TManager : BonjourAwareConnectionManager<TManager>
{
    /// <summary>
    /// Several names share a value, so Disconnect and AlwaysNotify behave exactly like None, and
    /// DoNothing behaves exactly like Ignore.
    /// </summary>
    protected enum BonjourLostStrategy
    {
        None = 0,
        Ignore, // Ignore, wait for reset or a different find
        Ping, // Ping to check connection status

        // The names the products choose the strategy by.
        Disconnect = None,
        AlwaysNotify = None,
        DoNothing = Ignore
    }

    public BonjourAwareConnectionManager(ProductInfo productInfo, IBonjourDiscovery bonjourDiscovery,
        INetworkPlatformAdapter networkPlatformAdapter, string healthCheckEndpoint) : base(productInfo, healthCheckEndpoint)
    {
        BonjourDiscovery = bonjourDiscovery;

        NetworkPlatformAdapter = networkPlatformAdapter;
        // The subscription made here is removed in Dispose, so the handler does not outlive the
        // manager.
        NetworkPlatformAdapter.ConnectivityChanged += OnNetworkConnectivityChanged;
    }
    
    protected IBonjourDiscovery BonjourDiscovery { get; }
    protected INetworkPlatformAdapter NetworkPlatformAdapter { get; }

    protected abstract BonjourLostStrategy LostStrategy { get; }

    public override void Dispose()
    {
        NetworkPlatformAdapter.ConnectivityChanged -= OnNetworkConnectivityChanged;

        base.Dispose();
    }

    /// <summary>
    /// A found report always updates at once without a ping. A lost report is dropped under Ignore
    /// or DoNothing, is checked by ping under Ping, and disconnects directly under None.
    /// </summary>
    public virtual void SetBonjourReachability(bool isReachable)
    {
        if (isReachable)
        {
            UpdateBonjourReachability(true, false);
        }
        else
        {
            if (LostStrategy != BonjourLostStrategy.Ignore)
            {
                UpdateBonjourReachability(isReachable, LostStrategy == BonjourLostStrategy.Ping);
            }
        }
    }

    protected virtual void UpdateBonjourReachability(bool isReachable, bool pingVerification)
    {
        Logger.Trace(() => $"{nameof(SetBonjourReachability)}({isReachable}) {IsConnected} -> {isReachable}");
        // Reports that match the current state are dropped, so repeated finds or losses cause no
        // work. The ping runs in the background and its result, not isReachable, decides the new
        // state.
        if (isReachable != IsConnected)
        {
            if (pingVerification)
            {
                BackgroundTask.RunNonBlocking(PingAsync(true));
            }
            else
            {
                UpdateConnectionSubject(isReachable);
            }
        }
    }

    protected override bool UpdateConnectionSubject(bool isConnected)
    {
        // A Bonjour find while off Wi-Fi still reports disconnected, for example isConnected true
        // with IsOnWifi false gives false.
        return base.UpdateConnectionSubject(isConnected && NetworkPlatformAdapter.IsOnWifi);
    }

    protected virtual void UpdateNetworkConnectivity(bool isWifiConnected)
    {
        // Events that arrive while the manager is inactive are dropped rather than queued.
        if (!IsActive)
        {
            Logger.Trace(() => $"{nameof(UpdateNetworkConnectivity)}({isWifiConnected}) was called while not active");
            return;
        }

        Logger.Trace(() => $"{nameof(UpdateNetworkConnectivity)}({isWifiConnected})");

        if (!isWifiConnected)
        {
            UpdateConnectionSubject(false);
        }
        else if (IsActive && !IsConnected)
        {
            BackgroundTask.RunNonBlocking(PingAsync(true));
        }
    }

    private void OnNetworkConnectivityChanged(object? sender, EventArgs e)
    {
        UpdateNetworkConnectivity(NetworkPlatformAdapter.IsOnWifi);
    }
}
