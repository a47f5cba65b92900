/*
 * Bundles the per-area Zenith clients behind one entry point. Either public constructor builds a
 * request executor from the product and HttpClient. The private constructor then hands that single
 * executor to every area client, so all of them share it.
 */
using OneApp.Core.Interfaces.Services;
using OneApp.Core.Models.Product;
using OneApp.Zenith.Api.DeviceMedia;
using OneApp.Zenith.Api.Info;
using OneApp.Zenith.Api.Network;
using OneApp.Zenith.Api.Power;
using OneApp.Zenith.Api.SoftwareUpdate;
using System.Net.Http;

namespace OneApp.Zenith.Api;

public class ZenithApi
{
    public ZenithInfoApi InfoApi { get; }
    public ZenithNetworkApi NetworkApi { get; }
    public ZenithDeviceMediaApi DeviceMediaApi { get; }
    public ProductInfo ProductInfo { get; }

    public ZenithPowerApi PowerApi { get; }

    public ZenithSoftwareUpdateApi SoftwareApi { get; }
    public IHaveTimeoutHappened TimeoutDetector { get; }


    public ZenithApi(DiscoveredProduct discoveredProduct, HttpClient client)
        : this(new ZenithRequestExecutor(discoveredProduct, client))
    {
    }

    /// <summary>
    /// The chained constructor runs first, then this one records the product; the DiscoveredProduct
    /// constructor leaves ProductInfo null.
    /// </summary>
    public ZenithApi(ProductInfo product, HttpClient client)
        : this(new ZenithRequestExecutor(product, client))
    {
        ProductInfo = product;
    }

    private ZenithApi(ZenithRequestExecutor executor)
    {
        InfoApi = new ZenithInfoApi(executor);
        NetworkApi = new ZenithNetworkApi(executor);
        DeviceMediaApi = new ZenithDeviceMediaApi(executor);
        PowerApi = new ZenithPowerApi(executor);
        SoftwareApi = new ZenithSoftwareUpdateApi(executor);
        // The same executor is exposed as IHaveTimeoutHappened, so it must implement that
        // interface.
        TimeoutDetector = executor;
    }
} // ZenithApi
