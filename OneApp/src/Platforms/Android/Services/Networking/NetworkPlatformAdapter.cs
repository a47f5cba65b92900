/*
 * Exposes Android network state and Wi-Fi joining to the app. On Android S and later, SSID and
 * BSSID come from a WifiReceiver network callback; on older versions they come from
 * WifiManager.ConnectionInfo. MAUI connectivity changes and receiver Wi-Fi state changes are
 * re-raised as ConnectivityChanged, and active-network switches are re-raised as
 * ConnectionInterfaceChanged. The address properties query the active network's link properties
 * again on every read. Joining starts a scan, takes the strongest matching scan result, and then
 * polls NetworkInfo until the current SSID equals the target, repeating the whole cycle up to the
 * given count.
 */
using Android;
using Android.Content;
using Android.Content.PM;
using Android.Net;
using Android.Net.Wifi;
using Android.OS;
using AndroidX.Core.Content;
using Java.Net;
using Microsoft.Maui;
using Microsoft.Maui.ApplicationModel;
using Microsoft.Maui.Networking;
using OneApp.Core.Interfaces;
using OneApp.Core.Models.Networking;
using OneApp.Logging;
using OneApp.Utilities.Platforms.Android;
using NetworkInterfaceType = System.Net.NetworkInformation.NetworkInterfaceType;

namespace OneApp.Platforms.Android.Services.Networking;

public class NetworkPlatformAdapter : INetworkPlatformAdapter
{
    private static readonly ILogger _logger = LoggerFactory.CreateLogger("NetworkPlatformAdapter");
    /// <summary>
    /// This is the BSSID prefix that hotspot scan results must start with, compared
    /// case-insensitively.
    /// </summary>
    private const string BelreRaBssid = "fa:8f:ca";
    private const string WpaEncryptionString = "WPA";
    private const int ScanRetryDelayInMs = 1000;
    private const int WifiConnectDelayInMs = 1000;
    /// <summary>
    /// The scan wait and the connect wait each poll at most six times, one second apart.
    /// </summary>
    private const int FindWifiMaxRetries = 6;
    private const int ConnectToWifiMaxRetries = 6;

    private readonly MauiApplication _context;
    private readonly WifiReceiver? _wifiReceiver;
    private readonly IConnectivity _newConnectivity;
    private WifiManager? _wifiManager;
    private ConnectivityManager? _connectivityManager;
    private string? _ssid;
    private string? _bssid;

    public NetworkPlatformAdapter()
    {
        _context = MauiApplication.Current;

        // The receiver exists only on S and later; below that, _wifiReceiver stays null and
        // NetworkInfo falls back to WifiManager.
        if (Build.VERSION.SdkInt >= BuildVersionCodes.S)
        {
            _wifiReceiver = new WifiReceiver(NetworkCallbackFlags.IncludeLocationInfo);
            _wifiReceiver.WifiStateChanged += OnWifiStateChanged;
            _wifiReceiver.ActiveNetworkChanged += OnActiveNetworkChanged;
        }
        _newConnectivity = Connectivity.Current;
        _newConnectivity.ConnectivityChanged += OnConnectivityChanged;
        _wifiManager = Platform.AppContext.ApplicationContext?.GetSystemService(Context.WifiService) as WifiManager;
        _connectivityManager = Platform.AppContext.ApplicationContext?.GetSystemService(Context.ConnectivityService) as ConnectivityManager;
    }

    public event EventHandler? ConnectivityChanged;
    public event EventHandler? ConnectionInterfaceChanged;

    /// <summary>
    /// Returns <see cref="WifiNetworkInfo.None"/> if the SSID can't be found, e.g. on an Ethernet connection.
    /// </summary>
    public WifiNetworkInfo NetworkInfo
    {
        get
        {
            if (Build.VERSION.SdkInt >= BuildVersionCodes.S)
            {
                // These are the values cached by the receiver's last capability callback; they are
                // null until that callback has run.
                _ssid = _wifiReceiver?.Ssid;
                _bssid = _wifiReceiver?.Bsid;
            }
            else
            {
                // If ConnectionInfo is null, the SSID and BSSID from the previous read stay in the
                // fields and are returned again.
                var wifiInfo = _wifiManager?.ConnectionInfo;
                if (wifiInfo is not null)
                {
                    _ssid = WifiHelper.SanitizeSsid(wifiInfo.SSID) ?? string.Empty;
                    _bssid = wifiInfo.BSSID ?? string.Empty;
                }
            }

            // An empty or null SSID maps to None, and a null BSSID becomes an empty string.
            return string.IsNullOrEmpty(_ssid) ? WifiNetworkInfo.None : new WifiNetworkInfo(_ssid, _bssid ?? string.Empty);
        }
    }

