/*
 * Builds the per-product managers for a Dratedex product on demand, keyed by the interface or
 * class a caller asks for. Shared services arrive wrapped in Lazy and are only created when a
 * factory first reads them. Each factory takes the product's BnrProtocolApi, ProductInfo and
 * ProductType from the locator, and many factories resolve other managers in turn, so asking for
 * one manager can build a chain of them. The command manager is cached in a field. Every factory
 * that needs a scheduler gives its manager a fresh EventLoopScheduler.
 */
using System;
using System.Collections.Generic;
using System.Reactive.Concurrency;
using OneApp.Dratedex.Api;
using OneApp.Dratedex.Api.Notification;
using OneApp.Dratedex.Managers;
using OneApp.Dratedex.Managers.ZaldelioPreset;
using OneApp.Dratedex.Managers.Connection;
using OneApp.Dratedex.Managers.Info;
using OneApp.Dratedex.Managers.InputSignal;
using OneApp.Dratedex.Managers.IntegratedSetup;
using OneApp.Dratedex.Managers.Network;
using OneApp.Dratedex.Managers.Playback;
using OneApp.Dratedex.Managers.Playqueue;
using OneApp.Dratedex.Managers.Power;
using OneApp.Dratedex.Managers.Proximity;
using OneApp.Dratedex.Managers.Region;
using OneApp.Dratedex.Managers.Remote;
using OneApp.Dratedex.Managers.Sound;
using OneApp.Dratedex.Managers.Software;
using OneApp.Dratedex.Managers.TroubleShooting;
using OneApp.Core.Interfaces;
using OneApp.Core.Interfaces.Managers;
using OneApp.Core.Interfaces.Networking.Bonjour;
using OneApp.Core.Interfaces.Product;
using OneApp.Core.Interfaces.Services;
using OneApp.Core.Interfaces.Storage;
using OneApp.Core.Providers;
using OneApp.Utilities.Timers;
using OneApp.Dratedex.Managers.Source;
using OneApp.Dratedex.Managers.Terms;
using OneApp.Dratedex.Managers.Snapshot;
using OneApp.Dratedex.Managers.Alarm;
using OneApp.Dratedex.Managers.Multiroom;
using OneApp.Dratedex.Managers.TvStand;

namespace OneApp.Dratedex.Providers
{
    public class DratedexProductServiceLocator : ProductServiceLocatorBase, IDratedexProductServiceLocator, IDisposable
    {
        /// <summary>
        /// Passed unchanged to the volume, source, integrated setup and multiroom managers.
        /// </summary>
        private readonly IProductList _resolver;
        /// <summary>
        /// Each Lazy delays creating its service until a property or factory below reads Value.
        /// Every later read of Value yields the same instance.
        /// </summary>
        private readonly Lazy<ITinyMessengerHub> _messengerHub;
        private readonly Lazy<ITimerFactory> _timerFactory;
        private readonly Lazy<ISystemClock> _systemClock;
        private readonly Lazy<INetworkService> _networkService;
        private readonly Lazy<IStorageService> _storageService;
        private readonly Lazy<IBonjourDiscovery> _bonjourDiscovery;
        private readonly Lazy<INetworkPlatformAdapter> _networkPlatformAdapter;
        private readonly Lazy<IProductManager> _productManager;
        private readonly Lazy<IPlayQueueManipulator> _playQueueManipulator;

        /// <summary>
        /// Only stores its arguments and reads no Value, so constructing the locator creates none
        /// of the services.
        /// </summary>
        public DratedexProductServiceLocator(IProductList resolver, Lazy<ITinyMessengerHub> messengerHub, Lazy<ITimerFactory> timerFactory, Lazy<ISystemClock> systemClock,
                                        Lazy<INetworkService> networkService, Lazy<IStorageService> storageService, Lazy<IBonjourDiscovery> bonjourDiscovery,
                                        Lazy<INetworkPlatformAdapter> networkPlatformAdapter, Lazy<IProductManager> productManager, Lazy<IPlayQueueManipulator> playQueueManipulator)
        {
            _resolver = resolver;
            _messengerHub = messengerHub;
            _timerFactory = timerFactory;
            _systemClock = systemClock;
            _networkService = networkService;
            _storageService = storageService;
            _bonjourDiscovery = bonjourDiscovery;
            _networkPlatformAdapter = networkPlatformAdapter;
            _productManager = productManager;
            _playQueueManipulator = playQueueManipulator;
        }

