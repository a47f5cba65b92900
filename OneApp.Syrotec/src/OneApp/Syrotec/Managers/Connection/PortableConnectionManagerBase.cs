/*
 * Shared base for BLE connection managers of portable products. Subclasses supply how to find
 * their product among discovered devices and what to do on disconnect, while the base drives
 * connecting and reacts to adapter events. Connection state lives in one PortableConnection. The
 * observable methods start work in the background and return its IsConnectedAndReadySubject; the
 * awaitable methods run one at a time behind an async lock, waiting up to 10 seconds for it.
 * Disconnect and Bluetooth-off events are filtered to the connected device, passed to the subclass
 * hook, then to HandleLostConnection.
 */
#nullable enable

using Plugin.BLE;
using Plugin.BLE.Abstractions;
using Plugin.BLE.Abstractions.Contracts;
using Plugin.BLE.Abstractions.EventArgs;
using Plugin.BLE.Abstractions.Exceptions;
using OneApp.Core.Models.Ble;
using OneApp.Core.Models.Networking;
using OneApp.Logging;
using OneApp.SharedPlatforms.Extensions;
using OneApp.SharedPlatforms.Interfaces.Ble;
using OneApp.SharedPlatforms.Interfaces.Discovery;
using OneApp.SharedPortableAudio.Interfaces.Connection;
using OneApp.SharedPortableAudio.Models;
using OneApp.Utilities.Exceptions;
using OneApp.Utilities.Threading;
using OneApp.Core.Interfaces.Product;
using OneApp.Core.Models.DeviceInfo;
using OneApp.Utilities.Time;

namespace OneApp.Syrotec.Managers.Connection;

public abstract class PortableConnectionManagerBase : IProductConnectionManager, IDisposable, IObservableProductConnector, INewPortableProductConnector, IPortableProductConnector
{
	private readonly ILogger _logger;
	private readonly IBluetoothLE _ble;

	protected IBleDiscoveryManager BleDiscoveryManager { get; }
	/// <summary>
	/// Built in the constructor with 1000 and 10 and with DoGetDiscoveredProductPoll as its poll
	/// action; the extended path passes 1000 and 120 for a single call.
	/// </summary>
	protected ResultPoller<IBleProduct> LookForDiscoveredProductResultPoller { get; }

	private readonly PortableConnection _currentPortableConnection;

	/// <summary>
	/// Set by ExtendNextDiscoverAndConnectionTimeout and cleared after the next extended poll
	/// returns, so it affects only one Connect.
	/// </summary>
	public bool IsExtendingDiscoverAndConnectionTimeout { get; private set; }

	public IBleProduct? ConnectedBleProduct => _currentPortableConnection.ConnectedBleProduct;

	public bool IsConnected => _currentPortableConnection.IsConnectedAndReady;

	public AppBleBondStatus BondStatus => _currentPortableConnection.BondStatus;

	public bool IsInProgressOfConnecting => _currentPortableConnection.IsInProgressOfConnecting;

	public ConnectionResultsEnum LatestConnectionResult => _currentPortableConnection.LatestConnectionResult;


	protected PortableConnectionManagerBase(
		IBleDiscoveryManager bleDiscoveryManager,
		CoreDeviceInformation deviceInformation,
		IBluetoothLE ble,
		Action supplyManagersWithBleProductCallback,
		string ownerName = "")
	{
		BleDiscoveryManager = bleDiscoveryManager;
		_ble = ble;
		// The logger name includes the owner name, so lines from different managers can be told
		// apart.
		_logger = LoggerFactory.CreateLogger($"{nameof(PortableConnectionManagerBase)}+{ownerName}");

		_currentPortableConnection = new PortableConnection(deviceInformation, ble, supplyManagersWithBleProductCallback, ownerName);

		LookForDiscoveredProductResultPoller = new ResultPoller<IBleProduct>(1000, 10, DoGetDiscoveredProductPoll);

		_ble.Adapter.DeviceDisconnected += OnDeviceDisconnectedIntentionally;
		_ble.Adapter.DeviceConnectionLost += OnDeviceDisconnectedUnintentionally;
		// State changes come from CrossBluetoothLE.Current, not the injected adapter; Dispose
		// removes the handler from the same source.
		CrossBluetoothLE.Current.StateChanged += OnBluetoothStateChanged;
	}

	/// <summary>
	/// Returns this manager's product if it is in the discovered list, otherwise null. It is called
	/// on each poll and by the parameterless ConnectAndWaitForResultAsync.
	/// </summary>
	protected abstract IBleProduct? GetDiscoveredProductIfAny();

