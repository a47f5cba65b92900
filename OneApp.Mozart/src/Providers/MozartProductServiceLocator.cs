/*
 * Builds this product's Mozart managers on demand. A table keyed by interface type maps each
 * product interface to a factory method, and each factory builds its manager from the product's
 * MozartApi (or data read from it) plus app-wide services. Factories get other product-level
 * objects through Resolve, most often the notification handler, the connection manager and the new
 * playback manager, so building one manager can pull in others. App-wide services arrive wrapped
 * in Lazy and are unwrapped only when a factory reads them. The table itself is built on the first
 * read of CreationMap and reused after that.
 */
using OneApp.Core.Constants;
using OneApp.Core.Interfaces;
using OneApp.Core.Interfaces.Managers;
using OneApp.Core.Interfaces.Networking.Bonjour;
using OneApp.Core.Interfaces.Product;
using OneApp.Core.Interfaces.Services;
using OneApp.Core.Providers;
using OneApp.Logging;
using OneApp.Mozart.Connection;
using OneApp.Mozart.Managers;
using OneApp.Mozart.Managers.Info;
using OneApp.Mozart.Managers.ConnectedSpeakers;
using OneApp.Mozart.Managers.Sound;
using OneApp.Mozart.Managers.Sources;
using OneApp.Mozart.Notifications;
using OneApp.Sources.Shared.Interfaces.Managers;
using OneApp.Utilities.Extensions;
using OneApp.Utilities.Timers;
using System;
using OneApp.Core.Models.Product;
using OneApp.Mozart.Managers.Light;
using OneApp.Mozart.Managers.ListeningPosition;
using OneApp.Mozart.Managers.Remote;
using OneApp.Mozart.Managers.Setup;
using System.Reactive.Concurrency;
using OneApp.Core.Providers.Sources;
using OneApp.Core.Managers;
using OneApp.Core.Managers.Product;
using OneApp.Core;
using OneApp.Core.Managers.Remote;
using OneApp.Core.Models.SourceDefinitions;
using OneApp.Core.OneAppStrings;
using OneApp.Core.Providers.Connection;
using OneApp.Core.Services;
using OneApp.Core.Interfaces.Os;
using OneApp.Core.Interfaces.Admin;
using OneApp.Core.Interfaces.OneAppStrings;
using OneApp.Core.Managers.RemoteSetup;
using System.Collections.Generic;
using OneApp.Core.Interfaces.Settings;
using OneApp.Core.Managers.Settings;
using OneApp.Core.Interfaces.RetailDemo;
using OneApp.Core.Managers.Tidal;
using OneApp.Mozart.OneAppStrings;
using OneApp.Mozart.Managers.Sound.Triggering;
using OneApp.Core.Interfaces.Managers.Sound.Triggering;
using OneApp.Core.Interfaces.Managers.Features.FrontDesk;

namespace OneApp.Mozart.Providers;