    public bool IsConnected => _newConnectivity.NetworkAccess == NetworkAccess.Internet;
    public bool CanEvaluateConnectivity => GetConnectionProfiles().Count > 0;
    /// <summary>
    /// Ethernet counts as Wi-Fi here.
    /// </summary>
    public bool IsOnWifi => GetConnectionProfiles().Any(c => c == ConnectionProfile.WiFi || c == ConnectionProfile.Ethernet);
    public bool IsOnCelluar => GetConnectionProfiles().Any(c => c == ConnectionProfile.Cellular);

    /// <summary>
    /// The netmask is derived from the prefix length of the first IPv4 link address; for example, a
    /// /24 address gives 255.255.255.0.
    /// </summary>
    public string WifiNetmask => LinkProperties?.LinkAddresses.FirstOrDefault(a => a.Address is Inet4Address) is { } ipv4LinkAddress
        ? PrefixLengthToNetmask(ipv4LinkAddress.PrefixLength)
        : string.Empty;
    public string WifiDhcpServerIp => DhcpAddress?.ToString() ?? string.Empty;

    public string WifiGateway => LinkProperties?.Routes.FirstOrDefault()?.Gateway?.ToString() ?? string.Empty;

    /// <summary>
    /// This takes the first link address of the active network without filtering by address family.
    /// </summary>
    public string WifiIpAddress => _connectivityManager?.GetLinkProperties(_connectivityManager?.ActiveNetwork)?.LinkAddresses.FirstOrDefault().Address?.ToString() ?? string.Empty;

    public string WifiBroadcastAddress
    {
        get
        {
            try
            {
                // No broadcast address is looked up when the active link reports no DHCP server.
                if (DhcpAddress is null)
                {
                    return string.Empty;
                }

                // The interface is looked up by the active link's interface name, and the first interface
                // address that has a broadcast address wins; IPv6 addresses have none and are
                // skipped.
                var netInterface = NetworkInterface.GetByName(LinkProperties?.InterfaceName ?? string.Empty);
                if (netInterface?.InterfaceAddresses is null)
                {
                    return string.Empty;
                }

                foreach (var intAdress in netInterface.InterfaceAddresses)
                {
                    if (intAdress.Broadcast is null)
                    {
                        continue;
                    }

                    return intAdress.Broadcast.HostAddress ?? string.Empty;
                }
            }
            catch (Exception ex)
            {
                _logger.Error(ex, "Unable to get broadcast address");
            }

            return string.Empty;
        }
    }

    /// <summary>
    /// Each access queries the link properties of the current active network again.
    /// </summary>
    private Java.Net.Inet4Address? DhcpAddress => _connectivityManager
        ?.GetLinkProperties(_connectivityManager?.ActiveNetwork)?.DhcpServerAddress;

    private LinkProperties? LinkProperties => _connectivityManager
        ?.GetLinkProperties(_connectivityManager?.ActiveNetwork);

    /// <summary>
    /// A prefix of zero or less is special-cased because C# masks a uint shift count to five bits,
    /// so shifting by 32 would leave all ones. Prefixes above 32 are clamped. For example, 20 gives
    /// 0xFFFFFFFF &lt;&lt; 12 = 0xFFFFF000, which is 255.255.240.0.
    /// </summary>
    private static string PrefixLengthToNetmask(int prefixLength)
    {
        var mask = prefixLength <= 0 ? 0u : uint.MaxValue << (32 - Math.Min(prefixLength, 32));
        return $"{mask >> 24}.{(mask >> 16) & 0xFF}.{(mask >> 8) & 0xFF}.{mask & 0xFF}";
    }
    public async Task<bool> FindAndConnectToWifiAsync(string ssid, string password, int maxRetries = 3)
    {
        // The filter keeps scan results whose unquoted SSID equals the given SSID exactly, with
        // case mattering.
        var result = await FindAndConnectToWifiAsync(
            wifis => wifis?
                .Where(wifi => WifiHelper.SanitizeSsid(wifi.WifiSsid?.ToString()) == ssid),
            "Didn't find wifi",
            password,
            maxRetries);

        if (!result)
        {
            _logger.Warn("Didn't find and connect to wifi");
        }

        return result;
    }

