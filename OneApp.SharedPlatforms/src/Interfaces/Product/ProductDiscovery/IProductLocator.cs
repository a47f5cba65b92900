/*
 * Finds a single product by waiting up to a timeout for discovery results that match a predicate,
 * whether over BLE, over Bonjour or among any found product; one overload takes an awaitable
 * predicate. It also picks setup candidates for a product setup, finds a BLE product for setup or
 * a specific product from its info, and maps a BLE product to a product type.
 */
using OneApp.Core.Interfaces;
using OneApp.Core.Models.Product;
using OneApp.SharedPlatforms.Interfaces.Ble;
using OneApp.SharedPlatforms.Models;
using System;
using System.Collections.Generic;
using System.Threading;
using System.Threading.Tasks;
using Core = OneApp.Core.Interfaces.Networking.Bonjour;

namespace OneApp.SharedPlatforms.Interfaces.Product.ProductDiscovery;

public interface IProductLocator
{
    Task<IBleProduct> FindBleProductAsync(Predicate<IBleProduct> productPredicate, TimeSpan discoveryTimeout, CancellationToken cancellationToken);
    Task<IFoundProduct> FindBonjourProductAsync(Predicate<Core.Interfaces.Networking.Bonjour.IDiscoveredProduct> productPredicate, TimeSpan discoveryTimeout, CancellationToken cancellationToken);
    Task<IFoundProduct> FindProductAsync(Predicate<IFoundProduct> productPredicate, TimeSpan discoveryTimeout, CancellationToken cancellationToken);
    Task<IFoundProduct> FindProductAsync(Func<IFoundProduct, System.Threading.Tasks.Task<bool>> productPredicate, TimeSpan discoveryTimeout, CancellationToken cancellationToken);

    List<IFoundProduct> FindSetupCandidates(ProductSetup productSetup);
    Task<IFoundProduct> FindBleSetupProductsAsync(ProductSetup productSetup, TimeSpan discoveryTimeout);
    Task<IFoundProduct> FindSpecificProductAsync(ProductInfo productInfo, TimeSpan discoveryTimeout);
    ProductType ResolveProductTypeByBleProduct(BleProduct bleProduct);
}
