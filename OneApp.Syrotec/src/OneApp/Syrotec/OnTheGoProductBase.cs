/*
 * Gives portable products a fixed set of placeholder feature managers plus an IpAddress read from
 * the ProductInfo passed to the constructor. The stored ProductInfo is the only state: IpAddress
 * and Sources go back to it on every read, while each other member either returns the one manager
 * built with the instance or builds a new one per read. No call order is needed beyond
 * construction, since every member is ready as soon as the constructor returns.
 */
using OneApp.Core.Interfaces;
using OneApp.Core.Interfaces.Cloud;
using OneApp.Core.Interfaces.Networking.Bonjour;
using OneApp.Core.Interfaces.PlayWear;
using OneApp.Core.Interfaces.Product;
using OneApp.Core.Models.Cloud;
using OneApp.Core.Models.Common;
using OneApp.Core.Models.Networking;
using OneApp.Core.Models.Product;
using OneApp.SharedPlatforms.Managers.Unavailable;

namespace OneApp.Syrotec;

/// <summary>
/// Shared base for portable products: each feature they lack is served by an Unavailable manager,
/// so callers never get null.
/// </summary>
public abstract class OnTheGoProductBase
{
    /// <summary>
    /// Set once in the constructor and never replaced; IpAddress dereferences it on each read, so a
    /// null ProductInfo shows up there as a NullReferenceException rather than at construction.
    /// </summary>
    private readonly ProductInfo _productInfo;

    /// <summary>
    /// Nothing is cached, so each read goes back to the stored ProductInfo for its current
    /// IpAddress.
    /// </summary>
    public string IpAddress => _productInfo.IpAddress;
    /// <summary>
    /// Expression-bodied members build a new Unavailable manager on every read, while those with {
    /// get; } keep one instance per product; compare such managers by type, not by reference.
    /// </summary>
    public IProductProjectorManager Projector => new UnavailableProjectorManager();
    /// <summary>
    /// This and the other initialized get-only properties run once per instance, before the
    /// constructor body, so they never depend on _productInfo and keep the same manager for the
    /// object's whole life.
    /// </summary>
    public IProductAppRemoteControlManager AppRemoteControl { get; } = new UnavailableAppRemoteControlManager();
    public IProductSoundManager Sound { get; } = new UnavailableSoundManager();
    public IProductSoundFilterManager SoundFilter { get; } = new UnavailableSoundFilterManager();
    public IProductLoggingManager Logging { get; } = new UnavailableLoggingManager();
    public IProductDirectivityManager Directivity { get; } = new UnavailableDirectivityManager();
    public IProductListeningModeManager ListeningMode { get; } = new UnavailableListeningModeManager();
    public IProductProximitySensorManager Proximity { get; } = new UnavailableProximitySensorManager();
    public IProductRoomCompensationManager RoomCompensation { get; } = new UnavailableRoomCompensationManager();
    public IProductPUCManager PUC { get; } = new UnavailablePUCManager();
    public IPortableAudioANCManager PlayAncTransparency { get; } = new UnavailableANCManager();
    public IProductTermsManager Terms { get; } = new UnavailableTermsManager();
    public IProductNetworkManager Network { get; } = new UnavailableNetworkManager();
    /// <summary>
    /// AncPresets sits among cached members but is expression-bodied, so two reads return two
    /// different instances.
    /// </summary>
    public IProductAncPresetManager AncPresets => new UnavailableAncPresetManager();
    public IProductPresetManager PresetManager { get; } = new UnavailablePresetManager();
    public IProductOutputManager Output { get; } = new UnavailableOutputManager();
    public IProductTvStandManager TvStand { get; } = new UnavailableTvStandManager();
    public IProductTvIntegrationManager TvIntegration { get; } = new UnavailableTvIntegrationManager();
    public IProductContentTriggerManager ContentTrigger { get; } = new UnavailableContentTriggerManager();
    public IProductListeningPositionManager ListeningPosition { get; } = new UnavailableListeningPositionManager();
    public IProductUwbManager Uwb { get; } = new UnavailableUwbManager();
    public IProductRegionalSettingManager RegionManager { get; } = new UnavailableRegionalSettingsManager();
    /// <summary>
    /// A new manager built from the stored ProductInfo is returned on each read.
    /// </summary>
    public IProductSourceManager Sources => new UnavailableSourceManager(_productInfo);
    public IProductAmbientMusicManager AmbientMusic { get; } = new UnavailableAmbiantMusicManager();
    public IProductLightManager LightManager { get; } = new UnavailableLightManager();
    /// <summary>
    /// Every member from here through InputSignal is expression-bodied; a caller that needs one
    /// stable instance must keep the reference it got.
    /// </summary>
    public IProductRemoteControlManager RemoteSetup => new UnavailableRemoteControlManager();
    public IProductSpeakerLink SpeakerLink => new UnavailableSpeakerLinkManager();
    public IProductWisaManager Wisa => new UnavailableWisaManager();
    public IProductPowerlinkManager Powerlink => new UnavailablePowerlinkManager();
    public IProductCurtainControlManager CurtainControl => new UnavailableCurtainControlManager();
    public IProductMultiroomManager Multiroom => new UnavailableMultiroomManager();
    public IProductSpeakerGroupManager SpeakerGroup => new UnavailableSpeakerGroupManager();
    public IProductAlarmManager Alarm => new UnavailableAlarmManager();
    public IProductIntegratedSetupManager IntegratedSetup => new UnavailableProductIntegratedSetupManager();
    public IProductSnapshotManager ProductSnapshotManager => new UnavailableSnapshotManager();
    public IProductInputSignalManager InputSignal => new UnavailableProductInputSignalManager();

    /// <summary>
    /// Only the ProductInfo is stored here, because all managers are already in place from the
    /// initializers.
    /// </summary>
    public OnTheGoProductBase(ProductInfo productInfo)
    {
        _productInfo = productInfo;
    }

    /// <summary>
    /// Discovery updates are ignored for these products.
    /// </summary>
    public void UpdateProductData(IDiscoveredProduct discoveredProduct)
    {
    }
}
