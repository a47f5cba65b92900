using System;
using System.Threading.Tasks;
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
using OneApp.Logging;
using OneApp.Play.Interfaces;
using OneApp.Play.Managers;
using OneApp.Play.Providers.ProductControl;
using OneApp.SharedPlatforms.Interfaces.Ble;
using OneApp.SharedPlatforms.Interfaces.Discovery;
using OneApp.SharedPlatforms.Managers.Unavailable;
using OneApp.SharedPortableAudio.Interfaces;
using OneApp.SharedPortableAudio.Interfaces.DFU;
using OneApp.SharedPortableAudio.Interfaces.Managers;
using OneApp.SharedPortableAudio.Managers;
using OneApp.Sources.Radio.Clients;
using OneApp.Sources.Radio.Interfaces;
using OneApp.Syrotec;
using OneApp.Utilities.Extensions;
using OneApp.Utilities.Threading;
using Plugin.BLE;
using Plugin.BLE.Abstractions.Contracts;

namespace OneApp.Play;

/// <summary>
/// A Play earbud or speaker on the user's account. The BLE product is built when the connection
/// manager hands over a connected device; proof of ownership is performed first, and the other
/// managers are loaded only once the user's ownership is proven. On disconnect the BLE product is
/// dropped and built again on the next connect.
/// </summary>
public class PlayProduct : OnTheGoProductBase, IPlayProduct, ILegacyPortableProduct, IEquatable<PlayProduct>
{
    private readonly ILogger _logger;
    private readonly ITinyMessengerHub _tinyMessengerHub;
    private readonly CoreDeviceInformation _deviceInformation;
    private readonly IRalvinexBleAdapter _ralvinexBleAdapter;
    private readonly AsyncLock _initLock = new();
    private PlayPortableAudioProduct? _playPortableProduct;

    public PlayProduct(
        IAppManagers appManagers,
        ITinyMessengerHub tinyMessengerHub,
        Lazy<IRadioService> radioService,
        IInfoCenterService infoCenterService,
        INetRadioClient netRadioClient,
        CoreDeviceInformation deviceInformation,
        IConnectionPool connectionPool,
        IBleDiscoveryManager bleDiscoveryManager,
        ProductInfo productInfo,
        ProductType productType,
        IFirmwareUpdateFactory firmwareFactory,
        string userId,
        IRalvinexBleAdapter ralvinexBleAdapter,
        IBlePortableAudioProduct? bleProduct = null)
        : base(productInfo)
    {
        _logger = LoggerFactory.CreateLogger($"{nameof(PlayProduct)}[serial={productInfo?.Serial}]");
        _tinyMessengerHub = tinyMessengerHub;
        _deviceInformation = deviceInformation;
        _ralvinexBleAdapter = ralvinexBleAdapter;
        ProductInfo = productInfo;
        ProductType = productType;
        FeatureCapabilities = new(productType?.Capabilities);
        ProductControlConfigurations = PlayProductControlConfigurations.GetFromProductType(productType!);
        Managers = new PlayProductManagers(appManagers, tinyMessengerHub, radioService, infoCenterService, netRadioClient, firmwareFactory, this, productInfo, userId, productType);
        ConnectionManager = new PortableAudioConnectionManager(this, connectionPool, bleDiscoveryManager, tinyMessengerHub, ralvinexBleAdapter);
        ConnectionManager.ListenForConnectionChanges().GuardedSubscribe(OnConnectionChanged);

        // A BLE product already connected during setup is taken over at once.
        if (bleProduct is PlayPortableAudioProduct playBleProduct)
        {
            _playPortableProduct = playBleProduct;
            BackgroundTask.RunNonBlocking(InitializeWithProductAsync(playBleProduct), ex => _logger.Warn($"Initializing the product failed: {ex.Message}"));
        }
    }

    internal PlayProductManagers Managers { get; }

    public ProductInfo ProductInfo { get; }

    public ProductType ProductType { get; }

    public ProductFeatureCapabilities FeatureCapabilities { get; }

    public ProductControlConfiguration ProductControlConfigurations { get; }

    public IProductConnectionManager ConnectionManager { get; }

    public string ServiceName => ProductInfo?.ServiceName ?? ProductInfo?.FriendlyName ?? string.Empty;

    public string? PhysicalAddress => ProductInfo?.PhysicalAddress;

    public string LogName => ProductInfo?.LogName ?? string.Empty;

    public string? FriendlyName => ProductInfo?.FriendlyName;

    public bool IsReachable => ConnectionManager.IsConnected;

    public bool IsConnected => ConnectionManager.IsConnected;

    public bool IsPlaying => _playPortableProduct?.AudioControl?.Result?.Value?.PlaybackStatus == PlaybackStatus.Playing;

    public bool IsPortableProduct => true;

    public bool CanBeSelected => true;

    public bool CanBeShownOnHomePage => true;

    public IPlayProofOfOwnershipManager ProofOfOwnership => Managers.ProofOfOwnership;

    public IPlayHardwareUIManager HardwareUI => Managers.HardwareUI;

    public IProductDeviceInfoManager DeviceInfo => Managers.DeviceInfo;

    public IProductVolumeManager Volume => Managers.Volume;

