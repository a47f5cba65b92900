/*
 * Registers itself at construction as a callback for Wi-Fi-transport networks and turns platform
 * callbacks into two events plus a cached SSID and BSSID. One field tracks whether Wi-Fi is
 * connected, so WifiStateChanged fires only on a change between connected and not connected.
 * ActiveNetworkChanged fires when the active network's string key differs from the last one seen,
 * and on loss. The flag passed to the base constructor controls whether the platform includes
 * location details, such as the SSID, in capability callbacks.
 */
using Android.Content;
using Android.Net;
using Android.Net.Wifi;
using Microsoft.Maui.ApplicationModel;
using OneApp.Core.Models.Networking;
using OneApp.Logging;

namespace OneApp.Platforms.Android.Services.Networking;

public class WifiReceiver : ConnectivityManager.NetworkCallback
{
    private static readonly ILogger _logger = LoggerFactory.CreateLogger("WifiReceiver");
    private readonly NetworkRequest? _networkRequest;

    private readonly ConnectivityManager? _connectivityManager;

    private WifiStates _lastConnectivityType;
    /// <summary>
    /// This holds the string form of the last active network seen; it is cleared to empty on loss.
    /// </summary>
    private string _lastActiveNetworkKey = string.Empty;

    public WifiReceiver(NetworkCallbackFlags flag) : base((int)flag)
    {
        _networkRequest = new NetworkRequest
            .Builder()?
            .AddTransportType(TransportType.Wifi)?
            .Build();

        _connectivityManager = Platform.AppContext.ApplicationContext?
            .GetSystemService(Context.ConnectivityService) as ConnectivityManager;

        if (_networkRequest is not null)
        {
            _connectivityManager?.RegisterNetworkCallback(_networkRequest, this);
        }
    }

    public event EventHandler<WifiStates>? WifiStateChanged;
    public event EventHandler? ActiveNetworkChanged;
    public string? Ssid { get; private set; }
    public string? Bsid { get; private set; }

    public override void OnCapabilitiesChanged(Network network, NetworkCapabilities networkCapabilities)
    {
        base.OnCapabilitiesChanged(network, networkCapabilities);
        // SSID and BSSID are updated only when the transport info is a WifiInfo, so other
        // transports leave the last values in place.
        if (networkCapabilities.TransportInfo is not null)
        {
            var wifiInfo = networkCapabilities.TransportInfo as WifiInfo;
            if (wifiInfo is not null)
            {
                Ssid = WifiHelper.SanitizeSsid(wifiInfo.SSID);
                Bsid = wifiInfo.BSSID;
            }
        }
    }

    public override void OnAvailable(Network network)
    {
        base.OnAvailable(network);

        _logger.Debug(() => $"Network available");
        // The event fires only on a change from NoWifiConnected, so repeated availability
        // callbacks do not raise it again.
        if (_lastConnectivityType == WifiStates.NoWifiConnected)
        {
            WifiStateChanged?.Invoke(this, WifiStates.WifiConnected);
            _lastConnectivityType = WifiStates.WifiConnected;
        }

        // The key comes from the system's active network, which is not necessarily the network
        // passed to this callback.
        var currentNetwork = _connectivityManager!.ActiveNetwork;
        var currentNetworkKey = GetNetworkKey(currentNetwork);
        if (!_lastActiveNetworkKey.Equals(currentNetworkKey))
        {
            _lastActiveNetworkKey = currentNetworkKey;
            ActiveNetworkChanged?.Invoke(this, EventArgs.Empty);
        }
    }

    public override void OnUnavailable()
    {
        base.OnUnavailable();

        _logger.Debug(() => $"Network unavailable");
        HandleNetworkLost();
    }

    public override void OnLost(Network network)
    {
        base.OnLost(network);

        _logger.Debug(() => $"Network lost");
        HandleNetworkLost();
    }

    private void HandleNetworkLost()
    {
        // Loss is handled only when the last state was connected. Clearing the key ensures that
        // the next OnAvailable raises ActiveNetworkChanged even for the same network.
        if (_lastConnectivityType == WifiStates.WifiConnected)
        {
            WifiStateChanged?.Invoke(this, WifiStates.NoWifiConnected);
            ActiveNetworkChanged?.Invoke(this, EventArgs.Empty);
            _lastConnectivityType = WifiStates.NoWifiConnected;
            _lastActiveNetworkKey = string.Empty;
        }
    }

    private string GetNetworkKey(Network? network)
    {
        // A null network gives an empty key, which is the same as the cleared key.
        return network?.ToString() ?? "";
    }
}
