using OneApp.Core.Interfaces;
using OneApp.Core.Interfaces.Networking.Bonjour;
using OneApp.Core.Interfaces.Product;
using OneApp.Core.Models.Networking;
using OneApp.Core.Models.Product;
using OneApp.Core.Models.Product.Capability;
using OneApp.Core.Models.ProductControl.Configuration;
using OneApp.Logging;
using OneApp.Utilities.Extensions;
using OneApp.Utilities.Threading;
using System;
using System.Linq;
using OneApp.Core.Events;
using OneApp.Dratedex.Api;
using OneApp.Dratedex.Api.Notification;
using OneApp.Dratedex.Extensions;
using OneApp.Dratedex.Managers.Playback;
using OneApp.Dratedex.Managers.Playqueue;
using OneApp.Dratedex.Models.Playqueue;
using OneApp.Dratedex.Models.Products;
using OneApp.Dratedex.Providers;
using OneApp.Dratedex.Providers.ProductControl;
using Polly;
using OneApp.Core.Models.Common;
using OneApp.SharedPlatforms.Managers.Unavailable;
using OneApp.Core.Models.ProductChange;

namespace OneApp.Dratedex.Models
{
    /// <summary>
    /// Product backed by the BnrProtocolApi. Features it lacks are exposed as "Unavailable"
    /// managers instead of null, so callers never need a null check to find out whether a feature
    /// exists.
    /// </summary>
    public class DratedexProduct : IProduct, IBnrCapableProduct
    {
        private static readonly ILogger _logger = LoggerFactory.CreateLogger("DratedexProduct");

        private IDratedexProductServiceLocator _dratedexProductServiceLocator;
        private BnrProtocolApi _bnrProtocolApi;
        private ProductFeatureCapabilities _productFeatureCapabilities;
        private IDisposable _connectionSubscription;

        /// <summary>
        /// These managers are created once per instance. The expression-bodied "Unavailable"
        /// properties further down return a new object on every read instead.
        /// </summary>
        public IProductTvIntegrationManager TvIntegration { get; } = new UnavailableTvIntegrationManager();
        public IProductContentTriggerManager ContentTrigger { get; } = new UnavailableContentTriggerManager();
        public IProductDirectivityManager Directivity { get; } = new UnavailableDirectivityManager();
        public IProductListeningModeManager ListeningMode { get; } = new UnavailableListeningModeManager();
        public IProductBluetoothPairingManager BluetoothPairing { get; } = new UnavailableBluetoothPairingManager();
        public IProductGestureConfigManager GestureConfig { get; } = new UnavailableButtonConfigManager();
        public IProductWearDetectionManager WearDetection { get; } = new UnavailableWearDetectionManager();
        public IProductListeningPositionManager ListeningPosition { get; } = new UnavailableListeningPositionManager();
        public IProductLightManager LightManager { get; } = new UnavailableLightManager();
        public IProductPUCManager PUC { get; } = new UnavailablePUCManager();
        public IProductOutputManager Output { get; } = new UnavailableOutputManager();
        public IProductUwbManager Uwb { get; } = new UnavailableUwbManager();
        public IProductAmbientMusicManager AmbientMusic { get; } = new UnavailableAmbiantMusicManager();