    public IProductPlaybackManager Playback => Managers.AudioPlayback;

    public INewProductPlaybackManager NewPlayback => Managers.NewAudioPlayback;

    public IProductSoftwareUpdateManager SoftwareUpdate => Managers.SoftwareUpdate;

    public IProductToneTouchManager ToneTouch => Managers.ToneTouch;

    public IProductBluetoothPairingManager BluetoothPairing => Managers.BluetoothPairing;

    public IProductAncTransparencyManager AncTransparency => Managers.AncTransparency;

    public new IProductAncPresetManager AncPresets => Managers.AncPresets;

    public new IPortableAudioANCManager PlayAncTransparency => Managers.PlayAncTransparency;

    public IProductBatteryManager BatteryManager => Managers.Battery;

    public IPeripheralDeviceManager Peripherals => Managers.Peripherals;

    public IProductVoicePromptsManager VoicePrompt => Managers.EventsSoundManager;

    public IPortableOneTouchManager OneTouch => Managers.OneTouch;

    public IPortableAudioPowerManager PowerStandBy => Managers.PowerStandBy;

    public IPortableAudioVoiceAssistantManager VoiceAssistant => Managers.VoiceAssistant;

    public IPortableStereoPairingManager StereoPairing => Managers.StereoPair;

    public IProductPlayQueueManager PlayQueue { get; } = new UnavailablePlayQueueManager();

    public IProductEqualizerManager Equalizer { get; } = new UnavailableEqualizerManager();

    public IProductPowerManager Power { get; } = new UnavailablePowerManager();

    public IProductTroubleShootingManager TroubleShooting { get; } = new UnavailableTroubleShootingManager();

    public IProductGestureConfigManager GestureConfig { get; } = new UnavailableButtonConfigManager();

    public IProductGestureManager GesturesLock { get; } = new UnavailableGestureManager();

    public IProductWearDetectionManager WearDetection { get; } = new UnavailableWearDetectionManager();

    public IProductDualModeManager DualMode { get; } = new UnavailableDualModeManager();

    public IProductAnalyticsManager Analytics { get; } = new UnavailableAnalyticsManager();

    public IProductXboxManager Xbox { get; } = new UnavailableXboxManager();

    public IMicrophoneManager Microphone { get; } = new UnavailableMicrophoneManager();

    public ISceneManager SceneManager => throw new NotImplementedException();

    public event EventHandler<ProductEventArgs>? IsReachableChanged;

    public event EventHandler<VoiceAssistantData>? VaDataChanged;

    public IBlePortableAudioProduct? GetPortableProduct() => _playPortableProduct;

    /// <summary>
    /// Called by the connection manager with the connected device. Does nothing while a BLE
    /// product for this connection already exists.
    /// </summary>
    public async Task SetupPortableAudioProductAsync(IDevice device)
    {
        if (_playPortableProduct is not null || device is null)
        {
            return;
        }

        PlayPortableAudioProduct product;
        using (await _initLock.LockAsync())
        {
            if (_playPortableProduct is not null)
            {
                return;
            }

            product = new PlayPortableAudioProduct(ProductType, device, CrossBluetoothLE.Current.Adapter, _tinyMessengerHub, _deviceInformation, _ralvinexBleAdapter);
            _playPortableProduct = product;
        }

        await InitializeWithProductAsync(product);
    }

    public async Task<bool> InitializeAfterPOOReconfigurationAsync()
    {
        if (_playPortableProduct is null)
        {
            return false;
        }

        try
        {
            await Managers.LoadManagersAsync(_playPortableProduct);
            return true;
        }
        catch (Exception ex)
        {
            _logger.Warn($"Loading the managers after proof of ownership failed: {ex.Message}");
            return false;
        }
    }

    /// <summary>
    /// Reads the product's characteristics, then proves ownership; the other managers get the
    /// product only when that succeeds (or the product has no proof of ownership).
    /// </summary>
    private async Task InitializeWithProductAsync(PlayPortableAudioProduct product)
    {
        product.VoiceAssistantDataChanged += (s, e) => VaDataChanged?.Invoke(this, e);
        await product.InitiateAsync();
        await Managers.ProofOfOwnership.LegacyLoadWithProductAsync(product);
        if (await Managers.ProofOfOwnership.TryPerformProofOfOwnershipIfNeededAsync())
        {
            await Managers.LoadManagersAsync(product);
        }
        else
        {
            _logger.Info("Managers are not loaded, since the ownership is not proven");
        }
    }

    private void OnConnectionChanged(bool isConnected)
    {
        IsReachableChanged?.Invoke(this, new ProductEventArgs(this));
        if (!isConnected && _playPortableProduct is not null)
        {
            _playPortableProduct.Dispose();
            _playPortableProduct = null;
        }
    }

    public void Dispose()
    {
        Managers.DisposeManagers();
        _playPortableProduct?.Dispose();
        ConnectionManager.Dispose();
    }

    public bool Equals(PlayProduct? other) => ProductInfo.Equals(other?.ProductInfo);

    public bool Equals(IProduct? other) => ProductInfo.Equals(other?.ProductInfo);

    public override bool Equals(object? obj) => Equals(obj as PlayProduct);

    public override int GetHashCode() => ProductInfo!.Id.GetHashCode();
}
