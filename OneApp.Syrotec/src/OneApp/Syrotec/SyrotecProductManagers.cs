/*
 * Creates the full set of managers for a Syrotec product, exposes each through a typed property
 * and registers them in the Managers list. The list keeps the order in which managers are added,
 * so any loop over it reaches them in that order. Shared dependencies such as the messenger hub,
 * product info, product type and app managers go to the managers that take them. The play queue
 * manager is created but left out of the list.
 */
using OneApp.Syrotec.Managers;
using OneApp.Syrotec.Managers.BluetoothManagement;
using OneApp.Syrotec.Managers.ButtonConfig;
using OneApp.Syrotec.Managers.Connection;
using OneApp.Syrotec.Managers.DeviceHistory;
using OneApp.Syrotec.Managers.DeviceInfo;
using OneApp.Syrotec.Managers.Diagnostics;
using OneApp.Syrotec.Managers.Equalizer;
using OneApp.Syrotec.Managers.Gestures;
using OneApp.Syrotec.Managers.KeepAlive;
using OneApp.Syrotec.Managers.Location;
using OneApp.Syrotec.Managers.Microphone;
using OneApp.Syrotec.Managers.ML;
using OneApp.Syrotec.Managers.Ownership;
using OneApp.Syrotec.Managers.Playback;
using OneApp.Syrotec.Managers.Power;
using OneApp.Syrotec.Managers.Proximity;
using OneApp.Syrotec.Managers.SoftwareUpdate.CombinedBackgroundUpdate;
using OneApp.Syrotec.Managers.Steroepairing;
using OneApp.Syrotec.Managers.ToneTouch;
using OneApp.Syrotec.Managers.Transparency;
using OneApp.Syrotec.Managers.Xbox;
using OneApp.Syrotec.Models.Product;
using OneApp.Core.Interfaces;
using OneApp.Core.Interfaces.Managers;
using OneApp.Core.Interfaces.Services;
using OneApp.Core.Models.Product;
using OneApp.Logging;
using OneApp.SharedPlatforms.Interfaces.Software;
using OneApp.SharedPortableAudio.Interfaces;
using OneApp.SharedPortableAudio.Interfaces.DFU;
using OneApp.SharedPortableAudio.Managers;
using OneApp.Sources.Radio.Clients;
using OneApp.Sources.Radio.Interfaces;

namespace OneApp.Syrotec;

/// <summary>
/// All managers are created eagerly in the constructor, whether or not a product is connected.
/// </summary>
internal class SyrotecProductManagers
{
	private readonly ILogger _logger = LoggerFactory.CreateLogger(nameof(SyrotecProductManagers));

	public PortableAudioProductVolumeManager Volume { get; }

	public PortableAudioOneTouchManager OneTouch { get; }

	public SyrotecToneTouchManager ToneTouch { get; }

	public SyrotecStereoPairingManager StereoPairing { get; }

	/// <summary>
	/// Typed by its interface, unlike most properties here, which hold concrete manager types.
	/// </summary>
	public ISyrotecBackgroundSoftwareUpdateManager SyrotecBackgroundSoftwareUpdate { get; }

	public PortableAudioSoftwareUpdateManager SoftwareUpdate { get; }

	public PortableBluetoothPairingManager BluetoothPairing { get; }

	public SyrotecAudioDeviceInfoManager DeviceInfo { get; }

	public SyrotecAncTransparencyManager AncTransparency { get; }

	public SyrotecPlaybackManager Playback { get; }

	public SyrotecAudioPowerManager PowerStandBy { get; }

	public SyrotecXboxManager Xbox { get; }

	public BaldwinVoicePromptManager VoicePrompt { get; }

	public SyrotecPowerManager Power { get; }

	public SyrotecBatteryManager BatteryManager { get; }

	public BaldwinTroubleshootManager TroubleShooting { get; }

	public BaldwinAudioVoiceAssistantManager VoiceAssistant { get; }

	public BaldwinMicrophoneManager Microphone { get; }

	public SyrotecButtonConfigManager GestureConfig { get; }

	public SyrotecWearDetectionManager WearDetection { get; }

	public SyrotecEqualizerManager Equalizer { get; }

	public BaldwinOwnershipManager Ownership { get; }

	public SyrotecAnalyticsManager Analytics { get; }

	public SyrotecDualModeManager DualMode { get; }

	public BaldwinDeviceHistoryManager Peripherals { get; }

	public SyrotecBluetoothDeviceManager SyrotecBluetoothDevicesManager { get; }

	public SyrotecCasePairingManager SyrotecCasePairingManager { get; }

	public SyrotecGestureCustomisationManager GestureConfigManager { get; }

	public SyrotecSpatialAudioManager SpatialAudio { get; }

	public BaldwinMLPerformanceManager MachineLearningPerformanceMonitor { get; }

	public SyrotecAudioProductAuthenticityInfoManager SyrotecAuthInfoManager { get; }

	public BaldwinNewProductPlaybackManager NewPlayback { get; }

	public TelveRoerPlayQueueManager PlayQueue { get; }

	public SyrotecKeepAliveManager SyrotecKeepAliveManager { get; }

	/// <summary>
	/// Initialized at declaration, so the list exists before the constructor adds to it. Each entry
	/// is the same instance that its own property returns.
	/// </summary>
	internal List<IPortableProductManager> Managers { get; } = new List<IPortableProductManager>();
	public SyrotecDiagnosticsManager Diagnostics { get; }

