/*
 * Exposes the phone's Wi-Fi SSID, waits until the phone leaves a starting network, and compares a
 * wireless network with the phone's network.
 */
using OneApp.Core.Interfaces.Product.Wifi;
using OneApp.Core.Models.Networking;

namespace OneApp.Application.Interfaces;

public interface ISoftAPConnector
{
    string PhoneWifiSsid { get; }

    Task<bool> WaitForPhoneWiFiToChangeAsync(WifiNetworkInfo initialWirelessNetwork);

    /// <summary>
    /// acceptNoSsid defaults to true.
    /// </summary>
    bool DoesWirelessNetworkMatchPhoneNetwork(IWirelessNetwork wirelessNetwork, bool acceptNoSsid = true);
}