        /// <summary>
        /// Register of this product type.
        /// </summary>
        /// <param name="dratedexProductServiceLocator">The <see cref="IDratedexProductServiceLocator"/>.</param>
        /// <param name="bnrProtocolApi">The <see cref="BnrProtocolApi"/>.</param>
        public DratedexProduct(BnrProtocolApi bnrProtocolApi, IDratedexProductServiceLocator dratedexProductServiceLocator)
        {
            // The locator is stored before the API is registered, because every locator-backed
            // property below resolves through it.
            _dratedexProductServiceLocator = dratedexProductServiceLocator.ThrowIfParameterIsNull(nameof(dratedexProductServiceLocator));
            // The API is registered in the locator. ProductType is then read back through
            // Resolve<BnrProtocolApi>() and not from this field.
            _bnrProtocolApi = _dratedexProductServiceLocator.Register(bnrProtocolApi.ThrowIfParameterIsNull(nameof(bnrProtocolApi)));
            // This is the standalone capability set. HandleIntegratedSetupChange replaces it when
            // the product joins or leaves a TV pairing.
            _productFeatureCapabilities = new ProductFeatureCapabilities(bnrProtocolApi.ProductType?.Capabilities);
            NewPlaybackManager = _dratedexProductServiceLocator.Resolve<INewProductPlaybackManager>();

            // Handlers are attached before ProductControlConfigurations is set. A handler that
            // fires during attach therefore sees it as null.
            AttachEventHandlers();

            ProductControlConfigurations = DratedexProductControlConfigurations.GetFromProductType(ProductType);
        }

        /// <summary>
        /// Event raised when Jabber-id has changed.
        /// </summary>
        public event EventHandler<ProductEventArgs> JabberIdChanged;

        /// <summary>
        /// Gets the product information (ralvinexName, serialnumber and more).
        /// </summary>
        public ProductInfo ProductInfo => _bnrProtocolApi.ProductInfo;

        /// <summary>
        /// Gets the product type this object "represents".
        /// </summary>
        public ProductType ProductType => _dratedexProductServiceLocator.Resolve<BnrProtocolApi>().ProductType;

        /// <summary>
        /// Gets the friendly name of the product.
        /// </summary>
        public string FriendlyName => ProductInfo?.FriendlyName;

        /// <summary>
        /// Gets a value indicating whether this product is a portable product.
        /// Portable products are not connected to the power.
        /// </summary>
        public bool IsPortableProduct => false;

        /// <summary>
        /// Gets information if the product is reachable, changes raises the IsReachableChanged event.
        /// The <see cref="IProduct"/> uses IsReachable to determine if it should be shown in the "Room"-screen.
        /// </summary>
        public bool IsReachable => ConnectionManager.IsConnected;

        /// <summary>
        /// Gets information if the product is connected, changes raises the IsReachableChanged event.
        /// The <see cref="IProduct"/> uses IsReachable to determine if it should be shown in the "Room"-screen.
        /// </summary>
        public bool IsConnected => ConnectionManager.IsConnected;

        /// <summary>
        /// When this TV is paired, the play queue of the integrated product is used. Otherwise, or
        /// when that manager is not a BnrPlaybackManager, the own manager is used, and the result
        /// may be null.
        /// </summary>
        public IPlayQueueControl PlayQueueControl => GetIntegratedProduct()?.PlaybackManager as BnrPlaybackManager ??
                                                     PlaybackManager as BnrPlaybackManager;
        /// <summary>
        /// Gets the <see cref="BnrPlaybackManager"/>.
        /// </summary>

        public IContentInsertionManager ContentInsertion => GetIntegratedProduct()?.PlaybackManager as BnrPlaybackManager ??
                                                            PlaybackManager as BnrPlaybackManager;

        /// <summary>
        /// Gets the <see cref="IProductConnectionManager"/>.
        /// </summary>
        public IProductConnectionManager ConnectionManager => _dratedexProductServiceLocator.Resolve<IProductConnectionManager>();

        /// <summary>
        /// Gets the serviceName.
        /// </summary>
        public string ServiceName => ProductInfo?.ServiceName;

        /// <summary>
        /// Gets the physicalAddress.
        /// </summary>
        public string PhysicalAddress => ProductInfo?.PhysicalAddress;

        /// <summary>
        /// Gets the ipAddress.
        /// </summary>
        public string IpAddress => ProductInfo?.IpAddress;

        /// <summary>
        /// Null when ProductInfo is null, like the other ProductInfo-based strings.
        /// </summary>
        public string LogName => ProductInfo?.LogName;