        /// <summary>
        /// Caches the single CommandManager, so managers that get it through Resolve and the
        /// multiroom manager, which gets this field, share one instance.
        /// </summary>
        private CommandManager _commandManager;
        private Dictionary<Type, Func<object>> _creationMap;
        /// <summary>
        /// Built on first access and then reused. Each key is the type a caller asks for, and each
        /// value is the method that builds it. The INetworkService entry hands back the injected
        /// service instead of building a new one. BnrProtocolApi has no entry, so it has to be
        /// obtainable from the locator by other means before any of these factories runs.
        /// </summary>
        protected override Dictionary<Type, Func<object>> CreationMap =>
            _creationMap ?? (_creationMap = new Dictionary<Type, Func<object>>
                                 {
                                     { typeof(CommandManager), CreateCommandManager },
                                     { typeof(InsertionManager), CreateInsertionManager },
                                     { typeof(PlayQueueSyncManager), CreateSyncManager },
                                     { typeof(INewProductPlaybackManager), CreateNewProductPlaybackManager },
                                     { typeof(IProductPlaybackManager), CreatePlaybackManager },
                                     { typeof(IProductVolumeManager), CreateVolumeManager },
                                     { typeof(IProductSourceManager), CreateSourceManager },
                                     { typeof(IProductZaldelioPresetManager), CreateAudioPresetManager },
                                     { typeof(IProductIntegratedSetupManager), CreateIntegratedSetupManager },
                                     { typeof(IProductDeviceInfoManager), CreateDeviceInfoManager },
                                     { typeof(IRalvinexNotifyClient), CreateNotifyClient },
                                     { typeof(IProductSnapshotManager), CreateSnapshotManager },
                                     { typeof(INetworkService), () => NetworkService },
                                     { typeof(IProductTvStandManager), CreateStandManager },
                                     { typeof(IProductSoundManager), CreateSoundManager },
                                     { typeof(IProductInputSignalManager), CreateInputSignalManager },
                                     { typeof(IProductSoftwareUpdateManager), CreateSoftwareUpdateManager },
                                     { typeof(IProductSoundFilterManager), CreateSoundFilterManager },
                                     { typeof(IProductToneTouchManager), CreateToneTouchManager },
                                     { typeof(IProductLoggingManager), CreateLoggingManager },
                                     { typeof(IProductConnectionManager), CreateConnectionManager },
                                     { typeof(IProductPowerManager), CreatePowerManager },
                                     { typeof(IProductProximitySensorManager), CreateProximitySensorManager },
                                     { typeof(IProductRoomCompensationManager), CreateRoomCompenationManager },
                                     { typeof(IProductTroubleShootingManager), CreateTroubleShootingManager },
                                     { typeof(IProductTermsManager), CreateTermsManager },
                                     { typeof(IProductNetworkManager), CreateNetworkManager },
                                     { typeof(IProductRemoteControlManager), CreateRemoteControlManager },
                                     { typeof(IProductMultiroomManager), CreateMultiroomManager },
                                     { typeof(IProductPlayQueueManager), CreateProductQueueManager },
                                     { typeof(IProductAlarmManager), CreateProductAlarmManager },
                                     { typeof(IProductAppRemoteControlManager), CreateProductAppRemoteControlManager },
                                     { typeof(IProductRegionalSettingManager), CreateRegionManager },
                                 });

        /// <summary>
        /// Resolved on every read rather than stored; ProductInfo and ProductType below are read
        /// through it each time as well.
        /// </summary>
        private BnrProtocolApi BnrProtocolApi => Resolve<BnrProtocolApi>();
        private OneApp.Core.Models.Product.ProductInfo ProductInfo => BnrProtocolApi.ProductInfo;
        private OneApp.Core.Models.Product.ProductType ProductType => BnrProtocolApi.ProductType;
        private ITinyMessengerHub MessengerHub => _messengerHub.Value;
        private ITimerFactory TimerFactory => _timerFactory.Value;
        private ISystemClock SystemClock => _systemClock.Value;
        private INetworkService NetworkService => _networkService.Value;
        private IStorageService StorageService => _storageService.Value;
        /// <summary>
        /// These three go through Resolve, so reading one may build the notify client, the new
        /// playback manager or the connection manager on first use.
        /// </summary>
        private IRalvinexNotifyClient NotifyClient => Resolve<IRalvinexNotifyClient>();
        private INewProductPlaybackManager Playback => Resolve<INewProductPlaybackManager>();
        private IProductConnectionManager ConnectionManager => Resolve<IProductConnectionManager>();
        private IProductManager ProductManager => _productManager.Value;
        private IPlayQueueManipulator PlayQueueManipulator => _playQueueManipulator.Value;
        /// <summary>
        /// Null when the resolved playback manager is not a BnrNewProductPlaybackManager; the
        /// source and multiroom managers then receive null.
        /// </summary>
        private IDratedexActiveSourceHandler DratedexActiveSourceHandler => (Playback as BnrNewProductPlaybackManager)?.BnrActiveSourceHandler;

