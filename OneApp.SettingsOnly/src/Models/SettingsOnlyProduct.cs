/*
 * Models a product that exposes only settings, in the shape of the general product interface. Most
 * feature managers are placeholder "Unavailable" instances, while device info and software update
 * are built on the settings-only API passed to the constructor. The constructor resolves the
 * product type from the product info, derives the feature capabilities from it, creates a logger
 * and subscribes to connection changes. Each connection change raises IsReachableChanged, and both
 * reachability flags read the connection manager directly. UpdateProductData merges discovery
 * results into the shared ProductInfo and requests synchronization only when a field actually
 * changed. Dispose releases the connection subscription.
 */
using System;
using OneApp.Dratedex.Factories;
using OneApp.Core.Events;
using OneApp.Core.Interfaces;
using OneApp.Core.Interfaces.Networking.Bonjour;
using OneApp.Core.Interfaces.Product;
using OneApp.Core.Models.Networking;
using OneApp.Core.Models.Product;
using OneApp.Core.Models.Product.Capability;
using OneApp.Core.Models.ProductControl.Configuration;
using OneApp.Logging;
using OneApp.SettingsOnly.DeviceInfo;
using OneApp.SettingsOnly.Interfaces;
using OneApp.SettingsOnly.Managers;
using OneApp.SharedPlatforms.Managers.Unavailable;
using OneApp.Utilities.Extensions;

namespace OneApp.SettingsOnly.Models;

public class SettingsOnlyProduct : IProduct,  ISettingsOnlyCapableProduct
{
    private readonly ILogger _logger;
    /// <summary>
    /// Set by AttachEventHandlers and stays null if the connection manager returns no change
    /// stream; it is released in Dispose.
    /// </summary>
    private IDisposable? _connectionSubscription;
    
    #region Unsupported Features

    /// <summary>
    /// These placeholders are created once per instance by initializers, so every read returns the
    /// same object, unlike the expression-bodied managers further down.
    /// </summary>
    public IProductVolumeManager Volume { get; } = new UnavailableVolumeManager();
    public IProductPlaybackManager Playback { get; } = new UnavailablePlaybackManager();
    public INewProductPlaybackManager NewPlayback { get; } = new UnavailableNewProductPlaybackManager();
    public IProductSoundManager Sound { get; } = new UnavailableSoundManager();
    public IProductSoundFilterManager SoundFilter { get; } = new UnavailableSoundFilterManager();
    public IProductToneTouchManager ToneTouch { get; } = new UnavailableToneTouchManager();
    public IProductLoggingManager Logging { get; } = new UnavailableLoggingManager();
    public IProductPowerManager Power { get; } = new UnavailablePowerManager();
    public IProductBatteryManager BatteryManager { get; } = new UnavailableBatteryManager();
    public IProductDirectivityManager Directivity { get; } = new UnavailableDirectivityManager();
    public IProductListeningModeManager ListeningMode { get; } = new UnavailableListeningModeManager();
    public IProductProximitySensorManager Proximity { get; } = new UnavailableProximitySensorManager();
    public IProductRoomCompensationManager RoomCompensation { get; } = new UnavailableRoomCompensationManager();
    public IProductTroubleShootingManager TroubleShooting { get; } = new UnavailableTroubleShootingManager();
    public IProductBluetoothPairingManager BluetoothPairing { get; } = new UnavailableBluetoothPairingManager();
    public IProductTermsManager Terms { get; } = new UnavailableTermsManager();
    public IProductNetworkManager Network { get; } = new UnavailableNetworkManager();
    public IProductPresetManager PresetManager { get; } = new UnavailablePresetManager();
    public IProductGestureConfigManager GestureConfig { get; } = new UnavailableButtonConfigManager();
    public IProductPUCManager PUC { get; } = new UnavailablePUCManager();
    public IProductWearDetectionManager WearDetection { get; } = new UnavailableWearDetectionManager();
    public IProductListeningPositionManager ListeningPosition { get; } = new UnavailableListeningPositionManager();
    public IProductOutputManager Output { get; } = new UnavailableOutputManager();
    public IProductTvStandManager TvStand { get; } = new UnavailableTvStandManager();
    public IProductTvIntegrationManager TvIntegration { get; } = new UnavailableTvIntegrationManager();
    public IProductContentTriggerManager ContentTrigger { get; } = new UnavailableContentTriggerManager();
    public IProductUwbManager Uwb { get; } = new UnavailableUwbManager();
    public IProductAppRemoteControlManager AppRemoteControl { get; } = new UnavailableAppRemoteControlManager();
    public IProductRegionalSettingManager RegionManager { get; } = new UnavailableRegionalSettingsManager();
    public IProductAmbientMusicManager AmbientMusic { get; } = new UnavailableAmbiantMusicManager();
    public IProductLightManager LightManager { get; } = new UnavailableLightManager();
    

