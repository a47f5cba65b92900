/*
 * Manages one case, matched to its product by serial, on top of the shared BLE discovery list. The
 * constructor builds the SyrotecCaseAppProduct that owns the case's connection manager and
 * subscribes to the discovery manager's CaseDiscovered event; Dispose removes that subscription
 * and disposes the product. Connecting is driven by the caller: ConnectToDiscoveredCaseIfAnyAsync
 * looks up the discovered case, runs the connection, stores the result, invokes
 * ConnectionFinishedCallback and publishes a BleConnectionProcessResultMessage. The discovery
 * event handler only logs and never starts a connection.
 */
using Plugin.BLE;
using Plugin.BLE.Abstractions;
using Plugin.BLE.Abstractions.Contracts;
using Plugin.BLE.Abstractions.Exceptions;
using OneApp.Syrotec.Managers.Case.Connection;
using OneApp.Syrotec.Models.Exceptions;
using OneApp.Core.Interfaces;
using OneApp.Core.Interfaces.Services;
using OneApp.Core.Models.Ble;
using OneApp.Core.Models.Problem;
using OneApp.Logging;
using OneApp.SharedPlatforms.Exceptions.Ble;
using OneApp.SharedPlatforms.Extensions;
using OneApp.SharedPlatforms.Interfaces.Discovery;
using OneApp.SharedPlatforms.Interfaces.Product;
using System.Text;
using OneApp.Utilities.Exceptions;
using OneApp.Core.Interfaces.Product;
using OneApp.Core.Models.DeviceInfo;
using OneApp.SharedPortableAudio.Interfaces.DFU;
using OneApp.Cloud;
using OneApp.Core.Models.Product;
using OneApp.Utilities.Threading;
using OneApp.Core.Interfaces.Managers.ABToggles;
using OneApp.Core.Models.Messaging.Connection;
using OneApp.Core.Models.Strings;
using OneApp.Core.Models.Messaging.Problem;
using OneApp.Core.Models.UserInteraction;
using OneApp.Core.Interfaces.Problem;
using OneApp.Core.Interfaces.Managers;

namespace OneApp.Syrotec.Managers.Case;

/// <summary>
/// Common manager for case related information
/// Case specific logic should not be here utilize the <see cref="SyrotecCaseBleManager"/> for case specific logic
/// </summary>
public interface ISyrotecProductCaseManager : IDisposable
{
	/// <summary>
	/// Interface to interact with case, like checking product information, and connection status, all BLE interaction should use the underlying SyrotecBleCaseProduct
	/// </summary>
	IProductCase ProductCase { get; }

	/// <summary>
	/// The concrete case product; ProductCase exposes the same instance through IProductCase.
	/// </summary>
	SyrotecCaseAppProduct SyrotecProductCase { get; }

	/// <summary>
	/// Result of the last attempt made by ConnectToDiscoveredCaseIfAnyAsync, or OtherError if that
	/// attempt threw.
	/// </summary>
	ConnectionResultsEnum LatestConnectionResult { get; }

	bool IsCaseDiscovered();

	string GetCaseDebuggingInformation();

	/// <summary>
	/// Does nothing when the case is not in the discovered list; otherwise connects and reports the
	/// result through LatestConnectionResult, ConnectionFinishedCallback and the messenger hub.
	/// </summary>
	Task ConnectToDiscoveredCaseIfAnyAsync();

	/// <summary>
	/// Invoked with the result after each completed attempt. It is not invoked when no case was
	/// discovered or when the attempt threw.
	/// </summary>
	Action<ConnectionResultsEnum>? ConnectionFinishedCallback { get; set; }

	bool IsTryingToFindAndConnectToCase { get; }

	IRalvinexCaseBleProduct? DiscoveredCase { get; }
}

public class SyrotecProductCaseManager : ISyrotecProductCaseManager
{
	private readonly IBleDiscoveryManager _bleDiscoveryManager;
	private readonly ITinyMessengerHub _tinyMessengerHub;
	/// <summary>
	/// Serial of the product that owns the case; every case lookup matches discovered cases against
	/// it.
	/// </summary>
	private readonly string _productWithCaseSerial;

	public SyrotecProductCaseManager(
		string productWithCaseSerial,
		IBleDiscoveryManager bleDiscoveryManager,
		CoreDeviceInformation deviceInformation,
		ICloudFirmwareChecker cloudFirmwareChecker,
		IFirmwareUpdateFactory firmwareUpdateFactory,
		IABToggleManager abToggleManager,
		ITinyMessengerHub tinyMessengerHub,
		IRepository repository,
		IAppContentClient appContentClient,
		ProductType productType,
		ProductInfo productInfo,
		IAppManagers appManagers)
	{
		_bleDiscoveryManager = bleDiscoveryManager;
		_tinyMessengerHub = tinyMessengerHub;
		_productWithCaseSerial = productWithCaseSerial;
		SyrotecProductCase = new SyrotecCaseAppProduct(
			bleDiscoveryManager,
			productWithCaseSerial,
			cloudFirmwareChecker,
			firmwareUpdateFactory,
			abToggleManager,
			repository,
			appContentClient,
			deviceInformation,
			productType,
			productInfo,
			appManagers);
		// Removed in Dispose; until then the discovery manager holds a reference to this manager.
		_bleDiscoveryManager.CaseDiscovered += OnCaseDiscovered;
	}

