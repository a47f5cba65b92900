/*
 * Represents one networked product by resolving most of its feature managers from a per-product
 * service locator, while a fixed group always reports unavailable managers. The constructor builds
 * an API client for the product and registers it with the locator. It then derives type,
 * capabilities and control configurations, and subscribes to connection changes. Each connection
 * change raises IsReachableChanged, and at most one non-blocking source synchronization runs per
 * connection, guarded by a shared flag. Products are compared by serial number alone.
 */
using OneApp.Core.Constants;
using OneApp.Core.Events;
using OneApp.Core.Interfaces;
using OneApp.Core.Interfaces.Networking.Bonjour;
using OneApp.Core.Interfaces.Product;
using OneApp.Core.Models.Playback;
using OneApp.Core.Models.Product;
using OneApp.Core.Models.Product.Capability;
using OneApp.Core.Models.ProductControl.Configuration;
using OneApp.Core.Models.Product.Source;
using OneApp.Logging;
using OneApp.Mozart.Factories;
using OneApp.Mozart.Providers;
using OneApp.Mozart.Providers.ProductControl;
using OneApp.SharedPlatforms.Managers.Unavailable;
using OneApp.Utilities.Extensions;
using OneApp.Utilities.Threading;
using System;
using System.Linq;
using System.Net.Http;
using OneApp.Core.Models.Networking;

namespace OneApp.Mozart.Models
{
	public class MozartProduct : IMozartProduct, IEquatable<MozartProduct>
	{
		/// <summary>
		/// These five are built once per product and kept for its lifetime, unlike the Unavailable
		/// managers further down, which are created anew on every read.
		/// </summary>
		public IProductSoundFilterManager SoundFilter { get; } = new UnavailableSoundFilterManager();
		public IProductGestureConfigManager GestureConfig { get; } = new UnavailableButtonConfigManager();
		public IProductWearDetectionManager WearDetection { get; } = new UnavailableWearDetectionManager();
		public IProductAncTransparencyManager AncTransparency { get; } = new UnavailableAncTransparencyManager();
		public IProductRegionalSettingManager RegionManager { get; } = new UnavailableRegionalSettingsManager();
		
		private readonly IMozartProductServiceLocator _serviceLocator;
		private readonly ILogger _logger;
		
		/// <summary>
		/// Created in AttachEventHandlers and released in Dispose, which stops further
		/// OnConnectionChanged calls.
		/// </summary>
		private IDisposable _connectionSubscription;
		/// <summary>
		/// True from the start of a sync until a disconnect or a failed fetch. While it is true,
		/// repeated "connected" notifications do not start another sync.
		/// </summary>
		private bool _sourcesSynchronized;
		
		public event EventHandler<ProductEventArgs> IsReachableChanged;
		