	/// <summary>
	/// Called only for the device that is currently connected, and before the connection's
	/// lost-connection handling.
	/// </summary>
	protected abstract void OnDeviceDisconnected(IDevice device, bool isIntentionally);


	/// <summary>
	/// Reports the current connection state of the product.
	/// </summary>
	/// <returns><see langword="true"/> if the product is connected and ready; otherwise,
	/// <see langword="false"/>.</returns>
	public Task<bool> PingAsync(bool updateConnectionStatus = false)
	{
		return Task.FromResult(IsConnected);
	}

	/// <summary>
	/// Unsubscribes from the Bluetooth adapter and state events.
	/// </summary>
	public void Dispose()
	{
		_ble.Adapter.DeviceDisconnected -= OnDeviceDisconnectedIntentionally;
		_ble.Adapter.DeviceConnectionLost -= OnDeviceDisconnectedUnintentionally;
		CrossBluetoothLE.Current.StateChanged -= OnBluetoothStateChanged;
	}


	public IObservable<bool> Connect(in CancellationToken token = default, bool isSelected = false)
	{
		Unfinished.DE16.TODO("What we if do many connects simultaneously - we need maybe to test this - or use a lock or wait same task?");

		// When already connected, the subject is returned and no poll starts.
		if (IsConnected)
		{
			_logger.Debug(() => "We are already connected, so will not try connect again");
			return _currentPortableConnection.IsConnectedAndReadySubject;
		}

		_logger.Debug(() => "Start find and connect to a discovered product if any");
		// Polling and connecting run in the background. The caller watches the outcome through the
		// subject, exceptions are only logged, and this path does not take _connectionAsyncLock.
		BackgroundTask.RunNonBlocking(LoopForDiscoveredProductToConnectToAsync(token), ex =>
		{
			_logger.Error(ex, "Exception occured looping for discovered product to connect to.");
		});

		return _currentPortableConnection.IsConnectedAndReadySubject;
	}

	public IObservable<bool> Disconnect(in CancellationToken token = default, bool force = false)
	{
		_currentPortableConnection.Disconnect(in token, force);
		return _currentPortableConnection.IsConnectedAndReadySubject;
	}

	public IObservable<bool> ListenForConnectionChanges()
	{
		return _currentPortableConnection.IsConnectedAndReadySubject;
	}

	public IObservable<bool> ConnectToBleProduct(IBleProduct bleProduct, in CancellationToken token = default)
	{
		return ConnectToBleProductUsingObservable(bleProduct, in token);
	}

	public void ExtendNextDiscoverAndConnectionTimeout()
	{
		IsExtendingDiscoverAndConnectionTimeout = true;
	}

	public async Task<DisconnectResultsEnum> DisconnectAndWaitForResultAsync(CancellationToken cancellationToken = default)
	{
		// The same lock is used by both ConnectAndWaitForResultAsync overloads, so a disconnect
		// cannot overlap them.
		using (await _connectionAsyncLock.LockAsync(TimeSpan.FromSeconds(10)))
		{
			return await _currentPortableConnection.PerformDisconnectionAsync(cancellationToken);
		}
	}

	public async Task<ConnectionResultsEnum> ConnectAndWaitForResultAsync(CancellationToken cancellationToken = default)
	{
		// The lookup happens before the lock is taken. With nothing discovered it returns
		// TimedOutWaitingForDevice at once without polling, and
		// DidPerformActualConnectionProcesses treats that result as no attempt.
		var discoveredProduct = GetDiscoveredProductIfAny();
		if (discoveredProduct == null)
		{
			return ConnectionResultsEnum.TimedOutWaitingForDevice;
		}
		using (await _connectionAsyncLock.LockAsync(TimeSpan.FromSeconds(10)))
		{
			return await _currentPortableConnection.PerformConnectionAsync(discoveredProduct, true, cancellationToken);
		}
	}

	public async Task<ConnectionResultsEnum> ConnectAndWaitForResultAsync(IBleProduct bleProduct, CancellationToken cancellationToken = default)
	{
		using (await _connectionAsyncLock.LockAsync(TimeSpan.FromSeconds(10)))
		{
			// Connects to the given product without checking the discovered list.
			return await _currentPortableConnection.PerformConnectionAsync(bleProduct, true, cancellationToken);
		}
	}