	public IProductCase ProductCase => SyrotecProductCase;

	public SyrotecCaseAppProduct SyrotecProductCase { get; }

	/// <summary>
	/// Keeps the enum's default value until the first attempt completes or throws.
	/// </summary>
	public ConnectionResultsEnum LatestConnectionResult { get; private set; }

	public Action<ConnectionResultsEnum>? ConnectionFinishedCallback { get; set; }

	public bool IsTryingToFindAndConnectToCase { get; private set; } = false;

	/// <summary>
	/// First discovered case whose serial matches, or null when none is found; it is evaluated
	/// again on every read.
	/// </summary>
	public IRalvinexCaseBleProduct? DiscoveredCase => _bleDiscoveryManager.DiscoveredCaseProducts.FirstOrDefault(x => x.Serial == _productWithCaseSerial);

	public void Dispose()
	{
		Unfinished.DE16.TODO("Retrying setup tasks, will create more products, but never dispose old ones... do we need to create new ones?");
		_bleDiscoveryManager.CaseDiscovered -= OnCaseDiscovered;

		// Disposes the product built in the constructor; ProductCase and SyrotecProductCase are
		// the same object.
		ProductCase.Dispose();
	}

	public bool IsCaseDiscovered()
	{
		return _bleDiscoveryManager.DiscoveredCaseProducts.Any(x => x.Serial == _productWithCaseSerial);
	}

	public string GetCaseDebuggingInformation()
	{
		StringBuilder stringBuilder = new();
		stringBuilder.AppendLine($"IsDiscovered: {IsCaseDiscovered()}");
		// Reads the platform adapter's connected devices instead of the discovery list, so the two
		// lines can disagree, e.g. a case can be discovered but not connected.
		stringBuilder.AppendLine($"IsDeviceConnected: {CrossBluetoothLE.Current.Adapter.ConnectedDevices.Any(x => x.GetSerial() == _productWithCaseSerial && x.IsCase())}");
		return stringBuilder.ToString();
	}

	public async Task ConnectToDiscoveredCaseIfAnyAsync()
	{
		await SetupProductCaseIfAnyAsync();
	}

	private void OnCaseDiscovered(object? sender, IRalvinexCaseBleProduct caseBleProduct)
	{
		try
		{
			// Checks the discovery list for this manager's serial, not the case passed in the
			// event.
			if (!IsCaseDiscovered())
			{
				return;
			}

			_logger.Info($"Case discovered {caseBleProduct.BLEName}, isConnected={caseBleProduct.IsBleConnected}");
		}
		catch (Exception ex)
		{
			_logger.Error(ex, "Failed to setup case when discovered");
		}
	}

	private async Task SetupProductCaseIfAnyAsync()
	{
		try
		{
			// Set before the lookup and cleared in finally, so it returns to false on every exit:
			// the early return, success and exceptions.
			IsTryingToFindAndConnectToCase = true;
			var discoveredCase = DiscoveredCase;
			if (discoveredCase == null)
			{
				return;
			}

			// The result is stored before the callback runs, so a callback that reads
			// LatestConnectionResult sees the new value.
			var connectionResult = await SyrotecProductCase.SyrotecCaseConnectionManager.ConnectAndWaitForResultAsync(discoveredCase);
			LatestConnectionResult = connectionResult;
			ConnectionFinishedCallback?.Invoke(connectionResult);
			if (connectionResult.DidFail())
			{
				_logger.Info($"Failed to connect to BLE product case; connectionResult={connectionResult}");
			}
			else
			{
				_logger.Info("Connected to the case successfully");
			}

			// The device fields are read null-conditionally; with no SyrotecRalvinexDevice the
			// message carries a null name and serial and IsCase false.
			_tinyMessengerHub.Publish(new BleConnectionProcessResultMessage(
				SyrotecProductCase.SyrotecRalvinexDevice?.BLEName,
				SyrotecProductCase.SyrotecRalvinexDevice?.Serial,
				SyrotecProductCase.SyrotecRalvinexDevice?.IsCase() == true,
				connectionResult));
		}
		catch (Exception ex)
		{
			// Records the failure and rethrows, so the caller still gets the exception while
			// LatestConnectionResult reads OtherError; the callback and the message are skipped.
			LatestConnectionResult = ConnectionResultsEnum.OtherError;
			_logger.Error(ex, "Failed setting up case");
			throw;
		}
		finally
		{
			IsTryingToFindAndConnectToCase = false;
		}
	}

	private static readonly ILogger _logger = LoggerFactory.CreateLogger(nameof(SyrotecProductCaseManager));
}