    #endregion

    
    /// <summary>
    /// Raised for every connection change notification; the arguments carry only this product, so
    /// handlers read IsReachable to learn the new state.
    /// </summary>
    public event EventHandler<ProductEventArgs>? IsReachableChanged;

    public SettingsOnlyProduct(
        ProductInfo productInfo, IProductConnectionManager connectionManager, ISettingsOnlyProductApi settingsOnlyProductApi)
    {
        ProductInfo = productInfo;
        ConnectionManager = connectionManager;
        DeviceInfo = new SettingsOnlyDeviceInfoManager(settingsOnlyProductApi, productInfo);
        
        SettingsOnlyProductApi = settingsOnlyProductApi;
        // The product type may be null, and in that case the capabilities are built from a null
        // capability set through the null-conditional access.
        ProductType = DratedexProductTypeFactory.GetByProductInfo(ProductInfo);
        FeatureCapabilities = new ProductFeatureCapabilities(ProductType?.Capabilities);


        Sources = new UnavailableSourceManager(productInfo);
        SoftwareUpdate = new SettingsOnlySoftwareUpdateManager(settingsOnlyProductApi);

        
        // The logger name embeds the product's log name, for example
        // "SettingsOnlyProduct_(Kitchen)", so log lines from several products can be told apart.
        _logger = LoggerFactory.CreateLogger($"{nameof(SettingsOnlyProduct)}_({productInfo?.LogName})");

        // This runs after ConnectionManager and _logger are assigned, because the subscription
        // needs the connection manager and a change may arrive at once.
        AttachEventHandlers();

        ProductControlConfigurations = ProductControlConfiguration.Empty;
    }

    #region Properties

    public ProductInfo? ProductInfo { get; }

    public string ServiceName => ProductInfo?.ServiceName ?? string.Empty;

    public string? FriendlyName => ProductInfo?.FriendlyName;

    public string? PhysicalAddress => ProductInfo?.PhysicalAddress;

    public string IpAddress => ProductInfo?.IpAddress ?? string.Empty;

    /// <summary>
    /// Falls back from the friendly name to the serial and then to ServiceName, which is an empty
    /// string when ProductInfo is null, so the result is null only when FriendlyName and Serial are
    /// both null and ProductInfo exists with a null service name.
    /// </summary>
    public string? LogName => ProductInfo?.FriendlyName ?? ProductInfo?.Serial ?? ServiceName;

    public ProductType? ProductType { get; }

    public ProductFeatureCapabilities FeatureCapabilities { get; }

    /// <summary>
    /// Reachability and connection both read the same connection manager flag, so these two
    /// properties always agree.
    /// </summary>
    public bool IsReachable => ConnectionManager.IsConnected;

    public bool IsConnected => ConnectionManager.IsConnected;

    /// <summary>
    /// This property is never assigned, so it always reads false.
    /// </summary>
    public bool IsPlaying { get; }

    public bool CanBeSelected => false;

    public bool CanBeShownOnHomePage => true;

    public ISettingsOnlyProductApi SettingsOnlyProductApi { get; }

    public IProductDeviceInfoManager DeviceInfo { get; }

    public IProductSourceManager Sources { get; }

    #endregion

    public IProductSoftwareUpdateManager SoftwareUpdate { get; }

    public IProductConnectionManager ConnectionManager { get; }

    public bool IsPortableProduct => false;

    /// <summary>
    /// Each read builds a new placeholder instance, so two reads never return the same object.
    /// </summary>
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
    
    public ISceneManager SceneManager => throw new NotImplementedException();
    
    public IProductProjectorManager Projector => new UnavailableProjectorManager();

    public ProductControlConfiguration ProductControlConfigurations { get; }

    public IProductIntegratedSetupManager IntegratedSetup => new UnavailableProductIntegratedSetupManager();
    
    public IProductSnapshotManager ProductSnapshotManager => new UnavailableSnapshotManager();
    
    public IProductInputSignalManager InputSignal => new UnavailableProductInputSignalManager();

    public void Dispose()
    {
        _connectionSubscription?.Dispose();
    }