        /// <summary>
        /// Gets the <see cref="IProductDeviceInfoManager"/>.
        /// </summary>
        public IProductDeviceInfoManager DeviceInfo => _dratedexProductServiceLocator.Resolve<IProductDeviceInfoManager>();

        /// <summary>
        /// Gets the <see cref="IProductPlaybackManager"/>.
        /// </summary>
        public IProductPlaybackManager Playback => _dratedexProductServiceLocator.Resolve<IProductPlaybackManager>();

        internal INewProductPlaybackManager NewPlaybackManager { get; }

        /// <summary>
        /// Gets the <see cref="IProductPlayQueueManager"/>.
        /// </summary>
        public IProductPlayQueueManager PlayQueue => _dratedexProductServiceLocator.Resolve<IProductPlayQueueManager>();

        /// <summary>
        /// Gets the <see cref="IProductSourceManager"/>.
        /// </summary>
        public IProductSourceManager Sources => _dratedexProductServiceLocator.Resolve<IProductSourceManager>();

        /// <summary>
        /// Gets the <see cref="IProductSoundManager"/>.
        /// </summary>
        public IProductSoundManager Sound => _dratedexProductServiceLocator.Resolve<IProductSoundManager>();

        /// <summary>
        /// Gets the <see cref="IProductSoftwareUpdateManager"/>.
        /// </summary>
        public IProductSoftwareUpdateManager SoftwareUpdate => _dratedexProductServiceLocator.Resolve<IProductSoftwareUpdateManager>();

        /// <summary>
        /// Gets the <see cref="IProductSoundFilterManager"/>.
        /// </summary>
        public IProductSoundFilterManager SoundFilter => _dratedexProductServiceLocator.Resolve<IProductSoundFilterManager>();

        /// <summary>
        /// Gets the <see cref="IProductToneTouchManager"/>.
        /// </summary>
        public IProductToneTouchManager ToneTouch => _dratedexProductServiceLocator.Resolve<IProductToneTouchManager>();

        /// <summary>
        /// Gets the <see cref="IProductZaldelioPresetManager"/>
        /// </summary>
        public IProductZaldelioPresetManager ZaldeLioAudioPresetManager => _dratedexProductServiceLocator.Resolve<IProductZaldelioPresetManager>();

        /// <summary>
        /// A fresh Unavailable instance is returned on every read, so two reads are never the same
        /// reference.
        /// </summary>
        public IProductEqualizerManager Equalizer => new UnavailableEqualizerManager();

        public IProductLoggingManager Logging => _dratedexProductServiceLocator.Resolve<IProductLoggingManager>();
        public IProductPowerManager Power => _dratedexProductServiceLocator.Resolve<IProductPowerManager>();
        public IProductProximitySensorManager Proximity => _dratedexProductServiceLocator.Resolve<IProductProximitySensorManager>();
        public IProductRoomCompensationManager RoomCompensation => _dratedexProductServiceLocator.Resolve<IProductRoomCompensationManager>();
        public IProductTroubleShootingManager TroubleShooting => _dratedexProductServiceLocator.Resolve<IProductTroubleShootingManager>();
        public IProductSnapshotManager ProductSnapshotManager => _dratedexProductServiceLocator.Resolve<IProductSnapshotManager>();
        public IProductPresetManager PresetManager => new UnavailablePresetManager();
        public IProductTermsManager Terms => _dratedexProductServiceLocator.Resolve<IProductTermsManager>();
        public IProductSpeakerGroupManager SpeakerGroup => new UnavailableSpeakerGroupManager();
        public IProductNetworkManager Network => _dratedexProductServiceLocator.Resolve<IProductNetworkManager>();
        public IProductAncTransparencyManager AncTransparency => new UnavailableAncTransparencyManager();

        public IProductAncPresetManager AncPresets => new UnavailableAncPresetManager();