	private async Task LoopForDiscoveredProductToConnectToAsync(CancellationToken token)
	{
		// A poll already running is only logged; StartPollForResultAsync is still called.
		if (LookForDiscoveredProductResultPoller.IsCounterRunning)
		{
			_logger.Info("Is already polling for discovered products. Will restart.");
		}

		IBleProduct? discoveredProduct;

		if (IsExtendingDiscoverAndConnectionTimeout)
		{
			_logger.Info("Pool for extending amount of time.");
			// Twelve times the default count (120 against 10). The flag is cleared once this poll
			// returns, so the extension is used only once.
			discoveredProduct = await LookForDiscoveredProductResultPoller.StartPollForResultAsync(1000, 120, token);
			IsExtendingDiscoverAndConnectionTimeout = false;
		}
		else
		{
			discoveredProduct = await LookForDiscoveredProductResultPoller.StartPollForResultAsync(token);
		}

		if (discoveredProduct != null)
		{
			_logger.Info("Discovered a product, and will try to connect.");
			// Connects without _connectionAsyncLock, unlike the awaitable connect methods.
			var connectionResult = await _currentPortableConnection.PerformConnectionAsync(discoveredProduct, true, token);
			_logger.Info($"Result when looping for discovered product; {connectionResult}");
		}
		else
		{
			_logger.Info("Did not discover any product");
		}
	}

	/// <summary>
	/// Sets a result only when a product is found, so an empty poll leaves the poller to try again.
	/// </summary>
	private void DoGetDiscoveredProductPoll()
	{
		var discoveredProduct = GetDiscoveredProductIfAny();
		if (discoveredProduct != null)
		{
			LookForDiscoveredProductResultPoller.SetResult(discoveredProduct);
		}
	}

	private IObservable<bool> ConnectToBleProductUsingObservable(IBleProduct bleProduct, in CancellationToken token = default)
	{
		// Starts the connection in the background without the lock and returns the subject at
		// once; failures are only logged.
		BackgroundTask.RunNonBlocking(_currentPortableConnection.PerformConnectionAsync(bleProduct, true, token), (Exception ex) =>
		{
			_logger.Error(ex, "Failed performing connection");
		});
		return _currentPortableConnection.IsConnectedAndReadySubject;
	}

	private void OnDeviceDisconnectedUnintentionally(object? sender, DeviceErrorEventArgs args)
	{
		DeviceDisconnected(args.Device, false);
	}

	private void OnDeviceDisconnectedIntentionally(object? sender, DeviceEventArgs args)
	{
		DeviceDisconnected(args.Device, true);
	}

	private void OnBluetoothStateChanged(object? sender, BluetoothStateChangedArgs e)
	{
		// Only the Off state is handled. It is reported as an unintentional disconnect of the
		// connected device and does nothing when no device is connected.
		if (e.NewState != BluetoothState.Off)
		{
			return;
		}

		var deviceWhichDidDisconnect = ConnectedBleProduct?.Device;
		if (deviceWhichDidDisconnect == null)
		{
			return;
		}

		DeviceDisconnected(deviceWhichDidDisconnect, false);
	}

	private void DeviceDisconnected(IDevice device, bool isIntentionally)
	{
		// Events for other devices are ignored; with no connected product the comparison gives
		// false.
		bool isSameAsConnectedBleProduct = ConnectedBleProduct?.Device?.Equals(device) ?? false;
		if (!isSameAsConnectedBleProduct)
		{
			return;
		}

		_logger.Info($"Lost device connection; intentionally={isIntentionally}");

		// The subclass hook runs before HandleLostConnection updates the connection state.
		OnDeviceDisconnected(device, isIntentionally);
		_currentPortableConnection.HandleLostConnection();
	}

	/// <summary>
	/// These explicit interface members forward to the public ones, so every interface shares one
	/// code path.
	/// </summary>
	IObservable<bool> IPortableProductConnector.ConnectToBleProduct(IBleProduct bleProduct, in CancellationToken token)
	{
		return ConnectToBleProduct(bleProduct, in token);
	}

	IObservable<bool> IObservableProductConnector.Connect(in CancellationToken token, bool isSelected)
	{
		return Connect(in token, isSelected);
	}

	IObservable<bool> IObservableProductConnector.Disconnect(in CancellationToken token, bool force)
	{
		return Disconnect(in token, force);
	}

	/// <summary>
	/// Shared by DisconnectAndWaitForResultAsync and both ConnectAndWaitForResultAsync overloads;
	/// background connects started by Connect or ConnectToBleProduct do not take it.
	/// </summary>
	private readonly AsyncLock _connectionAsyncLock = new AsyncLock();
}
