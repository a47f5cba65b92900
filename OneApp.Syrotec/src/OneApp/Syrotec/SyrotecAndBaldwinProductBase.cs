/*
 * Base class for portable audio products. The constructor keeps the product info and type, derives
 * feature capabilities and control configurations from the type, and builds one
 * SyrotecProductManagers object. Most manager properties simply forward to that object.
 * Reachability and connection state both come from ConnectionManager, which a derived class must
 * assign. Playback state is read through GetPortableProduct, and equality and hashing are based on
 * ProductInfo.
 */
using System.Diagnostics.CodeAnalysis;
using OneApp.Syrotec.Managers.Diagnostics;
using OneApp.Syrotec.Managers.ML;
using OneApp.Syrotec.Providers.ProductControl;
using OneApp.Syrotec.Providers.ProductControl.Capability;
using OneApp.Core.Events;
using OneApp.Core.Interfaces;
using OneApp.Core.Interfaces.Managers;
using OneApp.Core.Interfaces.Product;
using OneApp.Core.Interfaces.Services;
using OneApp.Core.Models.Audio;
using OneApp.Core.Models.DeviceInfo;
using OneApp.Core.Models.Product;
using OneApp.Core.Models.Product.Capability;
using OneApp.Core.Models.ProductControl.Configuration;
using OneApp.Core.Models.VoiceAssistant;
using OneApp.Cloud;
using OneApp.SharedPlatforms.Interfaces.Discovery;
using OneApp.SharedPortableAudio.Interfaces;
using OneApp.SharedPortableAudio.Interfaces.Connection;
using OneApp.SharedPortableAudio.Interfaces.DFU;
using OneApp.SharedPortableAudio.Interfaces.Managers;
using OneApp.Sources.Radio.Clients;
using OneApp.Sources.Radio.Interfaces;

namespace OneApp.Syrotec;

public abstract class SyrotecAndBaldwinProductBase : OnTheGoProductBase, IPortableProduct
{
    protected SyrotecAndBaldwinProductBase(
        IAppManagers appManagers,
        ITinyMessengerHub tinyMessengerHub,
        Lazy<IRadioService> radioService,
        IInfoCenterService infoCenterService,
        INetRadioClient netRadioClient,
        CoreDeviceInformation deviceInformation,
        ProductInfo productInfo,
        ProductType productType,
        IFirmwareUpdateFactory firmwareFactory,
        IBleDiscoveryManager bleDiscoveryManager,
        Lazy<IRepository> repository) : base(productInfo) {
        ProductInfo = productInfo;
        ProductType = productType;
        BleDiscoveryManager = bleDiscoveryManager;
        DeviceInformation = deviceInformation;
        // A null productType is tolerated here through the null-conditional, but the next line
        // still passes productType itself to the configuration lookup, including when it is null.
        FeatureCapabilities = new(productType?.Capabilities);
        ProductControlConfigurations = SyrotecProductControlConfigurations.GetFromProductType(productType!);
        // The managers receive this instance before the constructor finishes. ConnectionManager
        // has not been assigned yet at this point, so it would read as null during their
        // construction.
        Managers = new(
            this, tinyMessengerHub, firmwareFactory, radioService, infoCenterService, netRadioClient, repository,
            appManagers, productInfo, productType);
    }

    protected IBleDiscoveryManager BleDiscoveryManager { get; }
    protected CoreDeviceInformation DeviceInformation { get; }

    /// <summary>
    /// Falls back from ServiceName to FriendlyName, then to an empty string. For example, a null
    /// ServiceName with a FriendlyName of "Speaker" yields "Speaker", and both null yields "".
    /// </summary>
    public string ServiceName => ProductInfo?.ServiceName ?? ProductInfo?.FriendlyName ?? string.Empty;

    public string? PhysicalAddress => ProductInfo?.PhysicalAddress;

    public string LogName => ProductInfo?.LogName ?? string.Empty;

    public string? FriendlyName => ProductInfo?.FriendlyName;

    /// <summary>
    /// IsReachable and IsConnected give the same value. Both dereference ConnectionManager, so
    /// reading either before a derived class assigns it throws a NullReferenceException.
    /// </summary>
    public bool IsReachable => ConnectionManager.IsConnected;

    public bool IsConnected => ConnectionManager.IsConnected;

    public ProductInfo? ProductInfo { get; }

    public ProductType? ProductType { get; }

    /// <summary>
    /// Returns false when there is no portable product, or when AudioControl, Result or Value is
    /// null, because the null-propagated status then compares unequal to Playing. It is true only
    /// for PlaybackStatus.Playing.
    /// </summary>
    public bool IsPlaying {
        get {
            IBlePortableAudioProduct? portableProduct = GetPortableProduct();

            if (portableProduct == null) {
                return false;
            }

            PlaybackStatus? status = portableProduct.AudioControl?.Result?.Value?.PlaybackStatus;
            return status == PlaybackStatus.Playing;
        }
    }

    public bool IsPortableProduct => true;

    public ProductFeatureCapabilities FeatureCapabilities { get; }

    public ProductControlConfiguration ProductControlConfigurations { get; }

    internal SyrotecProductManagers Managers { get; }

    /// <summary>
    /// default! only silences the nullable warning. The property stays null until a derived class
    /// sets it through the protected setter.
    /// </summary>
    public IProductConnectionManager ConnectionManager { get; protected set; } = default!;