        public IProductDualModeManager DualMode => new UnavailableDualModeManager();

        public IProductTvStandManager TvStand => _dratedexProductServiceLocator.Resolve<IProductTvStandManager>();

        /// <summary>
        /// Counts as playing for every state ordered at or below Paused, so a paused product also
        /// reports true. False when no playback state is known.
        /// </summary>
        public bool IsPlaying => NewPlaybackManager?.PlaybackStateBehavior.Value is { } state && state <= Core.Models.Playback.PlaybackState.Paused;

        /// <summary>
        /// If this product can be selected as the current product (e.g, added to ProductSession).
        /// </summary>
        public bool CanBeSelected => ProductType?.Capabilities.DranoLorCapabilities.IsContentAware.Invoke(ProductInfo)
                                     == true;

        /// <summary>
        /// If this product can be marked as favorite/shown on homepage.
        /// </summary>
        public bool CanBeShownOnHomePage => IntegratedSetup.CanBeShownOnHomePage;

        /// <summary>
        /// Gets the <see cref="ProductFeatureCapabilities" />.
        /// </summary>
        public ProductFeatureCapabilities FeatureCapabilities => GetIntegratedProduct()?.FeatureCapabilities ?? _productFeatureCapabilities;


        /// <summary>
        /// Gets the <see cref="IProductRemoteControlManager"/>.
        /// </summary>
        public IProductRemoteControlManager RemoteSetup => _dratedexProductServiceLocator.Resolve<IProductRemoteControlManager>();

        /// <summary>
        /// Gets the <see cref="IProductAppRemoteControlManager"/>.
        /// </summary>
        public IProductAppRemoteControlManager AppRemoteControl => _dratedexProductServiceLocator.Resolve<IProductAppRemoteControlManager>();

        /// <summary>
        /// Gets the <see cref="IProductProjectorManager"/>.
        /// </summary>
        public IProductProjectorManager Projector => new UnavailableProjectorManager();

        /// <summary>
        /// Gets the <see cref="IProductSpeakerLink"/>.
        /// </summary>
        public IProductSpeakerLink SpeakerLink => new UnavailableSpeakerLinkManager();

        /// <summary>
        /// Gets the <see cref="IProductWisaManager"/>.
        /// </summary>
        public IProductWisaManager Wisa => new UnavailableWisaManager();

        /// <summary>
        /// Gets the <see cref="IProductPowerlinkManager"/>
        /// </summary>
        public IProductPowerlinkManager Powerlink => new UnavailablePowerlinkManager();

        /// <summary>
        /// Gets the <see cref="IProductCurtainControlManager"/>
        /// </summary>
        public IProductCurtainControlManager CurtainControl => new UnavailableCurtainControlManager();

        /// <summary>
        /// Gets the <see cref="IProductAnalyticsManager"/>.
        /// </summary>
        public IProductAnalyticsManager Analytics => new UnavailableAnalyticsManager();

        /// <summary>
        /// Gets the <see cref="IProductMultiroomManager"/>.
        /// </summary>
        public IProductMultiroomManager Multiroom => _dratedexProductServiceLocator.Resolve<IProductMultiroomManager>();

        /// <summary>
        /// Gets the <see cref="IProductAlarmManager"/>.
        /// </summary>
        public IProductAlarmManager Alarm => _dratedexProductServiceLocator.Resolve<IProductAlarmManager>();

        /// <summary>
        /// Reading this property always throws.
        /// </summary>
        public ISceneManager SceneManager => throw new NotImplementedException();

        /// <summary>
        /// Gets the <see cref="IProductInputSignalManager"/>.
        /// </summary>
        public IProductInputSignalManager InputSignal => _dratedexProductServiceLocator.Resolve<IProductInputSignalManager>();

        /// <summary>
        /// Gets the ProductControlConfigurations for the current product.
        /// </summary>
        public ProductControlConfiguration ProductControlConfigurations { get; }