		public string ServiceName => ProductInfo?.ServiceName;
		public string PhysicalAddress => ProductInfo?.PhysicalAddress;
		public string IpAddress => ProductInfo?.IpAddress;
		public string LogName => ProductInfo?.LogName;
		public ProductInfo ProductInfo { get; }
		public string FriendlyName => ProductInfo?.FriendlyName;
		/// <summary>
		/// IsReachable and IsConnected both read the same connection manager, so they always report
		/// the same value.
		/// </summary>
		public bool IsReachable => ConnectionManager.IsConnected;
		public bool IsConnected => ConnectionManager.IsConnected;
		public bool IsPlaying => NewPlayback.PlaybackStateBehavior.Value.IsPlaying();
		public bool CanBeSelected => ProductType.Capabilities.DranoLorCapabilities.IsContentAware(ProductInfo);
		/// <summary>
		/// Comparing with false makes a null ProductInfo give false, so only products known to be
		/// non-secondary are shown.
		/// </summary>
		public bool CanBeShownOnHomePage => ProductInfo?.IsSecondary == false;
		public ProductType ProductType { get; }
		/// <summary>
		/// Every manager property below calls Resolve on each read and caches nothing here; whether
		/// the same instance comes back is up to the locator.
		/// </summary>
		public IProductDeviceInfoManager DeviceInfo => _serviceLocator.Resolve<IProductDeviceInfoManager>();
		public IProductVolumeManager Volume => _serviceLocator.Resolve<IProductVolumeManager>();
		public IProductPlaybackManager Playback => _serviceLocator.Resolve<IProductPlaybackManager>();
		public INewProductPlaybackManager NewPlayback => _serviceLocator.Resolve<INewProductPlaybackManager>();
		public IProductSourceManager Sources => _serviceLocator.Resolve<IProductSourceManager>();
		public IProductSoftwareUpdateManager SoftwareUpdate => _serviceLocator.Resolve<IProductSoftwareUpdateManager>();
		public IProductSoundManager Sound => _serviceLocator.Resolve<IProductSoundManager>();
		public IProductToneTouchManager ToneTouch => _serviceLocator.Resolve<IProductToneTouchManager>();
		public IProductLoggingManager Logging => _serviceLocator.Resolve<IProductLoggingManager>();
		public IProductPowerManager Power => _serviceLocator.Resolve<IProductPowerManager>();
		public IProductSpeakerLink SpeakerLink => _serviceLocator.Resolve<IProductSpeakerLink>();
		public IProductWisaManager Wisa => _serviceLocator.Resolve<IProductWisaManager>();
		public IProductPowerlinkManager Powerlink => _serviceLocator.Resolve<IProductPowerlinkManager>();
		public IProductCurtainControlManager CurtainControl => _serviceLocator.Resolve<IProductCurtainControlManager>();
		public IProductDirectivityManager Directivity => _serviceLocator.Resolve<IProductDirectivityManager>();
		public IProductListeningModeManager ListeningMode => _serviceLocator.Resolve<IProductListeningModeManager>();
		public IProductProximitySensorManager Proximity => _serviceLocator.Resolve<IProductProximitySensorManager>();
		public IProductRoomCompensationManager RoomCompensation => _serviceLocator.Resolve<IProductRoomCompensationManager>();
		public IProductTroubleShootingManager TroubleShooting => _serviceLocator.Resolve<IProductTroubleShootingManager>();
		public IProductAmbientMusicManager AmbientMusic => _serviceLocator.Resolve<IProductAmbientMusicManager>();
		public IProductBluetoothPairingManager BluetoothPairing => _serviceLocator.Resolve<IProductBluetoothPairingManager>();
		public IProductWifiManager Wifi => _serviceLocator.Resolve<IProductWifiManager>();
		public IProductNetworkManager Network => _serviceLocator.Resolve<IProductNetworkManager>();
		public IProductPresetManager PresetManager => _serviceLocator.Resolve<IProductPresetManager>();
		public IProductConnectionManager ConnectionManager => _serviceLocator.Resolve<IProductConnectionManager>();
		public IProductTermsManager Terms => _serviceLocator.Resolve<IProductTermsManager>();
		public IProductSpeakerGroupManager SpeakerGroup => _serviceLocator.Resolve<IProductSpeakerGroupManager>();
		public IGoogleManager GoogleManager => _serviceLocator.Resolve<IGoogleManager>();
		public ProductFeatureCapabilities FeatureCapabilities { get; }
		public bool IsPortableProduct => false;
		public IProductRemoteControlManager RemoteSetup => _serviceLocator.Resolve<IProductRemoteControlManager>();
		public IProductPUCManager PUC => _serviceLocator.Resolve<IProductPUCManager>();
		public IProductProjectorManager Projector => _serviceLocator.Resolve<IProductProjectorManager>();
		/// <summary>
		/// A new Unavailable instance is created on each read, so two reads never return the same
		/// object.
		/// </summary>
		public IProductAncPresetManager AncPresets => new UnavailableAncPresetManager();
		public IProductAnalyticsManager Analytics => new UnavailableAnalyticsManager();
		public IProductEqualizerManager Equalizer => new UnavailableEqualizerManager();
		public IProductMultiroomManager Multiroom => _serviceLocator.Resolve<IProductMultiroomManager>();
		public IProductPlayQueueManager PlayQueue => _serviceLocator.Resolve<IProductPlayQueueManager>();
		public IProductDualModeManager DualMode => new UnavailableDualModeManager();
		public IProductAlarmManager Alarm => _serviceLocator.Resolve<IProductAlarmManager>();
		public IProductOutputManager Output => _serviceLocator.Resolve<IProductOutputManager>();
		public IProductTvStandManager TvStand => _serviceLocator.Resolve<IProductTvStandManager>();
		public IProductTvIntegrationManager TvIntegration => _serviceLocator.Resolve<IProductTvIntegrationManager>();
		public IProductContentTriggerManager ContentTrigger => _serviceLocator.Resolve<IProductContentTriggerManager>();
		public IProductListeningPositionManager ListeningPosition => _serviceLocator.Resolve<IProductListeningPositionManager>();
		public IProductUwbManager Uwb => _serviceLocator.Resolve<IProductUwbManager>();
		public ISceneManager SceneManager => _serviceLocator.Resolve<ISceneManager>();
		public ProductControlConfiguration ProductControlConfigurations { get; }
		public IProductAppRemoteControlManager AppRemoteControl => _serviceLocator.Resolve<IProductAppRemoteControlManager>();
		public IProductIntegratedSetupManager IntegratedSetup => new UnavailableProductIntegratedSetupManager();
		public IProductSnapshotManager ProductSnapshotManager => new UnavailableSnapshotManager();
		public IProductInputSignalManager InputSignal => new UnavailableProductInputSignalManager();
		public IProductBatteryManager BatteryManager => _serviceLocator.Resolve<IProductBatteryManager>();
		public IProductLightManager LightManager => _serviceLocator.Resolve<IProductLightManager>();
		
		
		/// <summary>
		/// The order matters: the locator is stored and the API is registered before
		/// AttachEventHandlers resolves ConnectionManager and Sources through it. That also means
		/// serviceLocator must be non-null here in practice, even though Register is null-guarded.
		/// </summary>
		public MozartProduct(ProductInfo productInfo, IMozartProductServiceLocator serviceLocator)
		{
			// Each product gets its own HttpClient, handed to its own MozartApi.
			var mozartApi = new MozartApi(productInfo, new HttpClient());
			_serviceLocator = serviceLocator;
			ProductInfo = productInfo;
			// For a LogName of "Kitchen" the logger is named "Product-Kitchen"; a null ProductInfo
			// gives "Product-".
			_logger = LoggerFactory.CreateLogger($"Product-{ProductInfo?.LogName}");
			serviceLocator?.Register(mozartApi);
			
			ProductType = MozartProductTypeFactory.GetByProductInfo(ProductInfo);
			FeatureCapabilities = new ProductFeatureCapabilities(ProductType?.Capabilities);
			
			AttachEventHandlers();
			
			ProductControlConfigurations = MozartProductControlConfigurations.GetFromProductType(ProductType);
		}
		
