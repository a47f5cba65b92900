/*
 * Connects automatically to portable audio products as Bluetooth LE discovery reports them, once
 * StartPeriodicProductConnection has subscribed to the discovery event. Each discovery is matched
 * against the product manager's known portable products, and cases, unknown products and already
 * connected products are skipped. Matches then pass through a shared async lock, so connect
 * attempts run one at a time. A failed attempt is handed to a failure history, which also blocks
 * later retries of that product and raises the pairing-mode event exposed here.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Threading.Tasks;
using OneApp.Syrotec.Extensions;
using OneApp.Syrotec.Interfaces;
using OneApp.Syrotec.Managers.Connection;
using OneApp.Application.Extensions;
using OneApp.Managers.Connection;
using OneApp.Core.Events;
using OneApp.Core.Interfaces;
using OneApp.Core.Interfaces.Managers;
using OneApp.Core.Interfaces.Product;
using OneApp.Core.Models.Ble;
using OneApp.Core.Models.Networking;
using OneApp.Logging;
using OneApp.SharedPlatforms.Extensions;
using OneApp.SharedPlatforms.Interfaces.Ble;
using OneApp.SharedPlatforms.Models;
using OneApp.SharedPortableAudio;
using OneApp.SharedPortableAudio.Extensions;
using OneApp.SharedPortableAudio.Interfaces;
using OneApp.Utilities.Extensions;
using OneApp.Utilities.Threading;

namespace OneApp.Managers;

public class ConnectOnLaunchManager : IConnectOnLaunchManager
{
    private static readonly ILogger _logger = LoggerFactory.CreateLogger(nameof(ConnectOnLaunchManager));
    private readonly ConnectionFailedHistory _connectionFailedHistory;

    private readonly AsyncLock _lock = new();
    private readonly Lazy<IBleDiscovery> _bleDiscovery;
    private readonly Lazy<IConnectionPool> _connectionPool;

    private readonly Lazy<IProductManager> _productManager;

    public ConnectOnLaunchManager(
        Lazy<IProductManager> productManager,
        Lazy<IBleDiscovery> bleDiscovery,
        Lazy<IConnectionPool> connectionPool,
        ISyrotecDialogManager syrotecDialogManager)
    {
        _productManager = productManager;
        _bleDiscovery = bleDiscovery;
        _connectionPool = connectionPool;
        // The failure history shares the same lazy product manager, so nothing is resolved during
        // construction.
        _connectionFailedHistory = new ConnectionFailedHistory(productManager, syrotecDialogManager);
    }

    /// <summary>
    /// Subscriptions are forwarded straight to the failure history, which is what raises this
    /// event.
    /// </summary>
    public event EventHandler<SyrotecPairingModeEventArgs> SyrotecProductOnAccountButNotInPairingMode
    {
        add => _connectionFailedHistory.SyrotecProductOnAccountButNotInPairingMode += value;
        remove => _connectionFailedHistory.SyrotecProductOnAccountButNotInPairingMode -= value;
    }

    /// <summary>
    /// Read at the start of each discovery only, so setting it does not stop an attempt already
    /// inside the lock.
    /// </summary>
    public bool PauseConnectInTheBackground { get; set; }

    private IProductManager ProductManager => _productManager.Value;

    private IConnectionPool ConnectionPool => _connectionPool.Value;

    private IBleDiscovery BleDiscovery => _bleDiscovery.Value;
    private IReadOnlyCollection<IProduct> AllPortableAudioProducts => ProductManager.AllPortableAudioProducts;

    public void StartPeriodicProductConnection()
    {
        Unfinished.Maintenance.TODO("Comment is not specific for DE16, but a valid concern.");
        // Removing before adding keeps one subscription however many times this is called, so a
        // discovery never starts two attempts.
        BleDiscovery.ProductDiscovered -= OnProductDiscovered;
        BleDiscovery.ProductDiscovered += OnProductDiscovered;
    }

    /// <summary>
    /// As an async void event handler, any exception escaping here would be rethrown on the
    /// synchronization context, so all failures are caught and logged.
    /// </summary>
    private async void OnProductDiscovered(object sender, IBleProduct bleProduct)
    {
        try
        {
            await ConnectToNewlyDiscoveredProductAsync(bleProduct);
        }
        catch (Exception e)
        {
            _logger.Error(e, "Failed to connect to newly discovered product");
        }
    }

    private async Task ConnectToNewlyDiscoveredProductAsync(IBleProduct bleProduct)
    {
        if (PauseConnectInTheBackground)
        {
            return;
        }

        // Discovered cases are never connected to.
        if (bleProduct.IsCase())
        {
            return;
        }

        Unfinished.Maintenance.TODO("AllPortableAudioProducts does not update correctly. The Isconnected property is not being updated correctly.....");
        // Only the first known portable product for which IsMatch accepts the advertisement is
        // used; with no match the discovery is ignored.
        var matchingPortableProduct = AllPortableAudioProducts.OfType<IPortableProduct>().FirstOrDefault(p => p.IsMatch(bleProduct));

        if (matchingPortableProduct == null)
        {
            return;
        }


        Unfinished.Maintenance.TODO("This will not be reliable atm. AllPortableAudioProducts does not update correctly.");
        // Quick exit before waiting for the lock; the same check is repeated inside it.
        if (matchingPortableProduct.IsConnected)
        {
            return;
        }

        using (await _lock.LockAsync())
        {
            // Rechecked because an attempt that held the lock while this one waited may have
            // connected the same product.
            if (matchingPortableProduct.IsConnected)
            {
                _logger.Debug(() => $"We do not connect to newly discovered product, since we are already connected ot it. Name={matchingPortableProduct.FriendlyName}.Consider, if we are doing discovery/connectivity correct.");
                return;
            }

            // Only connection managers other than PortableAudioProductConnectionManager are
            // limited by selection and pool space.
            if (matchingPortableProduct.ConnectionManager is not PortableAudioProductConnectionManager)
            {
                // With no selected control product, the product counts as selected, like the
                // check below.
                var isSelectedProduct = ProductManager.SelectedControlProduct?.Equals(matchingPortableProduct) ?? true;
                var hasSpaceInPool = ConnectionPool.FreeSpaces > 0;

                // The attempt is skipped only when both fail: a selected product is tried even
                // with a full pool, and any product is tried while the pool has a free space.
                if (!isSelectedProduct && !hasSpaceInPool)
                {
                    _logger.Info("We do not connect to product, since it is not the selected product, or there are not free spaces in the pool.");
                    return;
                }
            }


            // A product with a recorded failure is not tried again.
            if (_connectionFailedHistory.HasProductFailedToConnect(matchingPortableProduct))
            {
                _logger.Warn("Has failed to connect, and therefore we do not re-connect.");
                return;
            }


            _logger.Debug(() =>
                $"Try connecting to {matchingPortableProduct.FriendlyName}");

            // As above, no selected control product counts as selected; the value is passed to
            // Connect below.
            var isSelectedControlProduct = ProductManager.SelectedControlProduct?.Equals(matchingPortableProduct) ?? true;

            var didConnect = false;
            var connectionResult = ConnectionResultsEnum.Unknown;

            // This manager reports a ConnectionResultsEnum, and success is read from its
            // IsConnected afterwards; on the other path connectionResult stays Unknown.
            if (matchingPortableProduct.ConnectionManager is PortableAudioProductConnectionManager manager)
            {
                connectionResult = await manager.ConnectAndWaitForResultAsync();
                didConnect = manager.IsConnected;
                _logger.Debug(() =>
                    $"Finished connect: {matchingPortableProduct.GetProductNameOrDefault(false)}: connectionResult={connectionResult}");
            }
            else
            {
                // The bool produced by Connect is awaited under the ten-second connection timeout
                // constant.
                didConnect = await matchingPortableProduct.ConnectionManager
                    .Connect(isSelected: isSelectedControlProduct)
                    .WaitWithTimeoutAsync(result => result, PortableAudioConnectionTimeouts.ConnectionTimeOut10Seconds);
            }

            _logger.Debug(() => $"Finished connecting to {matchingPortableProduct.GetProductNameOrDefault(false)}: didConnect={didConnect}");

            if (!didConnect)
            {
                // Recording the failure and any dialog runs without being awaited, so the lock is
                // freed for the next discovered product straight away.
                BackgroundTask.RunNonBlocking(_connectionFailedHistory.RegisterProductFailedToConnectAndHandleShowingDialogAsync(matchingPortableProduct, connectionResult));
            }
        }
    }
}
