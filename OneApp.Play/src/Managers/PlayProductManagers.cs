/*
 * Builds and owns the feature managers for one Play product. The constructor creates each manager
 * from the shared services and ProductInfo, exposes it through a typed property and adds it to
 * _managers. That list's order is the order in which LoadManagersAsync loads the managers and
 * DisposeManagers disposes them. Callers construct the object, load it with a BLE product through
 * LoadManagersAsync, and release it through DisposeManagers.
 */
using OneApp.Core.Interfaces;
using OneApp.Core.Interfaces.Managers;
using OneApp.Core.Interfaces.Product;
using OneApp.Core.Interfaces.Services;
using OneApp.Core.Models.Product;
using OneApp.Logging;
using OneApp.Play.Api.Prompts;
using OneApp.Play.Managers.Anc;
using OneApp.Play.Managers.Battery;
using OneApp.Play.Managers.HardwareUI;
using OneApp.Play.Managers.PanicLog;
using OneApp.Play.Managers.Peripherals;
using OneApp.Play.Managers.Playback;
using OneApp.Play.Managers.Power;
using OneApp.Play.Managers.ProofOfOwnership;
using OneApp.Play.Managers.ToneTouch;
using OneApp.Play.Managers.VoiceAssistant;
using OneApp.SharedPortableAudio.Interfaces;
using OneApp.SharedPortableAudio.Interfaces.DFU;
using OneApp.SharedPortableAudio.Managers;
using OneApp.Sources.Radio.Clients;
using OneApp.Sources.Radio.Interfaces;

namespace OneApp.Play.Managers;

public class PlayProductManagers
{
	readonly IAppManagers _appManagers;
	readonly ILogger _logger = LoggerFactory.CreateLogger("PlayProductManagers");
	/// <summary>
	/// Each of the twenty managers built in the constructor is added here once; a manager created
	/// but not added would be neither loaded nor disposed.
	/// </summary>
	readonly List<IPortableProductManager> _managers = new();

	public PlayProductManagers(
		IAppManagers appManagers,
		ITinyMessengerHub tinyMessengerHub,
		Lazy<IRadioService> radioService,
		IInfoCenterService infoCenterService,
		INetRadioClient netRadioClient,
		IFirmwareUpdateFactory firmwareFactory,
		IPortableProduct portableProduct,
		ProductInfo productInfo,
		string userId,
		ProductType productType)
	{
		_appManagers = appManagers;

		// Added first, but LoadManagersAsync skips it, so this list only serves to dispose it.
		ProofOfOwnership = new PlayProofOfOwnershipManager(productInfo, tinyMessengerHub, userId, productType);
		_managers.Add(ProofOfOwnership);

		HardwareUI = new PlayHardwareUIManager(productInfo, productType);
		_managers.Add(HardwareUI);

		DeviceInfo = new PlayAudioDeviceInfoManager(tinyMessengerHub, productInfo);
		_managers.Add(DeviceInfo);

		AudioPlayback = new PlayPlaybackManager(tinyMessengerHub, radioService, infoCenterService, netRadioClient);
		_managers.Add(AudioPlayback);

		// Kept in a local so the concrete instance goes into the list while the property exposes
		// only INewProductPlaybackManager.
		var newProductPlay = new PortableAudioNewProductPlaybackManager(productInfo, tinyMessengerHub, radioService, infoCenterService, netRadioClient);
		_managers.Add(newProductPlay);
		NewAudioPlayback = newProductPlay;

		Volume = new PortableAudioProductVolumeManager();
		_managers.Add(Volume);

		OneTouch = new PortableAudioOneTouchManager(tinyMessengerHub);
		_managers.Add(OneTouch);

		StereoPair = new PortableAudioStereoPairingManager(tinyMessengerHub, productInfo, productType);
		_managers.Add(StereoPair);

		// The only manager given the IPortableProduct and the account manager at construction; the
		// others see a product only when LoadManagersAsync passes one.
		SoftwareUpdate = new PortableAudioSoftwareUpdateManager(portableProduct, productInfo, firmwareFactory, tinyMessengerHub, _appManagers.Account, productType);
		_managers.Add(SoftwareUpdate);

		ToneTouch = new PlayToneTouchManager(tinyMessengerHub);
		_managers.Add(ToneTouch);
		PlayAncTransparency = new PlayAudioAncManager();
		_managers.Add(PlayAncTransparency);

		PowerStandBy = new PlayAudioPowerManager();
		_managers.Add(PowerStandBy);

		VoiceAssistant = new PlayVoiceAssistantManager();
		_managers.Add(VoiceAssistant);

		BluetoothPairing = new PortableBluetoothPairingManager();
		_managers.Add(BluetoothPairing);

		AncPresets = new PlayAncPresetManager();
		_managers.Add(AncPresets);

		// Takes the ProductControlManager from IAppManagers; it is a separate instance from the
		// PlayAudioAncManager exposed as PlayAncTransparency.
		AncTransparency = new PlayAncTransparencyManager(productInfo, appManagers.ProductControlManager);
		_managers.Add(AncTransparency);

		PanicLogManager = new PanicLogManager(productInfo);
		_managers.Add(PanicLogManager);

		EventsSoundManager = new PlayAudioPromptsManager(productInfo, productType);
		_managers.Add(EventsSoundManager);

		Battery = new PlayBatteryManager();
		_managers.Add(Battery);

		Peripherals = new PlayPeripheralDeviceManager(productInfo, productType);
		_managers.Add(Peripherals);
	}

