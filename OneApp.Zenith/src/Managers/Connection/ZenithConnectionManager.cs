/*
 * Sets up the product's connection manager on the Bonjour-aware base class, handing it the product
 * info, the discovery and network adapters plus the "/api/v1/state" path, and selecting the
 * DoNothing lost strategy.
 */
using OneApp.Core.Models.Product;
using OneApp.Core.Interfaces.Networking.Bonjour;
using OneApp.Core.Interfaces;
using OneApp.SharedPlatforms.Managers.Connection;

namespace OneApp.Zenith.Managers.Connection;

public class ZenithConnectionManager : BonjourAwareConnectionManager<ZenithConnectionManager>
{
    public ZenithConnectionManager(ProductInfo productInfo, IBonjourDiscovery bonjourDiscovery, INetworkPlatformAdapter networkPlatformAdapter) : base(productInfo, bonjourDiscovery, networkPlatformAdapter, "/api/v1/state")
    {}

    protected override BonjourLostStrategy LostStrategy { get; } = BonjourLostStrategy.DoNothing;
}
