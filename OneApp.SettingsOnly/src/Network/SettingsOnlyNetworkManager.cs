/*
 * Reports network settings for the SettingsOnly product as fixed values, with both Ethernet and
 * Wi-Fi disconnected and no IP address or Wi-Fi quality.
 */
using OneApp.Core.Interfaces.Product;
using OneApp.Core.Models.Product.Network;

namespace OneApp.SettingsOnly.Network;

/// <summary>
/// Implementation of IProductNetworkManager for the SettingsOnly product
/// </summary>
public class SettingsOnlyNetworkManager : IProductNetworkManager
{
    /// <inheritdoc />
    public Task<NetworkSettings> GetNetworkSettingsAsync()
    {
        // A new settings object is built on each call and wrapped in an already completed task, so
        // awaiting callers get the result at once.
        return Task.FromResult(new NetworkSettings
        {
            EthernetStatus = NetworkInterfaceStatus.Disconnected,
            IpAddress = string.Empty,
            WifiQuality = string.Empty,
            WifiStatus = NetworkInterfaceStatus.Disconnected
        });
    }
}