        /// <summary>
        /// Resolved on every access. GetIntegratedProduct and the setup-change handler depend on it
        /// being resolvable for the whole lifetime of the product.
        /// </summary>
        public IProductIntegratedSetupManager IntegratedSetup => _dratedexProductServiceLocator.Resolve<IProductIntegratedSetupManager>();

        /// <summary>
        /// Gets the <see cref="IProductVolumeManager"/>.
        /// </summary>
        public IProductVolumeManager Volume => _dratedexProductServiceLocator.Resolve<IProductVolumeManager>();

        /// <summary>
        /// Unlike NewPlaybackManager, which is captured once in the constructor, this resolves
        /// again on every read.
        /// </summary>
        public INewProductPlaybackManager NewPlayback => _dratedexProductServiceLocator.Resolve<INewProductPlaybackManager>();
        internal IProductPlaybackManager PlaybackManager => _dratedexProductServiceLocator.Resolve<IProductPlaybackManager>();
        internal IRalvinexNotifyClient NotifyClient => _dratedexProductServiceLocator.Resolve<IRalvinexNotifyClient>();

        public IProductRegionalSettingManager RegionManager => _dratedexProductServiceLocator.Resolve<IProductRegionalSettingManager>();

        public IProductBatteryManager BatteryManager => new UnavailableBatteryManager();

        /// <summary>
        /// The BnrProtocolApi.
        /// </summary>
        public BnrProtocolApi BnrProtocolApi => _bnrProtocolApi;

        /// <summary>
        /// The explicit interface implementation returns the same instance as the public property.
        /// </summary>
        BnrProtocolApi IBnrCapableProduct.BnrProtocolApi => _bnrProtocolApi;

        public event EventHandler<ProductEventArgs> IsReachableChanged;

        /// <summary>
        /// Handlers are detached before the locator is disposed, because detaching resolves
        /// IntegratedSetup and NotifyClient through it. DeviceInfo, Volume and PlaybackManager are
        /// also resolved after locator disposal, so they rely on the locator still answering
        /// Resolve then.
        /// </summary>
        public void Dispose()
        {
            DetachEventHandlers();
            _dratedexProductServiceLocator?.Dispose();
            DeviceInfo?.Dispose();
            Volume?.Dispose();
            // Unlike the calls above, this one has no null check.
            PlaybackManager.Dispose();
        }

        /// <summary>
        /// Identity is defined by ProductInfo equality. A product whose ProductInfo is null never
        /// equals anything, not even itself.
        /// </summary>
        public bool Equals(IProduct other)
        {
            return ProductInfo?.Equals(other?.ProductInfo) == true;
        }

        /// <summary>
        /// Updates the product data from Bonjour instance.
        /// </summary>
        /// <param name="discoveredProduct">The Bonjour instance (discovered product).</param>
        public void UpdateProductData(IDiscoveredProduct discoveredProduct)
        {
            // Throws when ProductInfo is null, unlike the DeviceInfo overload, which skips the
            // update.
            var hasChanges = ProductInfo.UpdateFromDiscoveredProduct(discoveredProduct, false, null);
            // JabberIdChanged is raised only when a change named "JabberId" is reported,
            // independent of the logging below.
            if (hasChanges.Changes.Any(c => c.Name == "JabberId"))
            {
                JabberIdChanged?.Invoke(this, new ProductEventArgs(this));
            }

            if (hasChanges.HasChanges)
            {
                _logger?.Info("ProductInfo changed: " + hasChanges);
            }
        }

        /// <summary>
        /// Updates the product data from DeviceInfo instance.
        /// </summary>
        /// <param name="deviceInfo">The device info instance</param>
        public void UpdateProductData(DratedexDeviceInfo deviceInfo)
        {
            // A local copy is taken so the null check and the call see the same ProductInfo.
            var productInfo = ProductInfo;
            productInfo?.UpdateFromBnrDeviceInfo(deviceInfo, _logger, true);
        }

