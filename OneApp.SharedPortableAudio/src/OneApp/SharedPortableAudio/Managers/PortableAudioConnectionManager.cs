using System;
using System.Linq;
using System.Reactive.Linq;
using System.Reactive.Subjects;
using System.Threading;
using System.Threading.Tasks;
using OneApp.Core.Interfaces;
using OneApp.Core.Interfaces.Product;
using OneApp.Core.Interfaces.Services;
using OneApp.Core.Models.Ble;
using OneApp.Core.Models.Messaging.Connection;
using OneApp.Logging;
using OneApp.SharedPlatforms.Helpers.Connection;
using OneApp.SharedPlatforms.Interfaces.Ble;
using OneApp.SharedPlatforms.Interfaces.Discovery;
using OneApp.SharedPortableAudio.Interfaces;
using OneApp.SharedPortableAudio.Interfaces.Connection;
using OneApp.Utilities.Threading;
using Plugin.BLE;
using Plugin.BLE.Abstractions.EventArgs;

namespace OneApp.SharedPortableAudio.Managers;

/// <summary>
/// Connection manager of the older portable products (Baldwin and Play): finds the product among
/// the BLE-discovered ones by its serial, connects its device, keeps the link in the app's
/// connection pool and hands the connected device to the product, which then builds its BLE
/// product. A product that is not the selected one is only connected while the pool has room.
/// As a portable connector (a software update's) its connected BLE product is the product's own.
/// </summary>
public class PortableAudioConnectionManager : IProductConnectionManager, IPortableProductConnector
{
    private readonly ILogger _logger;
    private readonly IProduct _product;
    private readonly IConnectionPool _connectionPool;
    private readonly IBleDiscoveryManager _bleDiscoveryManager;
    private readonly ITinyMessengerHub _tinyMessengerHub;
    private readonly IRalvinexBleAdapter _ralvinexBleAdapter;
    private readonly BehaviorSubject<bool> _isConnectedSubject = new(false);
    private readonly AsyncLock _connectLock = new();
    private BleConnection? _connection;

    public PortableAudioConnectionManager(
        IProduct product,
        IConnectionPool connectionPool,
        IBleDiscoveryManager bleDiscoveryManager,
        ITinyMessengerHub tinyMessengerHub,
        IRalvinexBleAdapter ralvinexBleAdapter)
    {
        _product = product;
        _connectionPool = connectionPool;
        _bleDiscoveryManager = bleDiscoveryManager;
        _tinyMessengerHub = tinyMessengerHub;
        _ralvinexBleAdapter = ralvinexBleAdapter;
        _logger = LoggerFactory.CreateLogger($"{nameof(PortableAudioConnectionManager)}[serial={Serial}]");

        CrossBluetoothLE.Current.Adapter.DeviceDisconnected += OnDeviceDisconnected;
        CrossBluetoothLE.Current.Adapter.DeviceConnectionLost += OnDeviceDisconnected;
    }

    /// <summary>
    /// True once a connected device has been handed to the product; stays true after a disconnect.
    /// </summary>
    public bool HasBeenInitialized { get; private set; }

    public bool IsConnected => _isConnectedSubject.Value;

    private string? Serial => _product.ProductInfo?.Serial;

    public IBleProduct? ConnectedBleProduct => (_product as IPortableProduct)?.GetPortableProduct();

    /// <summary>Connects the product (the one being worked on, so as the selected one) whose BLE product that is.</summary>
    public IObservable<bool> ConnectToBleProduct(IBleProduct bleProduct, in CancellationToken token = default) => Connect(token, true);

    public Task<bool> PingAsync(bool updateConnectionStatus = false)
    {
        return Task.FromResult(IsConnected);
    }

    /// <summary>
    /// Returns the connection state observable at once; the connect runs in the background and
    /// reports through it.
    /// </summary>
    public IObservable<bool> Connect(in CancellationToken token = default, bool isSelected = false)
    {
        var cancellationToken = token;
        BackgroundTask.RunNonBlocking(ConnectAsync(isSelected, cancellationToken), ex => _logger.Error(ex, "Failed connecting"));
        return _isConnectedSubject;
    }

    public IObservable<bool> Disconnect(in CancellationToken token = default, bool force = false)
    {
        BackgroundTask.RunNonBlocking(DisconnectAsync(), ex => _logger.Error(ex, "Failed disconnecting"));
        return _isConnectedSubject;
    }

    /// <summary>
    /// Changes only: the current state is not replayed on subscribing, so a product that
    /// subscribes while already holding its BLE product does not take the initial false as a
    /// disconnect.
    /// </summary>
    public IObservable<bool> ListenForConnectionChanges()
    {
        return _isConnectedSubject.Skip(1).DistinctUntilChanged();
    }

    public void Dispose()
    {
        CrossBluetoothLE.Current.Adapter.DeviceDisconnected -= OnDeviceDisconnected;
        CrossBluetoothLE.Current.Adapter.DeviceConnectionLost -= OnDeviceDisconnected;
    }

    private async Task ConnectAsync(bool isSelected, CancellationToken token)
    {
        using (await _connectLock.LockAsync())
        {
            if (IsConnected)
            {
                _isConnectedSubject.OnNext(true);
                return;
            }

            IBleProduct? discovered = _bleDiscoveryManager.AllDiscoveredProducts.FirstOrDefault(p => p.Serial == Serial);
            if (discovered == null)
            {
                _logger.Info("The product is not among the discovered products");
                Report(null, ConnectionResultsEnum.NoBleProductToConnect);
                return;
            }

            if (!isSelected && _connectionPool.FreeSpaces <= 0)
            {
                _logger.Info("No free place in the connection pool for a product that is not selected");
                Report(discovered, ConnectionResultsEnum.None);
                return;
            }

            var device = await discovered.ConnectAsync(_ => true, token);
            if (device == null)
            {
                Report(discovered, ConnectionResultsEnum.ConnectToDeviceFailedError);
                return;
            }

            _connection = _connectionPool.AddToPool(new BleConnection(device));
            if (_product is ILegacyPortableProduct legacyProduct)
            {
                await legacyProduct.SetupPortableAudioProductAsync(device);
            }

            HasBeenInitialized = true;
            Report(discovered, ConnectionResultsEnum.Success);
        }
    }

    private async Task DisconnectAsync()
    {
        var connection = _connection;
        if (connection == null)
        {
            _isConnectedSubject.OnNext(false);
            return;
        }

        await _ralvinexBleAdapter.DisconnectAsync(connection.Device);
        LoseConnection();
    }

    private void Report(IBleProduct? discovered, ConnectionResultsEnum result)
    {
        _tinyMessengerHub.Publish(new BleConnectionProcessResultMessage(discovered?.BLEName, Serial, false, result));
        _isConnectedSubject.OnNext(result == ConnectionResultsEnum.Success);
    }

    private void OnDeviceDisconnected(object? sender, DeviceEventArgs args)
    {
        // Only the device this manager connected counts.
        if (_connection != null && args.Device?.Id.ToString() == _connection.Uuid)
        {
            _logger.Info("Lost the connection to the device");
            LoseConnection();
        }
    }

    private void LoseConnection()
    {
        if (_connection != null)
        {
            _connectionPool.RemoveFromPool(_connection);
            _connection = null;
        }

        _isConnectedSubject.OnNext(false);
    }
}