/// <summary>
/// Responsible for creating and dependency injection of different services from product manager class
/// </summary>
public class MozartProductServiceLocator(
    IProductList resolver,
    IAppManagers appManagers,
    INewMusicManager newMusicManager,
    Lazy<ISystemClock> systemClock,
    Lazy<ITimerFactory> timerFactory,
    Lazy<INetworkService> networkService,
    Lazy<IBonjourDiscovery> bonjourDiscovery,
    Lazy<INetworkPlatformAdapter> networkPlatformAdapter,
    Lazy<IRegionalCapabilityService> regionalCapabilityService,
    Lazy<ITinyMessengerHub> tinyMessengerHub,
    Lazy<IPlayerHelperService> playerHelperService,
    Lazy<IProductManager> productManager) : ProductServiceLocatorBase, IMozartProductServiceLocator
{
    /// <summary>
    /// These three are held directly, not wrapped in Lazy. They are passed straight into the
    /// multiroom, volume, speaker-group, TV-stand and play-queue managers.
    /// </summary>
    private readonly IProductList _resolver = resolver;
    private readonly IAppManagers _appManagers = appManagers;
    private readonly INewMusicManager _newMusicManager = newMusicManager;
    /// <summary>
    /// Each Lazy wrapper defers creating its service until the first read of Value. The private
    /// properties below do that read, so constructing the locator creates none of these services. A
    /// service that no requested manager needs is never created.
    /// </summary>
    private readonly Lazy<ISystemClock> _systemClock = systemClock;
    private readonly Lazy<ITimerFactory> _timerFactory = timerFactory;
    private readonly Lazy<INetworkService> _networkService = networkService;
    private readonly Lazy<IBonjourDiscovery> _bonjourDiscovery = bonjourDiscovery;
    private readonly Lazy<INetworkPlatformAdapter> _networkPlatformAdapter = networkPlatformAdapter;
    private readonly Lazy<IRegionalCapabilityService> _regionalCapabilityService = regionalCapabilityService;
    private readonly Lazy<ITinyMessengerHub> _tinyMessengerHub = tinyMessengerHub;
    private readonly Lazy<IPlayerHelperService> _playerHelperService = playerHelperService;
    private readonly Lazy<IProductManager> _productManager = productManager;

    /// <summary>
    /// Starts as null and is filled by CreationMap on its first read. It is never reassigned
    /// afterwards.
    /// </summary>
    private Dictionary<Type, Func<object>> _creationMap;

    /// <summary>
    /// The ??= assignment builds the dictionary only once, when the field is still null; later
    /// reads return the same instance. Values are method groups or lambdas, so no manager is
    /// created here; a factory runs only when its entry is invoked. Every key appears once, because
    /// the collection initializer calls Add, and a duplicate type would throw on first access. The
    /// INetworkService entry does not build a new object; it hands back the injected service, which
    /// is how CreateNotificationConnection obtains it through Resolve.
    /// </summary>
    protected override Dictionary<Type, Func<object>> CreationMap => _creationMap ??= new()
    {
        { typeof(IMozartNotificationHandler), CreateNotificationConnection },
        { typeof(IProductDeviceInfoManager), CreateDeviceInfoManager },
        { typeof(INetworkService), () => NetworkService },
        { typeof(IProductPlaybackManager), CreatePlaybackManager },
        { typeof(INewProductPlaybackManager), CreateNewPlaybackManager },
        { typeof(IProductVolumeManager), CreateVolumeManager },
        { typeof(IProductSourceManager), CreateSourceManager },
        { typeof(IProductSoftwareUpdateManager), CreateSoftwareUpdateManager },
        { typeof(IProductSoundManager), CreateSoundManager },
        { typeof(IProductToneTouchManager), CreateToneTouchManager },
        { typeof(IProductConnectionManager), CreateConnectionManager },
        { typeof(IProductPowerManager), CreatePowerManager },
        { typeof(IProductDirectivityManager), CreateDirectivityManager },
        { typeof(IProductListeningModeManager), CreateListeningModeManager },
        { typeof(IProductRoomCompensationManager), CreateRoomCompensationManager },
        { typeof(IProductTroubleShootingManager), CreateTroubleShootingManager },
        { typeof(IProductAmbientMusicManager), CreateAmbientMusicManager },
        { typeof(IGoogleManager), CreateGoogleManager },
        { typeof(IProductWifiManager), CreateWifiManager },
        { typeof(IProductLoggingManager), CreateLoggingManager },
        { typeof(IProductTermsManager), CreateTermsManager },
        { typeof(IProductNetworkManager), CreateNetworkManager },
        { typeof(IProductProximitySensorManager), CreateProximitySensorManager },
        { typeof(IProductBluetoothPairingManager), CreateBluetoothPairingManager },
        { typeof(IProductPresetManager), CreatePresetManager },
        { typeof(IProductRemoteControlManager), CreateRemoteControlManager },
        { typeof(IProductPUCManager), CreatePUCManager },
        { typeof(IProductSpeakerLink), CreateSpeakerLinkManager },
        { typeof(IProductWisaManager), CreateWisaManager },
        { typeof(IProductPowerlinkManager), CreatePowerlinkManager },
        { typeof(IProductCurtainControlManager), CreateCurtainControlManager },
        { typeof(IProductMultiroomManager), CreateMultiroomManager },
        { typeof(IProductPlayQueueManager), CreatePlayQueueManager },
        { typeof(IProductSpeakerGroupManager), CreateSpeakerGroupManager },
        { typeof(IProductAlarmManager), CreateAlarmManager },
        { typeof(IProductOutputManager), CreateOutputManager },
        { typeof(IProductTvStandManager), CreateTvStandManager },
        { typeof(IProductTvIntegrationManager), CreateTvIntegrationManager },
        { typeof(IProductContentTriggerManager), CreateContentTriggerManager },
        { typeof(IProductListeningPositionManager), CreateListeningPositionsManager },
        { typeof(ISceneManager), CreateSceneManager },
        { typeof(IProductUwbManager), CreateUwbManager },
        { typeof(IProductProjectorManager), CreateProjectorManager },
        { typeof(IProductAppRemoteControlManager), CreateAppRemoteControlManager },
        { typeof(IProductBatteryManager), CreateBatteryManager },
        { typeof(IProductLightManager), CreateLightManager },
    };

    /// <summary>
    /// This property calls Resolve every time it is read; no field here keeps the result. A single
    /// factory such as CreateRoomCompensationManager may read it several times to reach different
    /// sub-APIs.
    /// </summary>
    private MozartApi MozartApi => Resolve<MozartApi>();
    /// <summary>
    /// Derived from MozartApi on every read. Managers that take ProductInfo therefore get whatever
    /// object MozartApi exposes at the moment they are built.
    /// </summary>
    private ProductInfo ProductInfo => MozartApi.ProductInfo;

    /// <summary>
    /// Like the properties that follow, this one unwraps its Lazy on read. The first factory that
    /// uses a service triggers its creation, for example the first CreateVolumeManager call for
    /// SystemClock.
    /// </summary>
    private ISystemClock SystemClock => _systemClock.Value;
    private INetworkService NetworkService => _networkService.Value;

    private ITimerFactory TimerFactory => _timerFactory.Value;

    /// <summary>
    /// Used only by CreatePlayQueueManager, so the player helper service is never created unless a
    /// play-queue manager is requested.
    /// </summary>
    private IPlayerHelperService PlayerHelperService => _playerHelperService.Value;
    private IProductManager ProductManager => _productManager.Value;
    private IRegionalCapabilityService RegionalCapabilityService => _regionalCapabilityService.Value;
    private ITinyMessengerHub TinyMessengerHub => _tinyMessengerHub.Value;

    /// <summary>
    /// A new Rx EventLoopScheduler is built for each volume manager created here. That gives each
    /// manager its own scheduler, backed by a dedicated thread, rather than a shared one. The
    /// volume manager also receives the shared product list held in _resolver.
    /// </summary>
    private IProductVolumeManager CreateVolumeManager() => new MozartVolumeManager(ProductInfo, MozartApi, Resolve<IMozartNotificationHandler>(), SystemClock, new EventLoopScheduler(), _resolver);

    /// <summary>
    /// The notification handler is the common dependency of most managers in this class, and its
    /// own inputs are ProductInfo and the network service. A new MozartNotificationParser is
    /// created for each handler, built from the same ProductInfo.
    /// </summary>
    private IMozartNotificationHandler CreateNotificationConnection() => new MozartNotificationHandler(ProductInfo, Resolve<INetworkService>(), new MozartNotificationParser(ProductInfo));

    private IProductDeviceInfoManager CreateDeviceInfoManager() => new MozartDeviceInfoManager(MozartApi.InfoApi, ProductInfo, TinyMessengerHub);

    /// <summary>
    /// Building this manager also resolves the connection manager and the notification handler.
    /// CreateConnectionManager in turn resolves the notification handler, so asking for playback
    /// can set off that whole chain.
    /// </summary>
    private IProductPlaybackManager CreatePlaybackManager() => new MozartPlaybackManager(MozartApi, Resolve<IProductConnectionManager>(), Resolve<IMozartNotificationHandler>());

    /// <summary>
    /// The new playback manager is also resolved by CreatePlayQueueManager. Both depend only on
    /// MozartApi, ProductInfo and the notification handler, which keeps the chain free of loops
    /// back to the play queue.
    /// </summary>
    private INewProductPlaybackManager CreateNewPlaybackManager() => new MozartNewProductPlaybackManager(ProductInfo, MozartApi, Resolve<IMozartNotificationHandler>());

    /// <summary>
    /// This factory combines three sources: product-level objects resolved here (the notification
    /// handler and the new playback manager), lazily created app services (player helper, product
    /// manager), and the music manager that was injected directly.
    /// </summary>
    private IProductPlayQueueManager CreatePlayQueueManager() => new MozartPlayQueueManager(MozartApi, Resolve<IMozartNotificationHandler>(),
        PlayerHelperService, ProductManager, Resolve<INewProductPlaybackManager>(),
        _newMusicManager);

    private IProductSourceManager CreateSourceManager() => new MozartSourceManager(MozartApi, Resolve<IMozartNotificationHandler>());

    /// <summary>
    /// Takes the connection manager as well as the notification handler, in the same way the
    /// playback manager does.
    /// </summary>
    private IProductSoftwareUpdateManager CreateSoftwareUpdateManager() => new MozartSoftwareUpdateManager(MozartApi, Resolve<IProductConnectionManager>(), Resolve<IMozartNotificationHandler>());

    private IProductSoundManager CreateSoundManager() => new MozartSoundManager(MozartApi, Resolve<IMozartNotificationHandler>());

    private IProductToneTouchManager CreateToneTouchManager() => new MozartToneTouchManager(MozartApi.ToneTouchApi);

    /// <summary>
    /// This is the only factory here that reads the Bonjour discovery and network platform adapter
    /// wrappers. Those services are therefore created on the first request for a connection manager
    /// and not before.
    /// </summary>
    private IProductConnectionManager CreateConnectionManager() => new MozartConnectionManager(
        ProductInfo,
        _bonjourDiscovery.Value,
        Resolve<IMozartNotificationHandler>(),
        _networkPlatformAdapter.Value);

    private IProductPowerManager CreatePowerManager() => new MozartPowerManager(MozartApi.PowerApi, Resolve<IMozartNotificationHandler>());

    private IProductDirectivityManager CreateDirectivityManager() => new MozartDirectivityManager(MozartApi.DirectivityApi);

    private IProductListeningModeManager CreateListeningModeManager() => new MozartListeningModeManager(MozartApi.ListeningModeApi, Resolve<IMozartNotificationHandler>());

    /// <summary>
    /// Gets two sub-APIs from MozartApi, room compensation and power, and so reads the MozartApi
    /// property twice. It also reads it a third time through ProductInfo.
    /// </summary>
    private IProductRoomCompensationManager CreateRoomCompensationManager() => new MozartRoomCompensationManager(ProductInfo, MozartApi.RoomCompensationApi, MozartApi.PowerApi, Resolve<IMozartNotificationHandler>());

    private IProductTroubleShootingManager CreateTroubleShootingManager() => new MozartTroubleShootingManager(MozartApi.PowerApi);

    /// <summary>
    /// Reads both the playback and overlay sub-APIs, plus the regional capability service. Asking
    /// for an ambient-music manager is therefore what first creates that service.
    /// </summary>
    private IProductAmbientMusicManager CreateAmbientMusicManager() => new MozartAmbientMusicManager(MozartApi.PlaybackApi, MozartApi.OverlayApi, RegionalCapabilityService);

    private IGoogleManager CreateGoogleManager() => new MozartGoogleManager(MozartApi.InfoApi);

    private IProductWifiManager CreateWifiManager() => new MozartWifiManager(MozartApi.InfoApi, MozartApi.UnboxApi);

    private IProductLoggingManager CreateLoggingManager() => new MozartLoggingManager(MozartApi.LoggingApi);

    private IProductTermsManager CreateTermsManager() => new MozartTermsManager(MozartApi.SetupApi);

    private IProductNetworkManager CreateNetworkManager() => new MozartNetworkManager(MozartApi.NetworkApi);

    private IProductProximitySensorManager CreateProximitySensorManager() => new MozartProximitySensorManager(MozartApi.ProximityApi);

    private IProductBluetoothPairingManager CreateBluetoothPairingManager() => new MozartBluetoothPairingManager(MozartApi.BluetoothPairingApi, Resolve<IMozartNotificationHandler>());

    /// <summary>
    /// MozartApi.ProductInfo is exactly what the ProductInfo property returns, so the value passed
    /// here matches the one the other factories receive.
    /// </summary>
    private IProductPresetManager CreatePresetManager() => new MozartPresetManager(MozartApi.PresetsApi, MozartApi.ProductInfo);

    private IProductRemoteControlManager CreateRemoteControlManager() => new MozartRemoteControlManager(MozartApi.RemoteControlApi, Resolve<IMozartNotificationHandler>());

    private IProductPUCManager CreatePUCManager() => new MozartPUCManager(MozartApi.PUCApi, Resolve<IMozartNotificationHandler>());

    private IProductSpeakerLink CreateSpeakerLinkManager() => new MozartSpeakerLinkManager(ProductInfo, MozartApi.SpeakerLinkApi, Resolve<IMozartNotificationHandler>());

    private IProductWisaManager CreateWisaManager() => new MozartWisaManager(MozartApi.WisaApi);

    private IProductPowerlinkManager CreatePowerlinkManager() => new PowerlinkManager(MozartApi.PowerlinkApi);

    private IProductCurtainControlManager CreateCurtainControlManager() => new MozartCurtainControlManager(MozartApi.CurtainControlApi, Resolve<IMozartNotificationHandler>());

    /// <summary>
    /// The multiroom manager takes the widest set of inputs in this class: the product list, the
    /// timer factory and the messenger hub, besides the API, ProductInfo and the notification
    /// handler.
    /// </summary>
    private IProductMultiroomManager CreateMultiroomManager() => new MozartMultiroomManager(MozartApi.MultiroomApi, ProductInfo, Resolve<IMozartNotificationHandler>(), _resolver, TimerFactory, TinyMessengerHub);

    /// <summary>
    /// Receives the app-wide managers object, as CreateTvStandManager does. No other factory uses
    /// it.
    /// </summary>
    private IProductSpeakerGroupManager CreateSpeakerGroupManager() => new MozartSpeakerGroupManager(MozartApi.SpeakerGroupApi, Resolve<IMozartNotificationHandler>(), _appManagers);

    private IProductAlarmManager CreateAlarmManager() => new MozartAlarmManager(MozartApi.AlarmApi);

    private IProductOutputManager CreateOutputManager() => new MozartOutputManager(Resolve<IMozartNotificationHandler>(), MozartApi.OutputApi);

    /// <summary>
    /// Unlike most factories, which pass one sub-API, this one passes the whole MozartApi, together
    /// with ProductInfo.
    /// </summary>
    private IProductTvStandManager CreateTvStandManager() => new MozartTvStandManager(ProductInfo, MozartApi, Resolve<IMozartNotificationHandler>(), _appManagers);

    private IProductTvIntegrationManager CreateTvIntegrationManager() => new MozartTvIntegrationManager(MozartApi.InfoApi, Resolve<IMozartNotificationHandler>());

    /// <summary>
    /// This factory and the listening-position, scene, UWB, projector and light factories after it
    /// pass the whole MozartApi with no other dependency. Their managers choose which sub-APIs they
    /// use.
    /// </summary>
    private IProductContentTriggerManager CreateContentTriggerManager() => new MozartContentTriggerManager(MozartApi);

    private IProductListeningPositionManager CreateListeningPositionsManager() => new MozartListeningPositionManager(MozartApi);

    private ISceneManager CreateSceneManager() => new MozartSceneManager(MozartApi);

    private IProductUwbManager CreateUwbManager() => new MozartUwbManager(MozartApi);

    private IProductProjectorManager CreateProjectorManager() => new MozartProjectorManager(MozartApi);

    private IProductAppRemoteControlManager CreateAppRemoteControlManager() => new MozartAppRemoteControlManager(MozartApi.AppRemoteControlApi);

    /// <summary>
    /// The battery manager is built on the power sub-API, the same one used by the power,
    /// troubleshooting and room-compensation managers. It also resolves the shared notification
    /// handler.
    /// </summary>
    private IProductBatteryManager CreateBatteryManager() => new MozartBatteryManager(MozartApi.PowerApi, Resolve<IMozartNotificationHandler>());

    private IProductLightManager CreateLightManager() => new MozartLightManager(MozartApi);
}
