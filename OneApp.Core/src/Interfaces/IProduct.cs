/*
 * Describes a product as one object that groups its feature areas behind separate manager
 * properties, along with identity, status flags and configuration data. Callers reach a feature
 * through the matching manager property rather than through methods on the product itself. The
 * product's data is refreshed through UpdateProductData with a discovered product, and
 * reachability changes are raised through the IsReachableChanged event with ProductEventArgs.
 */
using OneApp.Core.Events;
using OneApp.Core.Interfaces.Product;
using OneApp.Core.Models.Product;
using OneApp.Core.Models.Product.Capability;
using OneApp.Core.Models.ProductControl.Configuration;
using System;

namespace OneApp.Core.Interfaces;

/// <summary>
/// Combines identity, disposal and equality, so products can be compared directly and must be
/// disposed by their owner.
/// </summary>
public interface IProduct : IProductIdentity, IDisposable, IEquatable<IProduct>
{
    /// <summary>
    /// Pairs with IsReachable, which is a separate flag from IsConnected.
    /// </summary>
    event EventHandler<ProductEventArgs> IsReachableChanged;
    /// <summary>
    /// Every member from here on is get-only, so the interface gives callers no way to replace a
    /// manager or set a status flag.
    /// </summary>
    IProductConnectionManager ConnectionManager { get; }
    IProductDeviceInfoManager DeviceInfo { get; }
    IProductVolumeManager Volume { get; }
    IProductPlaybackManager Playback { get; }
    /// <summary>
    /// Playback and NewPlayback are both exposed; callers choose which manager to use.
    /// </summary>
    INewProductPlaybackManager NewPlayback { get; }
    IProductPlayQueueManager PlayQueue { get; }
    IProductSourceManager Sources { get; }
    IProductContentTriggerManager ContentTrigger { get; }
    IProductSoundManager Sound { get; }
    IProductSoftwareUpdateManager SoftwareUpdate { get; }
    IProductSoundFilterManager SoundFilter { get; }
    IProductToneTouchManager ToneTouch { get; }
    IProductEqualizerManager Equalizer { get; }
    IProductLoggingManager Logging { get; }
    IProductPowerManager Power { get; }
    IProductDirectivityManager Directivity { get; }
    IProductListeningModeManager ListeningMode { get; }
    IProductProximitySensorManager Proximity { get; }
    IProductRoomCompensationManager RoomCompensation { get; }
    IProductTroubleShootingManager TroubleShooting { get; }
    IProductBluetoothPairingManager BluetoothPairing { get; }
    /// <summary>
    /// A few manager properties keep the word Manager in their names, such as PresetManager,
    /// ProductSnapshotManager, LightManager and BatteryManager, while most drop it, so look them up
    /// by the name as it stands.
    /// </summary>
    IProductPresetManager PresetManager { get; }
    IProductGestureConfigManager GestureConfig { get; }
    IProductTermsManager Terms { get; }
    IProductSpeakerGroupManager SpeakerGroup { get; }
    IProductNetworkManager Network { get; }
    IProductWearDetectionManager WearDetection { get; }
    IProductAncTransparencyManager AncTransparency { get; }
    IProductAncPresetManager AncPresets { get; }
    IProductDualModeManager DualMode { get; }
    IProductTvStandManager TvStand { get; }
    IProductTvIntegrationManager TvIntegration { get; }
    IProductListeningPositionManager ListeningPosition { get; }
    IProductIntegratedSetupManager IntegratedSetup { get; }
    IProductSnapshotManager ProductSnapshotManager { get; }
    IProductLightManager LightManager { get; }
    /// <summary>
    /// ProductInfo, FriendlyName and the flags that follow are plain values rather than managers.
    /// </summary>
    ProductInfo ProductInfo { get; }
    string FriendlyName { get; }
    bool IsPortableProduct { get; }
    /// <summary>
    /// IsReachable, IsConnected and IsPlaying are declared as independent flags, and the interface
    /// states no link between them, so one cannot be inferred from another.
    /// </summary>
    bool IsReachable { get; }
    bool IsConnected { get; }
    bool IsPlaying { get; }
    /// <summary>
    /// CanBeSelected and CanBeShownOnHomePage are separate flags, so a product may have one set
    /// without the other.
    /// </summary>
    bool CanBeSelected { get; }
    bool CanBeShownOnHomePage { get; }
    ProductType ProductType { get; }
    ProductFeatureCapabilities FeatureCapabilities { get; }
    /// <summary>
    /// The property name RemoteSetup differs from its type IProductRemoteControlManager, and
    /// AppRemoteControl is a separate manager type.
    /// </summary>
    IProductRemoteControlManager RemoteSetup { get; }
    IProductAppRemoteControlManager AppRemoteControl { get; }
    IProductPUCManager PUC { get; }
    IProductProjectorManager Projector { get; }
    IProductSpeakerLink SpeakerLink { get; }
    IProductWisaManager Wisa { get; }
    IProductPowerlinkManager Powerlink { get; }
    IProductCurtainControlManager CurtainControl { get; }
    IProductAnalyticsManager Analytics { get; }
    IProductMultiroomManager Multiroom { get; }
    IProductAlarmManager Alarm { get; }
    IProductOutputManager Output { get; }
    IProductUwbManager Uwb { get; }
    /// <summary>
    /// SceneManager is typed ISceneManager, without the Product prefix that the other manager types
    /// carry.
    /// </summary>
    ISceneManager SceneManager { get; }
    IProductInputSignalManager InputSignal { get; }
    IProductBatteryManager BatteryManager { get; }
    IProductRegionalSettingManager RegionManager { get; }
    IProductAmbientMusicManager AmbientMusic { get; }
    /// <summary>
    /// ProductControlConfigurations has a plural name but holds a single
    /// ProductControlConfiguration value.
    /// </summary>
    ProductControlConfiguration ProductControlConfigurations { get; }
    /// <summary>
    /// Apart from Dispose, the only method; it refreshes the product from newly discovered data.
    /// </summary>
    void UpdateProductData(Interfaces.Networking.Bonjour.IDiscoveredProduct discoveredProduct);
}
