using System;
using System.Collections.Generic;
using OneApp.Core.Interfaces;
using OneApp.Core.Interfaces.Networking.Bonjour;
using OneApp.Core.Interfaces.Product;
using OneApp.Core.Models.Product;
using OneApp.Core.Providers;
using OneApp.SharedPlatforms.Interfaces.Managers;
using OneApp.Zenith.Api;
using OneApp.Zenith.Managers.Connection;
using OneApp.Zenith.Managers.DeviceMedia;
using OneApp.Zenith.Managers.Info;
using OneApp.Zenith.Managers.Network;
using OneApp.Zenith.Managers.Power;
using OneApp.Zenith.Managers.SoftwareUpdate;
using OneApp.Zenith.Managers.TroubleShooting;

namespace OneApp.Zenith.Providers;

/// <summary>
/// Builds the managers a ZenithProduct resolves, each once per locator, from the ZenithApi the
/// product registers. Bonjour discovery and the network adapter are taken only when the connection
/// manager is built.
/// </summary>
public class ZenithProductServiceLocator(
    Lazy<IBonjourDiscovery> bonjourDiscovery,
    Lazy<INetworkPlatformAdapter> networkPlatformAdapter) : ProductServiceLocatorBase, IZenithProductServiceLocator
{
    private Dictionary<Type, Func<object>> _creationMap;

    protected override Dictionary<Type, Func<object>> CreationMap => _creationMap ??= new()
    {
        { typeof(IProductConnectionManager), CreateConnectionManager },
        { typeof(IProductDeviceInfoManager), () => new ZenithDeviceInfoManager(ZenithApi.InfoApi, ProductInfo) },
        { typeof(IProductSoftwareUpdateManager), () => new ZenithSoftwareUpdateManager(ZenithApi) },
        { typeof(IProductPowerManager), () => new ZenithPowerManager(ZenithApi.PowerApi) },
        { typeof(IProductBatteryManager), () => new ZenithBatteryManager(ZenithApi.PowerApi) },
        { typeof(IProductTroubleShootingManager), () => new ZenithTroubleShootingManager(ZenithApi.PowerApi) },
        { typeof(IProductNetworkManager), () => new ZenithNetworkManager(ZenithApi.NetworkApi) },
        { typeof(IDeviceMediaManager), () => new ZenithDeviceMediaManager(ZenithApi.DeviceMediaApi) },
    };

    private ZenithApi ZenithApi => Resolve<ZenithApi>();
    private ProductInfo ProductInfo => ZenithApi.ProductInfo;

    private IProductConnectionManager CreateConnectionManager() => new ZenithConnectionManager(
        ProductInfo,
        bonjourDiscovery.Value,
        networkPlatformAdapter.Value);
}
