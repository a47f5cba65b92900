/*
 * Represents one Zenith device in the app's product model. The constructor builds a ZenithApi over
 * a new HttpClient and registers it in the service locator. Connection, device info, power,
 * battery, network, media, update and troubleshooting managers are resolved from that locator on
 * each access, and most other features are answered by Unavailable managers. When a ProductType is
 * given, the product also subscribes to connection changes, which re-raise IsReachableChanged, and
 * to API timeouts, which restart the connection. Dispose releases the locator and both
 * subscriptions.
 */
using System;
using System.Reactive.Disposables;
using System.Threading;
using OneApp.Core.Events;
using OneApp.Core.Interfaces;
using OneApp.Core.Interfaces.Networking.Bonjour;
using OneApp.Core.Interfaces.Product;
using OneApp.Core.Interfaces.Services;
using OneApp.Core.Models.Product;
using OneApp.Core.Models.Product.Capability;
using OneApp.Core.Models.ProductControl.Configuration;
using OneApp.Logging;
using OneApp.SharedPlatforms.Interfaces.Managers;
using OneApp.SharedPlatforms.Managers.Unavailable;
using OneApp.Utilities.Extensions;
using OneApp.Zenith.Api;
using OneApp.Zenith.Providers;
using OneApp.Zenith.Providers.ProductControl;
using ILogger = OneApp.Logging.ILogger;

namespace OneApp.Zenith;

public class ZenithProduct : IProduct, IEquatable<ZenithProduct>
{
    private readonly ILogger _logger;
    private readonly IZenithProductServiceLocator _serviceLocator;
    private IDisposable _connectionSubscription;
    private IDisposable _timeoutSubscription;

    /// <summary>
    /// These initialized properties each hold one Unavailable instance for the product's lifetime,
    /// unlike the expression-bodied ones further down, which build a new instance on every read.
    /// </summary>
    public IProductListeningModeManager ListeningMode { get; } = new UnavailableListeningModeManager();
    public IProductGestureConfigManager GestureConfig { get; } = new UnavailableButtonConfigManager();
    public IProductPUCManager PUC { get; } = new UnavailablePUCManager();
    public IProductPresetManager PresetManager { get; } = new UnavailablePresetManager();
    public IProductWearDetectionManager WearDetection { get; } = new UnavailableWearDetectionManager();
    public IProductOutputManager Output { get; } = new UnavailableOutputManager();
    public IProductTvStandManager TvStand { get; } = new UnavailableTvStandManager();
    public IProductTvIntegrationManager TvIntegration { get; } = new UnavailableTvIntegrationManager();
    public IProductContentTriggerManager ContentTrigger { get; } = new UnavailableContentTriggerManager();
    public IProductListeningPositionManager ListeningPosition { get; } = new UnavailableListeningPositionManager();
    public IProductAppRemoteControlManager AppRemoteControl { get; } = new UnavailableAppRemoteControlManager();
    public IProductUwbManager Uwb { get; } = new UnavailableUwbManager();
    public IProductRegionalSettingManager RegionManager { get; } = new UnavailableRegionalSettingsManager();
    public IProductAmbientMusicManager AmbientMusic { get; } = new UnavailableAmbiantMusicManager();
    public IProductLightManager LightManager { get; } = new UnavailableLightManager();