    public async Task<bool> FindAndConnectToHotspotAsync(string[] hotspotNames, int maxRetries = 3)
    {
        // A hotspot must have a BSSID starting with the prefix and an unquoted SSID ending with
        // any of the given names, both compared case-insensitively. No password is used.
        var result = await FindAndConnectToWifiAsync(
            wifis => wifis.Where(wifi => wifi.Bssid?.StartsWith(BelreRaBssid,
                        StringComparison.InvariantCultureIgnoreCase) ?? false)
                .Where(wifi => hotspotNames.Any(name =>
                    WifiHelper.SanitizeSsid(wifi?.WifiSsid?.ToString())?.EndsWith(name, StringComparison.InvariantCultureIgnoreCase) ?? false)),
            "Didn't find hotspot",
            string.Empty,
            maxRetries);


        if (!result)
        {
            _logger.Warn("Didn't find and connect to hotspot");
        }

        return result;
    }

    public bool DisconnectCurrentWifi()
    {
        _logger.Info("Disconnecting from current wifi");
        Unfinished.LocationsAndZones.TODO("Disconnect is deprecated so we need to connect to previous network");
        return true;
    }

    /// <summary>
    /// Builds a suggestion for an open network, with the SSID wrapped in double quotes.
    /// </summary>
    private static WifiNetworkSuggestion CreateConfiguration(ScanResult wifi)
    {
        _logger.Info("Trying to connect without password");
        return new WifiNetworkSuggestion.Builder()
            .SetSsid($"\"{wifi.WifiSsid}\"").Build();
    }

    private static WifiNetworkSuggestion CreateConfiguration(ScanResult wifi, string password)
    {
        var wifiSuggestion = new WifiNetworkSuggestion.Builder()
            .SetSsid($"\"{wifi.WifiSsid}\"");

        // Any capability string containing "WPA", in any case, gets a WPA2 passphrase; anything
        // else is suggested as an open network.
        if (wifi.Capabilities?.Contains(WpaEncryptionString, StringComparison.InvariantCultureIgnoreCase) ?? false)
        {
            _logger.Info("Trying to connect using WPA password");
            wifiSuggestion.SetWpa2Passphrase($"\"{password}\"");
        }
        else
        {
            _logger.Info("Trying to connect without password, as a fallback solution");
        }

        return wifiSuggestion.Build();
    }

    /// <summary>
    /// Each round starts a scan, waits for a match, and then waits for the connection. For example,
    /// with maxRetries 3, one round can take up to 6 s of finding, 1 s plus 6 s of connect checks,
    /// and a 1 s pause. A scan that reports it could not start ends the whole attempt at once,
    /// without further rounds.
    /// </summary>
    private async Task<bool> FindAndConnectToWifiAsync(
        Func<IEnumerable<ScanResult>?, IEnumerable<ScanResult>?> filterFunc,
        string errorMessage,
        string password,
        int maxRetries)
    {
        var numberOfRetries = maxRetries;

        while (numberOfRetries > 0)
        {
            if (_wifiManager?.StartScan() == false)
            {
                _logger.Warn("Couldn't start scanning for wifi networks");
                return false;
            }

            // A fresh scan is started before each find, so each round looks at newly requested
            // scan results.
            var wifi = await FindWifiAsync(filterFunc, FindWifiMaxRetries);
            if (wifi is null)
            {
                _logger.Warn(errorMessage);
                await Task.Delay(ScanRetryDelayInMs);
            }
            else
            {
                _logger.Info($"Trying to connect to hotspot: {wifi.WifiSsid?.ToString()}/{wifi.Bssid}, ({wifi.Level})");

                var success = await ConnectToWifiAsync(wifi, password, ConnectToWifiMaxRetries);
                if (success)
                {
                    return true;
                }

                await Task.Delay(ScanRetryDelayInMs);
            }

            numberOfRetries--;
        }

        return false;
    }