		/// <summary>
		/// Updates the existing ProductInfo in place. ServiceName, IpAddress, FriendlyName and the
		/// other pass-through properties read from it, so they pick up the new values.
		/// </summary>
		public void UpdateProductData(IDiscoveredProduct discoveredProduct)
		{
			ProductInfo.UpdateFromDiscoveredProduct(discoveredProduct);
		}
		
		/// <summary>
		/// The locator is disposed first, and DeviceInfo, Volume and Playback are then resolved
		/// from it again.
		/// </summary>
		public void Dispose()
		{
			_serviceLocator?.Dispose();
			_connectionSubscription?.Dispose();
			DeviceInfo.Dispose();
			Volume.Dispose();
			Playback.Dispose();
		}
		
		/// <summary>
		/// Anything that is not a MozartProduct becomes null here and then goes through the same
		/// serial comparison.
		/// </summary>
		public bool Equals(IProduct other)
		{
			return Equals(other as MozartProduct);
		}
		
		public bool Equals(MozartProduct other)
		{
			// Only the serial counts: two instances with the same serial are equal even if their
			// addresses or names differ.
			return ProductInfo?.Serial == other?.ProductInfo?.Serial;
		}
		
		public override string ToString()
		{
			// Falls back to an empty string when there is no ProductInfo or no friendly name.
			return ProductInfo?.FriendlyName ?? string.Empty;
		}
		
		private void AttachEventHandlers()
		{
			// The connection state is checked after subscribing, so a product already connected at
			// construction syncs its sources without waiting for a change. If the stream also
			// reports the current state, the flag set by that sync makes OnConnectionChanged skip
			// a second one.
			_connectionSubscription = ConnectionManager.ListenForConnectionChanges()
				.GuardedSubscribe(OnConnectionChanged);
			
			if (IsConnected)
				SynchronizeSources();
		}
		
		private void OnConnectionChanged(bool isConnected)
		{
			// Raised on every change in either direction, before any sync starts.
			IsReachableChanged?.Invoke(this, new ProductEventArgs(this));
			
			// Sources are synchronized once per connection: a fetch that failed (the source manager
			// only logs a failed request) is retried on the next reconnect.
			if (!isConnected)
				_sourcesSynchronized = false;
			// Trace: connect starts a sync and sets the flag; a repeated connect is skipped; a
			// disconnect clears the flag; the next connect syncs again.
			if (isConnected && !_sourcesSynchronized)
				SynchronizeSources();
		}
		
		private void SynchronizeSources()
		{
			// Runs without waiting: _sourcesSynchronized is set before the fetch finishes, and a
			// fetch that throws clears it again, so it is retried on a later reconnect.
			_sourcesSynchronized = true;
			
			// The task is started by calling the async method here and is then handed off without
			// awaiting. The callback only runs if that task throws.
			BackgroundTask.RunNonBlocking(Sources.SynchronizeSourcesFromProductAsync(), exc =>
			{
				_logger.Warn(exc, "Failed while retrieving sources from product");
				_sourcesSynchronized = false;
			});
		}
	}
}