    public ZenithProduct(
        ProductInfo productInfo,
        IZenithProductServiceLocator serviceLocator,
        ProductType productType)
    {
        ProductInfo = productInfo;
        // Each product gets its own ZenithApi over a fresh HttpClient, and that ZenithApi is
        // registered in the service locator a few lines below.
        ZenithApi zenithApi = new(productInfo, new System.Net.Http.HttpClient());
        _serviceLocator = serviceLocator;
        // LogName is read through ProductInfo, which is assigned just above; if ProductInfo is
        // null, the logger is named only "Product-".
        _logger = LoggerFactory.CreateLogger("Product-" + ProductInfo?.LogName);
        serviceLocator.Register(zenithApi);
        ProductType = productType;
        // Without a ProductType nothing is wired. FeatureCapabilities and
        // ProductControlConfigurations stay null, and both subscription fields stay null, so
        // Dispose skips them.
        if (ProductType != null)
        {
            FeatureCapabilities = new ProductFeatureCapabilities(ProductType.Capabilities);
            // Attaching handlers resolves ConnectionManager from the locator, so an
            // IProductConnectionManager must already be resolvable at construction time.
            AttachEventHandlers();
            zenithApi.TimeoutDetector.TimeoutHappened += OnTimeoutHappened;
            // Wrapping the unsubscribe in a disposable lets Dispose remove OnTimeoutHappened from
            // the detector captured here, so the detector no longer holds a reference to this
            // product.
            _timeoutSubscription = Disposable.Create(() =>
            {
                IHaveTimeoutHappened timeoutDetector = zenithApi?.TimeoutDetector;
                if (timeoutDetector != null)
                {
                    timeoutDetector.TimeoutHappened -= OnTimeoutHappened;
                }
            });

            ProductControlConfigurations = ZenithProductControlConfigurations.GetFromProductType(ProductType);
        }
    }

    /// <summary>
    /// Delegates to ProductInfo, so it throws NullReferenceException if the product was built with
    /// a null ProductInfo.
    /// </summary>
    public void UpdateProductData(IDiscoveredProduct discoveredProduct)
    {
        ProductInfo.UpdateFromDiscoveredProduct(discoveredProduct, false);
    }

    private void AttachEventHandlers()
    {
        // Throws InvalidOperationException when the connection manager returns no change stream. A
        // product with a ProductType therefore cannot be built without one.
        _connectionSubscription =
            (ConnectionManager.ListenForConnectionChanges() ?? throw new InvalidOperationException()).GuardedSubscribe(
                OnConnectionChanged);
    }

    /// <summary>
    /// The connected flag is ignored; listeners are only told that reachability may have changed
    /// and must read IsReachable for the new state.
    /// </summary>
    private void OnConnectionChanged(bool isConnected)
    {
        IsReachableChanged?.Invoke(this, new ProductEventArgs(this));
    }

    /// <summary>
    /// Handles a timeout reported by the API's detector by disconnecting before connecting again,
    /// so the existing connection is dropped rather than reused.
    /// </summary>
    private void OnTimeoutHappened(object sender, EventArgs e)
    {
        _logger.Info("Zenith Timeout occurred after 5 seconds. Restarting connection.");
        ConnectionManager.Disconnect();
        ConnectionManager.Connect();
    }

    /// <summary>
    /// Expression-bodied Unavailable managers are new objects on every read, so neither reference
    /// identity nor per-instance state carries over between reads. Locator-backed properties return
    /// whatever the locator resolves at that moment.
    /// </summary>
    public IProductWifiManager Wifi => new UnavailableWifiManager();
    public IProductConnectionManager ConnectionManager => _serviceLocator.Resolve<IProductConnectionManager>();
    public IProductDeviceInfoManager DeviceInfo => _serviceLocator.Resolve<IProductDeviceInfoManager>();
    public IProductVolumeManager Volume => new UnavailableVolumeManager();
    public IProductPlaybackManager Playback => new UnavailablePlaybackManager();
    public INewProductPlaybackManager NewPlayback => new UnavailableNewProductPlaybackManager();
    public IProductSourceManager Sources => new UnavailableSourceManager(ProductInfo);
    public IProductSoundManager Sound => new UnavailableSoundManager();
    public IProductSoftwareUpdateManager SoftwareUpdate => _serviceLocator.Resolve<IProductSoftwareUpdateManager>();
    public IProductSoundFilterManager SoundFilter => new UnavailableSoundFilterManager();
    public IProductToneTouchManager ToneTouch => new UnavailableToneTouchManager();
    public IProductLoggingManager Logging => new UnavailableLoggingManager();
    public IProductPowerManager Power => _serviceLocator.Resolve<IProductPowerManager>();
    public IProductBatteryManager BatteryManager => _serviceLocator.Resolve<IProductBatteryManager>();
    public IProductDirectivityManager Directivity => new UnavailableDirectivityManager();
    public IProductProximitySensorManager Proximity => new UnavailableProximitySensorManager();
    public IProductRoomCompensationManager RoomCompensation => new UnavailableRoomCompensationManager();
    public IProductTroubleShootingManager TroubleShooting => _serviceLocator.Resolve<IProductTroubleShootingManager>();
    public IProductBluetoothPairingManager BluetoothPairing => new UnavailableBluetoothPairingManager();
    public IProductTermsManager Terms => new UnavailableTermsManager();
    public IProductNetworkManager Network => _serviceLocator.Resolve<IProductNetworkManager>();
    public IDeviceMediaManager DeviceMediaManager => _serviceLocator.Resolve<IDeviceMediaManager>();
    public IProductRemoteControlManager RemoteSetup => new UnavailableRemoteControlManager();
    public IProductSpeakerLink SpeakerLink => new UnavailableSpeakerLinkManager();
    public IProductWisaManager Wisa => new UnavailableWisaManager();
    public IProductPowerlinkManager Powerlink => new UnavailablePowerlinkManager();
    public IProductAncTransparencyManager AncTransparency => new UnavailableAncTransparencyManager();
    public IProductAncPresetManager AncPresets => new UnavailableAncPresetManager();
    public IProductAnalyticsManager Analytics => new UnavailableAnalyticsManager();
    public IProductCurtainControlManager CurtainControl => new UnavailableCurtainControlManager();
    public IProductEqualizerManager Equalizer => new UnavailableEqualizerManager();
    public IProductMultiroomManager Multiroom => new UnavailableMultiroomManager();
    public IProductPlayQueueManager PlayQueue => new UnavailablePlayQueueManager();
    public IProductSpeakerGroupManager SpeakerGroup => new UnavailableSpeakerGroupManager();
    public IProductAlarmManager Alarm => new UnavailableAlarmManager();
    public IProductDualModeManager DualMode => new UnavailableDualModeManager();
    public IProductProjectorManager Projector => new UnavailableProjectorManager();

