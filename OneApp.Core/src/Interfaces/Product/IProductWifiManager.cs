/*
 * Lists Wi-Fi networks seen by the product and tries to connect it to one with a password.
 * Progress text is reported through a callback, and the outcome comes back in a result block that
 * can hold an exception.
 */
using OneApp.Core.Interfaces.Product.Wifi;
using OneApp.Core.Models;
using OneApp.Core.Models.Product.NetworkConnection;
using OneApp.Core.Models.Product.Wifi;
using OneApp.Core.Models.Product;

namespace OneApp.Core.Interfaces.Product
{
    public interface IProductWifiManager
    {
        Task<IEnumerable<IWirelessNetwork>> GetWifiListAsync();

        Task<ResultBlockWithException<WifiConnectStatus>> TryConnnectProductAsync(
          IWirelessNetwork wirelessNetwork,
          string password,
          Action<string> updateProgress);
    }
}
