/*
 * Represents one Syrotec product. The constructor builds a BLE connection manager, a case manager
 * and a background-update connectivity handler, then subscribes to connection state. On each
 * connection change the keep-alive flag is updated first. On connect, the stored software version
 * is refreshed and the portable-audio managers are initialized one by one in the background; on
 * disconnect, each manager is told the connection was lost. Both cases then raise the reachability
 * event, and Dispose stops the update handler and the case manager before the base class tears
 * down the rest.
 */
using OneApp.Syrotec.Interfaces;
using OneApp.Syrotec.Managers.Case;
using OneApp.Syrotec.Managers.Connection;
using OneApp.Syrotec.Managers.SoftwareUpdate;
using OneApp.Syrotec.Models.Product;
using OneApp.Core.Interfaces;
using OneApp.Core.Interfaces.Managers;
using OneApp.Core.Interfaces.Product;
using OneApp.Core.Interfaces.Services;
using OneApp.Core.Managers.Abtoggle;
using OneApp.Core.Models.Common;
using OneApp.Core.Models.DeviceInfo;
using OneApp.Core.Models.Networking;
using OneApp.Core.Models.Product;
using OneApp.Logging;
using OneApp.SharedPlatforms.Interfaces;
using OneApp.SharedPlatforms.Interfaces.Discovery;
using OneApp.SharedPortableAudio.Interfaces;
using OneApp.SharedPortableAudio.Interfaces.DFU;
using OneApp.SharedPortableAudio.Managers;
using OneApp.Sources.Radio.Clients;
using OneApp.Sources.Radio.Interfaces;
using OneApp.Utilities.Threading;
using Plugin.BLE;

namespace OneApp.Syrotec;

public class SyrotecProduct : SyrotecAndBaldwinProductBase, IEquatable<SyrotecProduct>, ISyrotecProduct
{
	private static readonly ILogger _logger = LoggerFactory.CreateLogger(nameof(SyrotecProduct));
	private readonly SyrotecProductBackgroundUpdateConnectivityHandler _portableBackgroundUpdateConnectivityHandler;

	public SyrotecProduct(
			IAppManagers appManagers,
			ITinyMessengerHub tinyMessengerHub,
			Lazy<IRadioService> radioService,
			IInfoCenterService? infoCenterService,
			INetRadioClient netRadioClient,
			CoreDeviceInformation? deviceInformation,
			ProductInfo? productInfo,
			ProductType? productType,
			ICloudFirmwareChecker cloudFirmwareChecker,
			IFirmwareUpdateFactory firmwareFactory,
			IBleDiscoveryManager bleDiscoveryManager,
			Cloud.IAppContentClient appContentClient,
			Lazy<Cloud.IRepository> repository,
			IBackgroundSoftwareUpdateExecutor backgroundSoftwareUpdateExecutor)
			: base(appManagers, tinyMessengerHub, radioService, infoCenterService, netRadioClient, deviceInformation, productInfo, productType, firmwareFactory, bleDiscoveryManager, repository)
	{
		// One instance is assigned to both the base ConnectionManager and the typed private
		// property, so both see the same connection. SupplyManagersWithConnectedBleProduct is
		// handed over as a callback for the connection manager to invoke, not called here.
		ConnectionManager = PortableAudioProductConnectionManager = new PortableAudioProductConnectionManager(
				BleDiscoveryManager,
				DeviceInformation,
				CrossBluetoothLE.Current,
				ProductInfo?.Serial ?? string.Empty,
				SupplyManagersWithConnectedBleProduct);

		// Because of the null-conditional, nothing subscribes if no change stream is returned, and
		// OnConnectionChanged then never runs for this product.
		PortableAudioProductConnectionManager.ListenForConnectionChanges()?.Subscribe(OnConnectionChanged);

		// Unlike the connection manager, this receives the serial as possibly null. Reading
		// repository.Value here forces the lazy repository to be created during construction.
		SyrotecProductCaseManager = new SyrotecProductCaseManager(
				productInfo?.Serial,
				bleDiscoveryManager,
				deviceInformation,
				cloudFirmwareChecker,
				firmwareFactory,
				appManagers.ABToggleManager,
				tinyMessengerHub,
				repository.Value,
				appContentClient,
				productType,
				productInfo,
				appManagers);
		
		// The handler takes the case from SyrotecProductCaseManager, so the case manager must be
		// built first.
		_portableBackgroundUpdateConnectivityHandler = new SyrotecProductBackgroundUpdateConnectivityHandler(
				this,
				backgroundSoftwareUpdateExecutor,
				SyrotecProductCaseManager.ProductCase);
	}

	private PortableAudioProductConnectionManager PortableAudioProductConnectionManager { get; }