    public ProductInfo ProductInfo { get; }
    public string FriendlyName => ProductInfo?.FriendlyName;
    public bool IsPortableProduct => false;
    /// <summary>
    /// IsReachable and IsConnected both read the connection manager's current state, so they always
    /// report the same value.
    /// </summary>
    public bool IsReachable => ConnectionManager.IsConnected;
    public bool IsConnected => ConnectionManager.IsConnected;

    /// <summary>
    /// These flags are fixed constants and do not reflect device state.
    /// </summary>
    public bool IsPlaying => false;
    public bool CanBeSelected => false;
    public bool CanBeShownOnHomePage => true;

    public ProductType ProductType { get; }
    public ProductFeatureCapabilities FeatureCapabilities { get; }

    public string ServiceName => ProductInfo?.ServiceName;
    public string PhysicalAddress => ProductInfo?.PhysicalAddress;
    public string IpAddress => ProductInfo?.IpAddress;
    public string LogName => ProductInfo?.LogName;

    public ISceneManager SceneManager => throw new NotImplementedException();

    public event EventHandler<ProductEventArgs> IsReachableChanged;

    /// <summary>
    /// Any IProduct that is not a ZenithProduct becomes null through the cast and is then compared
    /// as if its serial were null.
    /// </summary>
    public bool Equals(IProduct other)
    {
        return Equals(other as ZenithProduct);
    }

    /// <summary>
    /// Identity is the serial number alone, so two instances with the same serial are equal even if
    /// their IP address or name differ.
    /// </summary>
    public bool Equals(ZenithProduct other)
    {
        return ProductInfo?.Serial == other?.ProductInfo?.Serial;
    }

    public ProductControlConfiguration ProductControlConfigurations { get; }

    public IProductIntegratedSetupManager IntegratedSetup => new UnavailableProductIntegratedSetupManager();

    public IProductSnapshotManager ProductSnapshotManager => new UnavailableSnapshotManager();
    public IProductInputSignalManager InputSignal => new UnavailableProductInputSignalManager();

    /// <summary>
    /// Disposes the service locator first, then the connection and timeout subscriptions, then the
    /// device info manager. Every call is null-conditional, so fields left unset when there is no
    /// ProductType are skipped.
    /// </summary>
    public void Dispose()
    {
        _serviceLocator?.Dispose();
        _connectionSubscription?.Dispose();
        _timeoutSubscription?.Dispose();
        DeviceInfo?.Dispose();
    }
}