	public SyrotecEarbudPlacementManager EarbudPlacement { get; }

	/// <summary>
	/// The product is handed to both software-update managers while they are being created.
	/// </summary>
	internal SyrotecProductManagers(
			SyrotecAndBaldwinProductBase product,
			ITinyMessengerHub tinyMessengerHub,
			IFirmwareUpdateFactory firmwareFactory,
			Lazy<IRadioService> radioService,
			IInfoCenterService infoCenterService,
			INetRadioClient netRadioClient,
			Lazy<Cloud.IRepository> repository,
			IAppManagers appManagers,
			ProductInfo? productInfo,
			ProductType? productType)
	{
		// Logged once per construction, before any manager exists.
		_logger.Info("Create managers");

		// Each line assigns the property and adds that same instance in one expression. Reordering
		// these lines changes the order in which loops over Managers visit the managers.
		Managers.Add(Volume = new PortableAudioProductVolumeManager());
		Managers.Add(OneTouch = new PortableAudioOneTouchManager(tinyMessengerHub));
		Managers.Add(ToneTouch = new SyrotecToneTouchManager(tinyMessengerHub));
		Managers.Add(StereoPairing = new SyrotecStereoPairingManager(tinyMessengerHub, productInfo, productType));
		// Kept in a local of the concrete type. Assigning through the interface-typed property
		// inside Add would give the expression the interface type, so the local is what goes into
		// the list.
		var backgroundSoftwareUpdateManager = new SyrotecBackgroundSoftwareUpdateManager(product, firmwareFactory, tinyMessengerHub, appManagers.SessionManager, appManagers.ProductList);
		SyrotecBackgroundSoftwareUpdate = backgroundSoftwareUpdateManager;
		Managers.Add(backgroundSoftwareUpdateManager);
		// Both software-update managers get the product and the firmware factory; this one also
		// takes the account manager, product info and product type.
		Managers.Add(SoftwareUpdate = new PortableAudioSoftwareUpdateManager(product, productInfo, firmwareFactory, tinyMessengerHub, appManagers.Account, productType));
		Managers.Add(BluetoothPairing = new PortableBluetoothPairingManager());
		Managers.Add(DeviceInfo = new SyrotecAudioDeviceInfoManager(tinyMessengerHub, productInfo));
		Managers.Add(AncTransparency = new SyrotecAncTransparencyManager());
		// Playback and NewPlayback both receive the radio service, info-center service and
		// net-radio client.
		Managers.Add(Playback = new SyrotecPlaybackManager(tinyMessengerHub, radioService, infoCenterService, netRadioClient));
		Managers.Add(PowerStandBy = new SyrotecAudioPowerManager());
		Managers.Add(Xbox = new SyrotecXboxManager());
		Managers.Add(VoicePrompt = new BaldwinVoicePromptManager(productInfo));
		Managers.Add(Power = new SyrotecPowerManager());
		Managers.Add(BatteryManager = new SyrotecBatteryManager());
		Managers.Add(TroubleShooting = new BaldwinTroubleshootManager());
		Managers.Add(VoiceAssistant = new BaldwinAudioVoiceAssistantManager());
		Managers.Add(Microphone = new BaldwinMicrophoneManager());
		Managers.Add(GestureConfig = new SyrotecButtonConfigManager());
		Managers.Add(WearDetection = new SyrotecWearDetectionManager());
		Managers.Add(Equalizer = new SyrotecEqualizerManager());
		// The repository is passed still lazy, so creating this manager does not create the
		// repository.
		Managers.Add(Ownership = new BaldwinOwnershipManager(productInfo, repository));
		Managers.Add(Analytics = new SyrotecAnalyticsManager(productInfo));
		Managers.Add(DualMode = new SyrotecDualModeManager());
		Managers.Add(Peripherals = new BaldwinDeviceHistoryManager(productInfo));
		Managers.Add(SyrotecBluetoothDevicesManager = new SyrotecBluetoothDeviceManager(productInfo));
		Managers.Add(SyrotecCasePairingManager = new SyrotecCasePairingManager());
		Managers.Add(GestureConfigManager = new SyrotecGestureCustomisationManager(productInfo));
		Managers.Add(SpatialAudio = new SyrotecSpatialAudioManager());
		Managers.Add(MachineLearningPerformanceMonitor = new BaldwinMLPerformanceManager());
		Managers.Add(SyrotecAuthInfoManager = new SyrotecAudioProductAuthenticityInfoManager());
		Managers.Add(EarbudPlacement = new SyrotecEarbudPlacementManager());
		// Takes the widest set of dependencies of any manager here, including all of appManagers.
		Managers.Add(NewPlayback = new BaldwinNewProductPlaybackManager(productInfo, productType, tinyMessengerHub, infoCenterService, radioService, netRadioClient, appManagers));
		Managers.Add(SyrotecKeepAliveManager = new SyrotecKeepAliveManager(productInfo, appManagers));
		// Added last, so loops over Managers reach Diagnostics after every other manager.
		Managers.Add(Diagnostics = new SyrotecDiagnosticsManager());

		// Not added to Managers, so any loop over that list skips the play queue; it is reachable
		// only through the PlayQueue property.
		PlayQueue = new TelveRoerPlayQueueManager();
	}
}
