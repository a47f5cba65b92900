/*
 * Stores, reads and clears a Wi-Fi password for a given wireless network.
 */
using OneApp.Core.Interfaces.Product.Wifi;

namespace OneApp.Application.Interfaces.Managers;

public interface IWifiCredentialStorage
{
    void ClearWifiCredentials(IWirelessNetwork selectedWifi);

    string GetWifiCredentials(IWirelessNetwork wirelessNetwork);

    void StoreWifiCredentials(IWirelessNetwork selectedWifi, string password);
}
