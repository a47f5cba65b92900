/*
 * Resolves device and product information for connected-audio products, starting either from an
 * IProduct or from a discovered network product. In each lookup useLongRetry selects a longer
 * retry, and every lookup can return null.
 */
using OneApp.Dratedex.Models.Products;
using OneApp.Core.Interfaces;
using OneApp.Core.Interfaces.Networking.Bonjour;
using OneApp.Core.Models.Product;

namespace OneApp.Application.Interfaces.Managers;

public interface IConnectedAudioInfoManager
{
    Task<ProductDeviceInfo?> GetDeviceInfoAsync(IProduct product, bool useLongRetry);

    Task<GenericDeviceInfo?> ResolveProductInfoAsync(IDiscoveredProduct discoveredProduct, bool useLongRetry = false);

    Task<ProductInfo?> ResolveDeviceInfoAsync(IDiscoveredProduct discoveredProduct, bool useLongRetry = false);

    Task<bool> CheckPeripheralsAsync(IProduct? product, bool enabled);
}