        public override string ToString()
        {
            return ProductInfo?.FriendlyName ?? "";
        }

        /// <summary>
        /// Attach event handlers.
        /// </summary>
        private void AttachEventHandlers()
        {
            // Every emission, whether it connects or disconnects, raises IsReachableChanged. The
            // handler itself re-reads the current state.
            _connectionSubscription = ConnectionManager.ListenForConnectionChanges().GuardedSubscribe(x => RaiseIsReachabilityChangedEvent(this, EventArgs.Empty));

            IntegratedSetup.IntegratedSetupChanged += HandleIntegratedSetupChange;
        }
        /// <summary>
        /// Returns the paired product only when this product is a TV in an integrated setup and the
        /// partner is also an DratedexProduct. Otherwise it returns null, and callers fall back to their
        /// own managers.
        /// </summary>
        private DratedexProduct GetIntegratedProduct()
        {
            return ProductType?.Capabilities.TypeCapabilities.IsTvProduct == true &&
                   IntegratedSetup.IsPartOfIntegratedSetup
                ? IntegratedSetup.GetIntegratedWithProduct() as DratedexProduct
                : null;
        }

        /// <summary>
        ///  Detach event handlers related to this object.
        /// </summary>
        private void DetachEventHandlers()
        {
            _connectionSubscription?.Dispose();

            IntegratedSetup.IntegratedSetupChanged -= HandleIntegratedSetupChange;

            // Stops notifications as part of teardown. Dispose is the only caller shown.
            NotifyClient.StopListening();
        }

        private void RaiseIsReachabilityChangedEvent(object sender, EventArgs e)
        {
            if (IsConnected)
            {
                // A volume of 0 is taken as "not yet read". The volume is fetched in the
                // background once the connection is up, and a failure is only logged.
                if (Volume?.CurrentVolume == 0)
                {
                    BackgroundTask.RunNonBlocking(Volume.GetPlayerVolumeAsync(), ex =>
                    {
                        _logger.Warn(ex, "Failed initialising volume for " + ProductInfo?.FriendlyName);
                    });
                }
            }

            // Raised on every connection change, whatever the volume fetch does.
            IsReachableChanged?.Invoke(this, new ProductEventArgs(this));
        }

        private void HandleIntegratedSetupChange(object sender, EventArgs e)
        {
            // The capabilities are reset to standalone first, so leaving a setup, or a partner
            // without a ProductType, drops the merged set.
            _productFeatureCapabilities = new ProductFeatureCapabilities(ProductType?.Capabilities);
            if (IntegratedSetup.IsPartOfIntegratedSetup)
            {
                var integratedProduct = IntegratedSetup.GetIntegratedWithProduct();

                // A setup that points back at this same product is ignored.
                if (integratedProduct?.ProductType != null && !Equals(integratedProduct))
                {
                    if (ProductType?.Capabilities != null)
                    {
                        // The argument order sets precedence. The master passes its own
                        // capabilities first and the partner's second, and the slave does the
                        // reverse, so both ends build the same merged set.
                        if (IntegratedSetup.IsIntegratedSetupMaster)
                        {
                            _productFeatureCapabilities = new ProductFeatureCapabilities(
                                ProductType.Capabilities,
                                integratedProduct.ProductType.Capabilities);
                        }

                        if (IntegratedSetup.IsIntegratedSetupSlave)
                        {
                            _productFeatureCapabilities = new ProductFeatureCapabilities(
                                integratedProduct.ProductType.Capabilities,
                                ProductType.Capabilities);
                        }
                    }
                }
            }
            // Sources are re-synchronised after every setup change, paired or not. Failures are
            // only logged.
            BackgroundTask.RunNonBlocking(Sources.SynchronizeSourcesFromProductAsync(), exc =>
                _logger.Warn(exc, "Failed while retrieving sources from product"));
        }
    }
}
