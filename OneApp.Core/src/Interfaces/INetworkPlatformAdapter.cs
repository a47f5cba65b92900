/*
 * Platform network access: events for connectivity and interface changes, current Wi-Fi details
 * and addresses, and methods to join a named Wi-Fi network or one of several hotspots, or to
 * disconnect.
 */
using OneApp.Core.Models.Networking;
using System;
using System.Threading.Tasks;

namespace OneApp.Core.Interfaces;

public interface INetworkPlatformAdapter
{
    event EventHandler ConnectivityChanged;
    event EventHandler ConnectionInterfaceChanged;
    WifiNetworkInfo NetworkInfo { get; }
    bool IsConnected { get; }
    bool IsOnWifi { get; }
    bool IsOnCelluar { get; }
    bool CanEvaluateConnectivity { get; }

    string WifiIpAddress { get; }
    string WifiNetmask { get; }
    string WifiBroadcastAddress { get; }
    string WifiDhcpServerIp { get; }
    string WifiGateway { get; }

    /// <summary>
    /// Both connect methods take a maxRetries limit that defaults to 30, and both return a bool.
    /// </summary>
    Task<bool> FindAndConnectToWifiAsync(string ssid, string password, int maxRetries = 30);
    Task<bool> FindAndConnectToHotspotAsync(string[] hotspotNames, int maxRetries = 30);
    bool DisconnectCurrentWifi();
}