	public Managers.Location.ISyrotecEarbudPlacementManager SyrotecEarbudPlacementManager => Managers.EarbudPlacement;

	public Interfaces.ISyrotecCasePairingManager SyrotecCasePairingManager => Managers.SyrotecCasePairingManager;

	public ISyrotecProductSpatialAudioManager SyrotecSpatialAudio => Managers.SpatialAudio;
	
	public SharedPlatforms.Interfaces.ISyrotecKeepAliveManager SyrotecKeepAliveManager => Managers.SyrotecKeepAliveManager;

	public Managers.DeviceInfo.ISyrotecAuthenticityInfoManager SyrotecAuthInfoManager => Managers.SyrotecAuthInfoManager;

	public SharedPlatforms.Interfaces.Software.ISyrotecBackgroundSoftwareUpdateManager SyrotecBackgroundSoftwareUpdate => Managers.SyrotecBackgroundSoftwareUpdate;
	
	public Core.Interfaces.Product.ISyrotecBluetoothDeviceManager SyrotecBluetoothDevicesManager => Managers.SyrotecBluetoothDevicesManager;

	public ISyrotecProductCaseManager SyrotecProductCaseManager { get; }

	public bool Equals(SyrotecProduct? other)
	{
		// Equality rests only on ProductInfo. A product without ProductInfo equals nothing, not
		// even itself, and a null other passes null into ProductInfo.Equals.
		return ProductInfo != null && ProductInfo.Equals(other?.ProductInfo);
	}

	public void ContinueAfterOwnership() { }

	public override void Dispose()
	{
		// The connectivity handler stops first, then the case manager whose case it was given is
		// disposed, and only then does the base class release the rest.
		_portableBackgroundUpdateConnectivityHandler.StopListeningForConnectivityChanges();
		SyrotecProductCaseManager.Dispose();
		
		base.Dispose();
	}

	private void SupplyManagersWithConnectedBleProduct()
	{
		// Returns early if nothing is connected or the connected product is not an
		// IBlePortableAudioProduct. Otherwise each manager deriving from
		// PortableAudioProductManagerBase receives it, and all other managers are skipped.
		IBlePortableAudioProduct? connectedBleProduct = PortableAudioProductConnectionManager.ConnectedBleProduct as IBlePortableAudioProduct;
		if (connectedBleProduct == null)
		{
			return;
		}
		foreach (var manager in Managers.Managers)
		{
			(manager as PortableAudioProductManagerBase)?.SupplyManagersWithBleProduct(connectedBleProduct);
		}
	}

	private void OnConnectionChanged(bool isConnected)
	{
		// The keep-alive flag is set before any other step, on both connect and disconnect.
		SyrotecKeepAliveManager.IsProductConnected = isConnected;
		if (isConnected)
		{
			// Runs synchronously before the background initialization starts, so the version is
			// updated before any manager's InitializeAsync is called.
			UpdateProductInfoOnConnection();
			// The handler returns right away. An exception from a manager's initialization is only
			// logged, and it ends the loop at that manager.
			BackgroundTask.RunNonBlocking(
					InitializeManagersAsync(),
					ex => _logger.Error(ex, "Failed to initialize managers"));
		}
		else
		{
			CleanUpProductManagers();
		}

		// Raised on both connect and disconnect; on connect, manager initialization may still be
		// running.
		RaiseIsReachableChanged(this);
	}

	private void UpdateProductInfoOnConnection()
	{
		if (ProductInfo == null)
		{
			return;
		}
		
		// A null or empty version from the connected product leaves the stored SoftwareVersion
		// unchanged.
		var connectedSoftwareVersion = GetPortableProduct()?.SoftwareVersion;
		if (!string.IsNullOrEmpty(connectedSoftwareVersion))
		{
			ProductInfo.SoftwareVersion = connectedSoftwareVersion;
		}
	}

	private async Task InitializeManagersAsync()
	{
		// Managers initialize one at a time in list order, and IsConnected is checked before each
		// one. For example, if the link drops while the second manager is initializing, that call
		// still finishes, the check before the third fails and the loop stops. The remaining
		// managers stay uninitialized.
		foreach (var manager in Managers.Managers)
		{
			if (manager is PortableAudioProductManagerBase managerBase)
			{
				if (IsConnected)
				{
					await managerBase.InitializeAsync();
				}
				else
				{
					_logger.Info("Abort initializing managers, since we are not longer connected");
					break;
				}
			}
		}
	}

	private void CleanUpProductManagers()
	{
		// Unlike initialization, every PortableAudioProductManagerBase gets LostConnection, with
		// no connection check and no early exit.
		foreach (var manager in Managers.Managers)
		{
			(manager as PortableAudioProductManagerBase)?.LostConnection();
		}
	}
}
