using System;
using System.Collections.Generic;
using System.Linq;
using System.Threading.Tasks;
using OneApp.Application.Interfaces.Managers;
using OneApp.Core.Interfaces;
using OneApp.Core.Interfaces.Networking.Bonjour;
using OneApp.Core.Interfaces.Product;
using OneApp.Core.Interfaces.Product.Wifi;
using OneApp.Core.Interfaces.Setup;
using OneApp.Core.Models;
using OneApp.Core.Models.Exceptions;
using OneApp.Core.Models.Product.Wifi;
using OneApp.Logging;
using static OneApp.Utilities.Factories.SetupErrorMessageFactory;

namespace OneApp.SettingsOnly.Models;

/// <summary>
/// The setup product of a Bonjour-discovered product without Bluetooth (the settings-only and
/// legacy Wi-Fi products): its Wi-Fi is listed and set over the product's own HTTP API, reached
/// through the device info the discovered product resolves to.
/// </summary>
public class SettingsOnlySetupProduct(
    IDiscoveredProduct discoveredProduct,
    IConnectedAudioInfoManager connectedAudioInfoManager,
    IWirelessNetworkSetupManager wirelessNetworkSetupManager,
    INetworkPlatformAdapter networkPlatformAdapter) : ISetupProduct, IProductWifiManager
{
    private static readonly ILogger _logger = LoggerFactory.CreateLogger(nameof(SettingsOnlySetupProduct));

    public IProductWifiManager Wifi => this;

    public async Task<IEnumerable<IWirelessNetwork>> GetWifiListAsync()
    {
        var productInfo = await connectedAudioInfoManager.ResolveDeviceInfoAsync(discoveredProduct, true);
        if (productInfo == null)
        {
            _logger.Warn($"No device info for {discoveredProduct.FriendlyName}, so no Wi-Fi list");
            return Enumerable.Empty<IWirelessNetwork>();
        }

        return await wirelessNetworkSetupManager.GetWirelessNetworksAsync(productInfo) ?? Enumerable.Empty<IWirelessNetwork>();
    }

    /// <summary>
    /// The product drops its hotspot once it has the credentials; rejoining the phone's own
    /// network is the caller's step.
    /// </summary>
    public async Task<ResultBlockWithException<WifiConnectStatus>> TryConnnectProductAsync(IWirelessNetwork wirelessNetwork, string password, Action<string> updateProgress)
    {
        var productInfo = await connectedAudioInfoManager.ResolveDeviceInfoAsync(discoveredProduct, true);
        if (productInfo == null)
        {
            return new(new WifiConnectionFailedException($"No device info for {discoveredProduct.FriendlyName}", GeneralErrorMessageFactory.ConstructConnectionFailedMessage()), WifiConnectStatus.Failed);
        }

        _logger.Info($"Setting Wi-Fi {wirelessNetwork.Ssid} on {productInfo} (phone on Wi-Fi: {networkPlatformAdapter.IsOnWifi})");
        if (!await wirelessNetworkSetupManager.ConfigureWiFiNetworkAsync(productInfo, wirelessNetwork, password))
        {
            return new(new WifiConnectionFailedException($"The product did not take the credentials for {wirelessNetwork.Ssid}", GeneralErrorMessageFactory.ConstructConnectionFailedMessage()), WifiConnectStatus.Failed);
        }

        return new(WifiConnectStatus.Success);
    }
}
