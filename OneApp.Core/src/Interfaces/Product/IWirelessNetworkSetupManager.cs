/*
 * Scans for and configures Wi-Fi on a given product. Each call takes a retry count that defaults
 * to zero.
 */
using OneApp.Core.Interfaces.Product.Wifi;
using OneApp.Core.Models.Product;

namespace OneApp.Core.Interfaces.Product
{
    public interface IWirelessNetworkSetupManager
    {
        Task<List<IWirelessNetwork>> GetWirelessNetworksAsync(ProductInfo product, int retries = 0);

        Task<bool> ConfigureWiFiNetworkAsync(ProductInfo product, IWirelessNetwork wifiNetwork, string password, int retries = 0);
    }
}