        /// <summary>
        /// After the first call, the cached instance is returned. Its EventLoopScheduler runs the
        /// scheduled work on one dedicated thread.
        /// </summary>
        private CommandManager CreateCommandManager() => _commandManager ?? (_commandManager = new CommandManager(BnrProtocolApi.ZoneApi, BnrProtocolApi.OneWayApi, new EventLoopScheduler(), BnrProtocolApi.InputApi));
        /// <summary>
        /// Unlike the command manager, each call builds a new instance with its own new scheduler.
        /// </summary>
        private InsertionManager CreateInsertionManager() => new InsertionManager(BnrProtocolApi.ZoneApi, new EventLoopScheduler());
        private PlayQueueSyncManager CreateSyncManager() => new PlayQueueSyncManager(BnrProtocolApi.ZoneApi, ProductInfo);
        /// <summary>
        /// Building this resolves the notify client, the insertion, command and sync managers and
        /// the new playback manager, and passes the new manager in as its last argument.
        /// </summary>
        private IProductPlaybackManager CreatePlaybackManager() =>
            new BnrPlaybackManager(BnrProtocolApi.ZoneApi, ProductInfo, ProductType, NotifyClient, Resolve<InsertionManager>(), Resolve<CommandManager>(),
                                   Resolve<PlayQueueSyncManager>(), MessengerHub, new EventLoopScheduler(), Playback);
        /// <summary>
        /// Gets the command and sync managers through Resolve, the same way the playback manager
        /// above does.
        /// </summary>
        private INewProductPlaybackManager CreateNewProductPlaybackManager() =>
            new BnrNewProductPlaybackManager(BnrProtocolApi.ZoneApi, ProductInfo, NotifyClient, Resolve<CommandManager>(),
                                              Resolve<PlayQueueSyncManager>(), MessengerHub, new EventLoopScheduler());
        private IProductVolumeManager CreateVolumeManager() => new DratedexVolumeManager(BnrProtocolApi?.ZoneApi, ProductInfo, NotifyClient, SystemClock, Resolve<CommandManager>(), new EventLoopScheduler(), _resolver, ProductType);
        /// <summary>
        /// The source manager takes its active source handler from the new playback manager, so
        /// building it also resolves that manager.
        /// </summary>
        private IProductSourceManager CreateSourceManager() => new DratedexSourceManager(BnrProtocolApi?.ZoneApi, ProductInfo, ProductType, DratedexActiveSourceHandler, NotifyClient, MessengerHub, _resolver);
        private IProductSoundManager CreateSoundManager() => new DratedexSoundManager(BnrProtocolApi?.ZoneApi, MessengerHub);
        private IProductZaldelioPresetManager CreateAudioPresetManager() => new DratedexZaldelioAudioPresetManager(BnrProtocolApi.ZoneApi, ProductInfo, NotifyClient);
        /// <summary>
        /// Resolves the connection manager, which in turn reads the notify client, so building this
        /// manager can build both of them first.
        /// </summary>
        private IProductSoftwareUpdateManager CreateSoftwareUpdateManager() => new DratedexSoftwareUpdateManager(ConnectionManager, BnrProtocolApi.DeviceApi, ProductInfo, NotifyClient);
        /// <summary>
        /// If ZoneApi is null, the conditional access yields null and the manager receives a null
        /// resource.
        /// </summary>
        private IProductSoundFilterManager CreateSoundFilterManager() => new DratedexSoundFilterManager(BnrProtocolApi.ZoneApi?.SoundGroup.SoundExploreResource);
        private IProductToneTouchManager CreateToneTouchManager() => new DratedexToneTouchManager(ProductInfo, BnrProtocolApi.ZoneApi?.SoundGroup.ToneTouchResource, BnrProtocolApi.ZoneApi?.SoundGroup.SoundExploreResource, ProductType);
        private IProductIntegratedSetupManager CreateIntegratedSetupManager() => new DratedexIntegratedSetupManager(ProductInfo, ProductType, _resolver);
        private IProductDeviceInfoManager CreateDeviceInfoManager() => new DratedexDeviceInfoManager(BnrProtocolApi.DeviceApi, ProductInfo);
        /// <summary>
        /// Builds the notify client over a new TcpNotificationSocketFactory. Managers here receive
        /// it through the NotifyClient property, which goes through Resolve.
        /// </summary>
        private IRalvinexNotifyClient CreateNotifyClient() => new RalvinexNotifyClient(new TcpNotificationSocketFactory(), ProductInfo, NetworkService, ProductType);
        private IProductSnapshotManager CreateSnapshotManager() => new DratedexSnapshotManager(BnrProtocolApi.ZoneApi, MessengerHub);
        private IProductTvStandManager CreateStandManager() => new DratedexTvStandManager(BnrProtocolApi.ZoneApi, StorageService);
        private IProductTermsManager CreateTermsManager() => new DratedexTermsManager(BnrProtocolApi.DeviceApi);
        private IProductRoomCompensationManager CreateRoomCompenationManager() => new DratedexRoomCompensationManager(BnrProtocolApi.ZoneApi, NotifyClient);
        private IProductInputSignalManager CreateInputSignalManager() => new DratedexInputSignalManager(BnrProtocolApi.ZoneApi, NotifyClient);
        /// <summary>
        /// The logging and remote control managers take the whole BnrProtocolApi rather than one of
        /// its sub-APIs.
        /// </summary>
        private IProductLoggingManager CreateLoggingManager() => new DratedexLoggingManager(BnrProtocolApi);
        /// <summary>
        /// Reads the Bonjour discovery and platform adapter Lazy values directly, so those services
        /// are first created here if nothing else has read them.
        /// </summary>
        private IProductConnectionManager CreateConnectionManager() => new DratedexConnectionManager(ProductInfo, _bonjourDiscovery.Value, NotifyClient, _networkPlatformAdapter.Value);
        private IProductPowerManager CreatePowerManager() => new DratedexPowerManager(BnrProtocolApi.DeviceApi, ProductInfo, MessengerHub, NotifyClient);
        private IProductProximitySensorManager CreateProximitySensorManager() => new DratedexProximitySensorManager(BnrProtocolApi.DeviceApi, ProductInfo);
        private IProductTroubleShootingManager CreateTroubleShootingManager() => new DratedexTroubleShootingManager(BnrProtocolApi.DeviceApi);
        private IProductNetworkManager CreateNetworkManager() => new DratedexNetworkSettingsManager(BnrProtocolApi.DeviceApi);
        private IProductRemoteControlManager CreateRemoteControlManager() => new DratedexRemoteControlManager(BnrProtocolApi, ProductInfo, NotifyClient);
        /// <summary>
        /// Receives the _commandManager field as it stands rather than resolving it. The command
        /// manager therefore has to be created before this manager for it to get one.
        /// </summary>
        private IProductMultiroomManager CreateMultiroomManager() => new DratedexMultiroomManager(BnrProtocolApi.ZoneApi, ProductInfo, ProductType, DratedexActiveSourceHandler, _resolver, NotifyClient, MessengerHub, TimerFactory, _commandManager);
        /// <summary>
        /// Built only from the injected product manager and play queue manipulator, without
        /// touching BnrProtocolApi.
        /// </summary>
        private IProductPlayQueueManager CreateProductQueueManager() => new DratedexPlayQueueManager(ProductManager, PlayQueueManipulator);
        private IProductAlarmManager CreateProductAlarmManager() => new DratedexAlarmManager(BnrProtocolApi.HomeApi, ProductManager);
        /// <summary>
        /// Resolves the command manager, so this manager uses the cached instance.
        /// </summary>
        private IProductAppRemoteControlManager CreateProductAppRemoteControlManager() => new DratedexAppRemoteControlManager(Resolve<CommandManager>()); 
        private IProductRegionalSettingManager CreateRegionManager() => new DratedexRegionalSettingsManager(BnrProtocolApi.DeviceApi);

        /// <summary>
        /// Explicit interface members forward to the base locator, so callers holding
        /// IDratedexProductServiceLocator can register and resolve.
        /// </summary>
        T IDratedexProductServiceLocator.Register<T>(T instance) => Register(instance);
        T IDratedexProductServiceLocator.Resolve<T>() => Resolve<T>();
        /// <summary>
        /// Disposal is left entirely to the base locator.
        /// </summary>
        void IDisposable.Dispose() => base.Dispose();
    }
}