	public PlayAudioDeviceInfoManager DeviceInfo { get; }

	public PlayPlaybackManager AudioPlayback { get; }

	public INewProductPlaybackManager NewAudioPlayback { get; }

	public PortableAudioProductVolumeManager Volume { get; }

	public PortableAudioOneTouchManager OneTouch { get; }

	public PortableAudioStereoPairingManager StereoPair { get; }

	public PortableAudioSoftwareUpdateManager SoftwareUpdate { get; }

	public PlayToneTouchManager ToneTouch { get; }

	public PlayAudioAncManager PlayAncTransparency { get; }

	public PlayAudioPowerManager PowerStandBy { get; }

	public PlayVoiceAssistantManager VoiceAssistant { get; }

	public PortableBluetoothPairingManager BluetoothPairing { get; }

	public PlayAncPresetManager AncPresets { get; }

	public PlayAncTransparencyManager AncTransparency { get; }

	public PlayProofOfOwnershipManager ProofOfOwnership { get; }

	public PlayHardwareUIManager HardwareUI { get; }

	public PanicLogManager PanicLogManager { get; }

	public PlayAudioPromptsManager EventsSoundManager { get; }

	public PlayPeripheralDeviceManager Peripherals { get; }

	public PlayBatteryManager Battery { get; }

	/// <summary>
	/// Loads one manager at a time in list order, awaiting each before starting the next. A null
	/// product loads nothing. An exception from one load ends the loop and leaves later managers
	/// unloaded.
	/// </summary>
	public async Task LoadManagersAsync(IBlePortableAudioProduct product)
	{
		if (product != null)
		{
			foreach (var manager in _managers)
			{
				if (manager is PlayProofOfOwnershipManager)
				{
					continue;
				}

				_logger.Debug(() => "Loading manager: " + manager.GetType().Name);
				await manager.LegacyLoadWithProductAsync(product);
			}
		}
	}

	/// <summary>
	/// Disposes only managers that implement IDisposable, including ProofOfOwnership even though it
	/// is never loaded here. The list is not cleared, so a second call reaches the same instances
	/// again.
	/// </summary>
	public void DisposeManagers()
	{
		foreach (var manager in _managers)
		{
			if (manager is IDisposable disposable)
			{
				disposable.Dispose();
			}
		}
	}
}