    public bool Equals(IProduct? other)
    {
        // Equality is decided by ProductInfo alone, and a product without ProductInfo is never
        // equal to anything, not even to another product without one.
        return ProductInfo?.Equals(other?.ProductInfo) ?? false;
    }


    public void UpdateProductData(IDiscoveredProduct discoveredProduct)
    {
        // Without ProductInfo there is nothing to update, so discovery data is ignored.
        if (ProductInfo == null) return;
        
        // Only nonblank discovered values replace a stored one, so a blank IP from discovery never
        // erases a known address.
        var ipChanged =
            UpdateIfChanged(nameof(ProductInfo.IpAddress),
                ProductInfo.IpAddress, discoveredProduct.IpAddress, value => ProductInfo.IpAddress = value,
                newValue => !string.IsNullOrWhiteSpace(newValue));
        // A missing discovered type string becomes empty, which then fails the nonblank check and
        // leaves the stored type unchanged.
        var typeChanged =
            UpdateIfChanged(nameof(ProductInfo.ProductType),
                ProductInfo.ProductType, discoveredProduct.ProductTypeString ?? string.Empty,
                value => ProductInfo.ProductType = value,
                newValue => !string.IsNullOrWhiteSpace(newValue));
        var nameChanged =
            UpdateIfChanged(nameof(ProductInfo.FriendlyName),
                ProductInfo.FriendlyName, discoveredProduct.FriendlyName,
                value => ProductInfo.FriendlyName = value, newValue => !string.IsNullOrWhiteSpace(newValue));

        // All three updates have already been applied before this point, and the flags are only
        // combined here.
        var didChange = ipChanged | typeChanged | nameChanged;

        if (!didChange) return;

        // The message names only the IP and the name, so a change to the type alone logs with both
        // parts empty.
        _logger.Info($"Product details changed: " +
                     $"{(ipChanged ? $"IP={ProductInfo.IpAddress}" : string.Empty)} " +
                     $"{(nameChanged ? $"Name={ProductInfo.FriendlyName}" : string.Empty)}");

        // Synchronization is requested only when at least one of the three fields changed.
        ProductInfo.RegisterForSynchronization();
    }
    
    public override string? ToString()
    {
        return ProductInfo?.FriendlyName;
    }

    public override bool Equals(object? obj)
    {
        return Equals(obj as IProduct);
    }

    public override int GetHashCode()
    {
        // Returns 0 when either ProductInfo or its Id is null.
        return ProductInfo?.Id?.GetHashCode() ?? 0;
    }
    
    /// <summary>
    /// The compiler fills in the calling member's name, so a call from a method named Foo logs
    /// "Called Foo".
    /// </summary>
    internal void LogAndWarn([System.Runtime.CompilerServices.CallerMemberName] string? caller = "")
    {
        _logger.Warn($"Called {caller}");
    }
    
    private void AttachEventHandlers()
    {
        // The null-conditional call means no subscription is made when the connection manager
        // returns no stream, and _connectionSubscription stays null.
        _connectionSubscription = ConnectionManager
            .ListenForConnectionChanges()?
            .GuardedSubscribe(OnConnectionChanged);
    }

    private void OnConnectionChanged(bool isConnected)
    {
        IsReachableChanged?.Invoke(this, new ProductEventArgs(this));
    }

    /// <summary>
    /// This is to update changes from mDNS.
    /// </summary>
    /// <param name="propertyName">Name of the property that is changing.</param>
    /// <param name="currentValue">The current value of the property.</param>
    /// <param name="newValue">The new value to be set.</param>
    /// <param name="updateAction">The action to update the value.</param>
    /// <param name="conditionOnNewValue">Condition for this value to be updated.</param>
    /// <typeparam name="TValue">Value type</typeparam>
    /// <returns>Returns true if value is updated.</returns>
    private bool UpdateIfChanged<TValue>(
        string propertyName,
        TValue currentValue,
        TValue newValue,
        Action<TValue> updateAction, Func<TValue, bool> conditionOnNewValue)
    {
        // The new value must pass the caller's condition and also differ from the current one,
        // compared with the static object.Equals, which handles nulls. For example, a current name
        // "Kitchen" and a discovered "Kitchen" write nothing and return false, while a discovered
        // blank name fails the condition first.
        if (conditionOnNewValue(newValue) && !Equals(currentValue, newValue))
        {
            updateAction(newValue);
            // currentValue was captured before updateAction ran, so the message shows the old
            // value and then the new one.
            _logger.Debug(() => $"Changed {propertyName} from {currentValue} to {newValue}");
            return true;
        }

        return false;
    }
}
