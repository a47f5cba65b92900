/*
 * Stands in for a product without Wi-Fi setup. Listing networks falls back to an empty sequence,
 * and a connect attempt falls back to a Failed status, both through
 * DebugTask.ShouldNotBeCalledAsync.
 */
using OneApp.Core.Interfaces.Product;
using OneApp.Core.Interfaces.Product.Wifi;
using OneApp.Core.Models;
using OneApp.Core.Models.Product.Wifi;
using OneApp.Utilities;

namespace OneApp.SharedPlatforms.Managers.Unavailable;

public class UnavailableWifiManager : IProductWifiManager
{
    public Task<IEnumerable<IWirelessNetwork>> GetWifiListAsync()
    {
        return DebugTask.ShouldNotBeCalledAsync(Enumerable.Empty<IWirelessNetwork>());
    }

    public Task<ResultBlockWithException<WifiConnectStatus>> TryConnnectProductAsync(IWirelessNetwork wirelessNetwork,
        string password, Action<string> updateProgress)
    {
        return DebugTask.ShouldNotBeCalledAsync(new ResultBlockWithException<WifiConnectStatus>(WifiConnectStatus.Failed));
    }
}