    /// <summary>
    /// This issues no connection request: it waits one second, checks up to maxRetries times one
    /// second apart whether the current SSID equals the target, and then makes one final check.
    /// </summary>
    private async Task<bool> ConnectToWifiAsync(ScanResult wifi, string password, int maxRetries)
    {
        if (wifi is null)
        {
            return false;
        }

        Unfinished.Maintenance.TODO("this may not be possible after api 29 https://issues.example/browse/APP-694");
        await Task.Delay(WifiConnectDelayInMs);

        var numberOfRetries = maxRetries;

        while (numberOfRetries > 0)
        {
            // Each read of NetworkInfo refreshes _ssid and _bssid from the platform.
            if (NetworkInfo?.Ssid == WifiHelper.SanitizeSsid(wifi.WifiSsid?.ToString()))
            {
                return true;
            }

            await Task.Delay(WifiConnectDelayInMs);
            numberOfRetries--;
        }

        return NetworkInfo?.Ssid == WifiHelper.SanitizeSsid(wifi.WifiSsid?.ToString());
    }

    /// <summary>
    /// Each attempt waits one second, filters the current scan results, and picks the one with the
    /// highest Level, which is the strongest signal. It returns null after maxRetries attempts with
    /// no match.
    /// </summary>
    private async Task<ScanResult?> FindWifiAsync(
        Func<IEnumerable<ScanResult>?, IEnumerable<ScanResult>?> filterFunc,
        int maxRetries)
    {
        var numberOfRetries = maxRetries;

        while (numberOfRetries > 0)
        {
            await Task.Delay(WifiConnectDelayInMs);

            var foundWifi = filterFunc
                .Invoke(_wifiManager?.ScanResults)!
                .OrderByDescending(r => r.Level)
                .FirstOrDefault();

            if (foundWifi is not null)
            {
                return foundWifi;
            }

            numberOfRetries--;
        }

        return null;
    }

    /// <summary>
    /// Any failure while listing interfaces yields an empty list.
    /// </summary>
    private List<NetworkInterfaceType> GetConnectionTypes()
    {
        try
        {
            return System.Net.NetworkInformation.NetworkInterface
                .GetAllNetworkInterfaces()
                .Select(s => s.NetworkInterfaceType)
                .ToList() ?? new List<NetworkInterfaceType>();
        }
        catch (Exception)
        {
            return new List<NetworkInterfaceType>();
        }
    }

    private List<ConnectionProfile> GetConnectionProfiles()
    {
        _ = Connectivity.NetworkAccess;
        return Connectivity.ConnectionProfiles.ToList();
    }

    private void OnCrossConnectivityChanged(object? sender, ConnectivityChangedEventArgs e)
    {
        _logger.Debug(() => $"OnCrossConnectivityChanged is connected: {e.NetworkAccess}");
        ConnectivityChanged?.Invoke(this, EventArgs.Empty);
    }

    /// <summary>
    /// MAUI connectivity changes are forwarded without their arguments.
    /// </summary>
    private void OnConnectivityChanged(object? sender, ConnectivityChangedEventArgs e)
    {
        _logger.Debug(() => $"OnCrossConnectivityChanged is connected: {e.NetworkAccess}");
        ConnectivityChanged?.Invoke(this, EventArgs.Empty);
    }

    /// <summary>
    /// Wi-Fi state transitions are reported through ConnectivityChanged, not through a separate
    /// event.
    /// </summary>
    private void OnWifiStateChanged(object? sender, WifiStates e)
    {
        _logger.Debug(() => $"OnWifiStateChanged is WifiStates: {e}");
        ConnectivityChanged?.Invoke(this, EventArgs.Empty);
    }

    /// <summary>
    /// Active-network switches reported by the receiver become ConnectionInterfaceChanged.
    /// </summary>
    private void OnActiveNetworkChanged(object? sender, EventArgs e)
    {
        _logger.Debug(() => $"OnActiveNetworkChanged");
        ConnectionInterfaceChanged?.Invoke(this, EventArgs.Empty);
    }
}