    /// <summary>
    /// Read by GetPortableProduct only when ConnectionManager is not an
    /// INewPortableProductConnector. It is also disposed in Dispose.
    /// </summary>
    protected SyrotecPortableAudioProduct? SyrotecPortableProduct { get; set; }

    public IProductDeviceInfoManager DeviceInfo => Managers.DeviceInfo;

    public IPeripheralDeviceManager Peripherals => Managers.Peripherals;

    public IProductGestureManager GesturesLock => Managers.GestureConfigManager;

    public IProductVolumeManager Volume => Managers.Volume;

    public IProductPlaybackManager Playback => Managers.Playback;

    public INewProductPlaybackManager NewPlayback => Managers.NewPlayback;

    public IProductToneTouchManager ToneTouch => Managers.ToneTouch;

    public IProductSoftwareUpdateManager SoftwareUpdate => Managers.SoftwareUpdate;

    public IPortableStereoPairingManager StereoPairing => Managers.StereoPairing;

    public IPortableOneTouchManager OneTouch => Managers.OneTouch;

    public IPortableAudioPowerManager PowerStandBy => Managers.PowerStandBy;

    public IPortableAudioVoiceAssistantManager VoiceAssistant => Managers.VoiceAssistant;

    public IProductBluetoothPairingManager BluetoothPairing => Managers.BluetoothPairing;

    public IProductPowerManager Power => Managers.Power;

    public IProductBatteryManager BatteryManager => Managers.BatteryManager;

    public IProductTroubleShootingManager TroubleShooting => Managers.TroubleShooting;

    public IProductGestureConfigManager GestureConfig => Managers.GestureConfig;

    public IProductWearDetectionManager WearDetection => Managers.WearDetection;

    public IProductEqualizerManager Equalizer => Managers.Equalizer;

    public IProductAncTransparencyManager AncTransparency => Managers.AncTransparency;

    public IProductAnalyticsManager Analytics => Managers.Analytics;

    public IProductXboxManager Xbox => Managers.Xbox;

    public IProductVoicePromptsManager VoicePrompt => Managers.VoicePrompt;

    public IBaldwinProductOwnershipManager Ownership => Managers.Ownership;

    public IMicrophoneManager Microphone => Managers.Microphone;

    public IProductPlayQueueManager PlayQueue => Managers.PlayQueue;

    public IProductDualModeManager DualMode => Managers.DualMode;

    public BaldwinMLPerformanceManager MLPerformanceMonitor => Managers.MachineLearningPerformanceMonitor;

    public SyrotecDiagnosticsManager Diagnostics => Managers.Diagnostics;

    public ISceneManager SceneManager => throw new NotImplementedException();

    public bool CanBeSelected => true;

    public bool CanBeShownOnHomePage => true;

    public event EventHandler<ProductEventArgs>? IsReachableChanged;

    public event EventHandler<VoiceAssistantData>? VaDataChanged;

    /// <summary>
    /// A new-style connector takes precedence. If its connected product is not an
    /// IBlePortableAudioProduct, this returns null and does not fall back to
    /// SyrotecPortableProduct.
    /// </summary>
    public IBlePortableAudioProduct? GetPortableProduct() {
        if (ConnectionManager is INewPortableProductConnector connector) {
            return connector.ConnectedBleProduct as IBlePortableAudioProduct;
        }

        return SyrotecPortableProduct;
    }

    protected void RaiseIsReachableChanged(IProduct? product) => IsReachableChanged?.Invoke(this, new ProductEventArgs(product));

    protected void RaiseVoiceAssistantChanged(VoiceAssistantData? voiceAssistantData) => VaDataChanged?.Invoke(this, voiceAssistantData!);

    /// <summary>
    /// Disposes only these six managers and the portable product, in this order. The other managers
    /// exposed by this class are not disposed here, so overrides that add cleanup should still call
    /// this method.
    /// </summary>
    public virtual void Dispose() {
        PowerStandBy.Dispose();
        VoiceAssistant.Dispose();
        DeviceInfo.Dispose();
        SyrotecPortableProduct?.Dispose();
        AncTransparency.Dispose();
        BluetoothPairing.Dispose();
    }

    #region equals

    // Equals and GetHashCode have to be consistent across all interfaces implementation

    public bool Equals(SyrotecAndBaldwinProductBase? other) {
        // Equality delegates entirely to ProductInfo.Equals. Since GetHashCode uses
        // ProductInfo.Id, two ProductInfo values that compare equal must share the same Id to keep
        // hashing consistent.
        return ProductInfo.Equals(other?.ProductInfo);
    }

    public bool Equals(IProduct? other) {
        return ProductInfo.Equals(other?.ProductInfo);
    }

    public override int GetHashCode() {
        // Hashes only the Id, so products with the same Id fall into the same hash bucket even
        // when other ProductInfo fields differ.
        return ProductInfo!.Id.GetHashCode();
    }

    public override bool Equals(object? obj) {
        // Routes through the typed overload. An object that is not a SyrotecAndBaldwinProductBase
        // becomes null there, so the comparison is made against a null ProductInfo.
        return Equals(obj as SyrotecAndBaldwinProductBase);
    }

    #endregion
}
