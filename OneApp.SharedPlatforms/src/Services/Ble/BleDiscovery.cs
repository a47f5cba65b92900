/*
 * Runs a background loop of timed BLE scan frames and keeps a lock-guarded list of the products
 * seen, raising events when a product is reported or dropped. Init binds lazily to
 * CrossBluetoothLE.Current and subscribes to state and device-discovered events, and Start calls
 * it before launching the loop, which reads _ble. Each frame increments _scanCount, discovery
 * callbacks stamp products with that count, and after the frame PurgeProductsNotSeen drops entries
 * whose stamp lags by more than MaximumMissedScans. StopAsync cancels the loop, stops the adapter
 * scan and clears the list, raising a lost event for every entry.
 */
using System;
using System.Collections.Generic;
using System.Collections.Concurrent;
using System.Linq;
using System.Threading;
using System.Threading.Tasks;
using OneApp.Logging;
using OneApp.Core.Extensions;
using OneApp.Core.Interfaces;
using OneApp.Core.Interfaces.Managers;
using OneApp.Core.Models.Messaging;
using OneApp.SharedPlatforms.Extensions;
using OneApp.SharedPlatforms.Helpers;
using OneApp.SharedPlatforms.Interfaces.Ble;
using OneApp.SharedPlatforms.Interfaces.Product.ProductDiscovery;
using OneApp.SharedPlatforms.Models;
using OneApp.Sources.Constants;
using OneApp.Utilities.Threading;
using Plugin.BLE;
using Plugin.BLE.Abstractions;
using Plugin.BLE.Abstractions.Contracts;
using Plugin.BLE.Abstractions.EventArgs;

namespace OneApp.SharedPlatforms.Services.Ble;

public class BleDiscovery : IBleDiscovery
{
    #region Private fields

    private static readonly ILogger _logger = LoggerFactory.CreateLogger(nameof(BleDiscovery));
    private readonly INotificationManager _notificationManager;
    private readonly IApplicationEvents _applicationEvents;
    private readonly ICompatibleDeviceManager _compatibleDeviceManager;
    private readonly IProductLocator _productLocator;
    private readonly IRalvinexBleAdapter _ralvinexBleAdapter;
    /// <summary>
    /// Guarded by _listLock everywhere it is read or changed, because discovery callbacks and the
    /// scan loop can touch it from different threads.
    /// </summary>
    private readonly List<DiscoveredBleProduct> _discoveredProducts = new();
    /// <summary>
    /// Serializes both the one-time Bluetooth binding in Init and the start of the scan loop in
    /// Start.
    /// </summary>
    private readonly object _initLock = new();
    private readonly object _listLock = new();
    /// <summary>
    /// Frame counter, raised with Interlocked once per scan frame and used as the timestamp that
    /// SeenInLastScan is compared against.
    /// </summary>
    private int _scanCount;
    private IBluetoothLE _ble;
    /// <summary>
    /// Set true by Start and false only when the scan loop returns after cancellation.
    /// </summary>
    private bool _isRunningInBackground;
    private CancellationTokenSource _backgroundScanCancellationTokenSource;
    private bool _isScanningPaused;
    /// <summary>
    /// Selects ScanMode.LowLatency when true, otherwise ScanMode.Balanced, before each frame.
    /// </summary>
    private bool _useLowLatencyBLEScan;

    #endregion

    #region Public properties

    /// <summary>
    /// A product is dropped when the current frame number minus its last-seen frame exceeds this
    /// value; with 1, a product last seen in frame 3 survives frame 4 (4 - 3 = 1) and is purged
    /// after frame 5 (5 - 3 = 2).
    /// </summary>
    public int MaximumMissedScans { get; set; } = 1;

    /// <summary>
    /// Converted to whole milliseconds and given to the adapter before each frame, so 5 seconds
    /// becomes 5000.
    /// </summary>
    public TimeSpan ScanTimeout { get; set; } = TimeSpan.FromSeconds(5);

    public TimeSpan DelayBetweenScans { get; set; } = TimeSpan.FromSeconds(1);

    public TimeSpan DelayWhenScanningIsPaused { get; set; } = TimeSpan.FromSeconds(1);

    #endregion

    #region Constructor

    /// <summary>
    /// Only stores dependencies; no Bluetooth object is touched until Init runs.
    /// </summary>
    public BleDiscovery(
        IApplicationEvents applicationEvents,
        ISupportedBleDevices provider,
        INotificationManager notificationManager,
        IProductLocator productLocator,
        IRalvinexBleAdapter ralvinexBleAdapter)
    {
        _notificationManager = notificationManager;
        _applicationEvents = applicationEvents;
        _compatibleDeviceManager = provider.AllSupportedDevices;
        _productLocator = productLocator;
        _ralvinexBleAdapter = ralvinexBleAdapter;
    }

    #endregion

    #region Events

    public event EventHandler<BluetoothStateChangedArgs> BluetoothStateChanged;

    public event EventHandler<BleProduct> ProductDiscovered;

    public event EventHandler<BleProduct> ProductIsNoLongerSeenInScans;

    public event EventHandler NewScanStarted;

    #endregion

    #region Private classes

    /// <summary>
    /// Pairs a reported product with when it was first seen and the number of the last frame that
    /// reported it.
    /// </summary>
    private class DiscoveredBleProduct
    {
        internal BleProduct Product { get; set; }

        internal DateTime FirstDiscovered { get; set; }

        internal int SeenInLastScan { get; set; }

        public override string ToString()
        {
            return $"{Product.BLEName} ({FirstDiscovered.ToShortTimeString()} -> {SeenInLastScan})";
        }

        /// <summary>
        /// Identity is BLE name plus serial; a null argument matches only an entry whose name and
        /// serial are both null.
        /// </summary>
        public bool Match(BleProduct bleProduct)
        {
            return Product.BLEName == bleProduct?.BLEName && Product.Serial == bleProduct?.Serial;
        }
    }

    #endregion

    #region Interface (Public methods / properties)

    /// <summary>
    /// Stays true after StopAsync until the loop notices cancellation and exits.
    /// </summary>
    public bool IsActive => _isRunningInBackground;

    public bool IsBleTurnedOn
    {
        get
        {
            // Calling Init here lets the state be queried before Start has ever run.
            Init();
            return _ble.IsOn;
        }
    }

    public bool IsBleAvailable
    {
        get
        {
            Init();
            return _ble.IsAvailable;
        }
    }

    public bool IsScanningPaused
    {
        get
        {
            // Being in the background counts as paused whatever _isScanningPaused holds.
            if (_applicationEvents.IsInBackground)
            {
                // Pausing scanning when application is in the background.
                // Preventing android from terminating the app due to infinite loop.
                return true;
            }

            return _isScanningPaused;
        }
        private set => _isScanningPaused = value;
    }

    public IList<BleProduct> AllReachableProducts
    {
        get
        {
            lock (_listLock)
            {
                // Returns a copy taken under the lock, so callers can enumerate it while scanning
                // keeps changing the list.
                return _discoveredProducts.Select(x => x.Product).ToList();
            }
        }
    }

    public void Start()
    {
        // Triggers the initialization
        Init();

        // First time check should not be thread safe.
        if (!_isRunningInBackground)
        {
            lock (_initLock)
            {
                // Before the lock we were already sure we can run, but not so sure anymore
                // another thread might have been faster.
                if (!_isRunningInBackground)
                {
                    // Disposes the token source left from an earlier run before a new one replaces
                    // it.
                    _backgroundScanCancellationTokenSource?.Dispose();
                    _isRunningInBackground = true;
                    _backgroundScanCancellationTokenSource = new CancellationTokenSource();

                    // The loop runs without blocking the caller; any exception escaping it is only
                    // logged.
                    BackgroundTask.RunNonBlocking(RunContinuousBleScanLoopAsync(_backgroundScanCancellationTokenSource.Token), exc =>
                    {
                        _logger.Error(exc, $"Failed in Background Ble scan. Message: {exc.Message}");
                    });
                }
            }
        }
    }

    /// <summary>
    /// Lets synchronous callers stop scanning without awaiting.
    /// </summary>
    public async void FireAndForgetStop()
    {
        await StopAsync();
    }

    public async Task StopAsync()
    {
        // Cancelling first keeps the loop from starting another frame; if Init never ran there is
        // no adapter or list to clear.
        _backgroundScanCancellationTokenSource?.Cancel();

        if (_ble == null) return;

        await _ble.Adapter.StopScanningForDevicesAsync();
        // Runs after the adapter has stopped so that callbacks from the ending scan are less
        // likely to refill the list.
        Clear();
    }

    public void RestartForDiscovery()
    {
        Start();
    }

    public void RemoveProduct(string serial, string productIdentifier)
    {
        if (string.IsNullOrEmpty(serial)) return;
        if (string.IsNullOrEmpty(productIdentifier)) return;

        lock (_listLock)
        {
            // Matches on serial plus the product identifier read from the device's manufacturer
            // data; both must be non-empty to get here.
            var discoveredProduct = _discoveredProducts.FirstOrDefault(x =>
            {
                var productStringId = x.Product?.Device?.GetManufactorData()?.ProductIdentifier;
                return x.Product?.Serial == serial && productStringId == productIdentifier;
            });

            if (discoveredProduct != null)
            {
                _logger.Info($"Explicit remove product from discovery: bleName={discoveredProduct.Product?.BLEName}, serial={discoveredProduct.Product?.Serial}");
                _discoveredProducts.Remove(discoveredProduct);
                // Raised while the list lock is still held.
                ProductIsNoLongerSeenInScans?.Invoke(this, discoveredProduct.Product);
            }
        }
    }

    #endregion

    #region Private methods

    private void Clear()
    {
        List<DiscoveredBleProduct> lostDevices;

        lock (_listLock)
        {
            // The list is copied and emptied under the lock, and the lost events below are raised
            // after the lock is released.
            lostDevices = new List<DiscoveredBleProduct>(_discoveredProducts);
            _discoveredProducts.Clear();
        }

        foreach (var device in lostDevices)
        {
            ProductIsNoLongerSeenInScans?.Invoke(this, device.Product);
        }
    }


    /// <summary>
    /// Runs BLE scan frames in a loop. The loop will exit if the cancellationToken is triggered.
    /// </summary>
    private async Task RunContinuousBleScanLoopAsync(CancellationToken cancellationToken)
    {
        do
        {
            try
            {
                // A frame runs only when the user has enabled Bluetooth, scanning isn't paused,
                // the radio is on and no scan is already running; otherwise the loop just waits.
                if (_compatibleDeviceManager.IsBluetoothEnabledByUser && !IsScanningPaused && _ble.IsOn && !_ble.Adapter.IsScanning)
                {
                    // The incremented value is kept for the purge, because discovery callbacks
                    // read the shared counter directly.
                    var currentScanCount = Interlocked.Increment(ref _scanCount);

                    _logger.Info($"Starting BLE scan frame; time {DateTime.UtcNow}");

                    NewScanStarted?.Invoke(this, null);

                    _ble.Adapter.ScanMode = _useLowLatencyBLEScan ? ScanMode.LowLatency : ScanMode.Balanced;
                    _ble.Adapter.ScanTimeout = (int)ScanTimeout.TotalMilliseconds;

                    var time = DateTime.Now;
                    // Returns when ScanTimeout elapses; cancellation throws instead, which skips
                    // the purge and falls to the catch below.
                    await _ble.Adapter.StartScanningForDevicesAsync(cancellationToken: cancellationToken);
                    _logger.Info($"Completed scan. Time: {DateTime.UtcNow}. Total time scanning: {DateTime.Now - time}");

                    PurgeProductsNotSeen(currentScanCount);
                }

                var isListEmpty = false;

                lock (_listLock)
                {
                    isListEmpty = _discoveredProducts.Count == 0;
                }

                // Alerts after every frame that ends with an empty list, unless scanning is paused
                // or a notification is already set.
                if (isListEmpty && IsScanningPaused == false && (_notificationManager.NotificationSet == null || _notificationManager.NotificationSet.Notification == null))
                {
                    AlertUser(Strings.FeatureResources.ProductSetupSelectorDialogNoneFound);
                }

                // Waits the longer paused delay or the normal gap; cancellation ends the wait
                // through OperationCanceledException.
                await Task.Delay((IsScanningPaused ? DelayWhenScanningIsPaused : DelayBetweenScans), cancellationToken);
            }
            catch (OperationCanceledException)
            {
                // Is thrown when the scan loop is stopped
            }
            catch (Exception exc)
            {
                _logger.Error(exc, $"BLE scan frame failed. Message: {exc.Message}");

                try
                {
                    // Waiting after a failure keeps a repeating error from spinning the loop
                    // without a pause.
                    await Task.Delay(DelayBetweenScans, cancellationToken);
                }
                catch (OperationCanceledException)
                {
                    // Is thrown when the scan loop is stopped
                }
            }
        } while (!cancellationToken.IsCancellationRequested);

        // Cleared only after the loop ends, so Start can launch a new loop.
        _isRunningInBackground = false;
    }


    /// <summary>
    /// Remove all Bluetooth nodes that were not seen in the last scans
    /// </summary>
    private void PurgeProductsNotSeen(int currentScanCount)
    {
        List<DiscoveredBleProduct> productsLost;

        lock (_listLock)
        {
            // With currentScanCount 5 and MaximumMissedScans 1, entries stamped 3 or lower are
            // removed and entries stamped 4 or 5 stay.
            productsLost = _discoveredProducts.Where(x => currentScanCount - x.SeenInLastScan > MaximumMissedScans).ToList();

            foreach (var product in productsLost)
            {
                _discoveredProducts.Remove(product);
            }
        }

        foreach (var product in productsLost)
        {
            ProductIsNoLongerSeenInScans?.Invoke(this, product.Product);
        }
    }


    /// <summary>
    /// Double-checked binding so event handlers are attached exactly once even when several callers
    /// race.
    /// </summary>
    private void Init()
    {
        if (_ble != null) return;

        lock (_initLock)
        {
            if (_ble != null) return;

            _ble = CrossBluetoothLE.Current;
            _ble.StateChanged += OnStateChanged;
            _ble.Adapter.DeviceDiscovered += AdapterOnDeviceDiscovered;
        }
    }

    private void OnStateChanged(object sender, BluetoothStateChangedArgs e)
    {
        // Forwards a new args object built from the old and new states, keeping the original
        // sender.
        BluetoothStateChanged?.Invoke(sender, new BluetoothStateChangedArgs(e.OldState, e.NewState));
    }

    private void AdapterOnDeviceDiscovered(object sender, DeviceEventArgs deviceEventArgs)
    {
        if (_ble == null) return;
        if (deviceEventArgs?.Device == null) return;

        // Builds the product, reads its advertisement records and resolves its product type before
        // registering it.
        var bleProduct = new BleProduct(deviceEventArgs.Device, _ble.Adapter, _ralvinexBleAdapter);
        bleProduct.ReadAdvertisementRecords();
        bleProduct.ProductType = _productLocator.ResolveProductTypeByBleProduct(bleProduct);

        // Devices reported during frame n are stamped n, since the counter was raised before the
        // frame started.
        RegisterDiscoveredProduct(bleProduct, _scanCount);
    }


    /// <summary>
    /// Register a found BLE node in the list. This also ensures no double entries in the stereoSet list
    /// </summary>
    private void RegisterDiscoveredProduct(BleProduct bleProduct, int currentScanCount)
    {
        if (bleProduct == null) return;
        // Earbuds carrying a replacement serial are never added to the list.
        if (ReplacementEarbudChecker.IsEarbudWithReplacementSerial(bleProduct.Device)) return;

        _logger.Debug(() => "Bluetooth product discovered; " + (bleProduct.Device == null ? null : DeviceInfoHelper.GetProductInfoForLogging(bleProduct.Device)));

        DiscoveredBleProduct newProduct;

        lock (_listLock)
        {
            var discoveredProduct = _discoveredProducts.FirstOrDefault(knownProduct => knownProduct.Match(bleProduct));
            if (discoveredProduct != null)
            {
                // Same identity with a different advertisement removes the old entry, so a new
                // entry with the new product object is added below.
                if (!discoveredProduct.Product.HasSameAdvertisement(bleProduct))
                {
                    _discoveredProducts.Remove(discoveredProduct);
                }
                else
                {
                    ProductDiscovered?.Invoke(this, discoveredProduct.Product);
                    // A repeat sighting only refreshes the frame stamp and re-raises
                    // ProductDiscovered with the existing object, inside the lock.
                    discoveredProduct.SeenInLastScan = currentScanCount;
                    _logger.Debug(() => $"Bluetooth product was already discovered; friendlyName={bleProduct.FriendlyName}, bleName={bleProduct.BLEName}, serial={bleProduct.Serial}");
                    return;
                }
            }

            newProduct = new DiscoveredBleProduct
            {
                FirstDiscovered = DateTime.UtcNow,
                SeenInLastScan = currentScanCount,
                Product = bleProduct
            };
            _discoveredProducts.Add(newProduct);
        }

        // Raised outside the lock for newly added entries.
        ProductDiscovered?.Invoke(this, newProduct.Product);
    }

    private void AlertUser(string alertMessage)
    {
        // Shown as an error notification with a half-minute cooldown and long display duration.
        _notificationManager.ShowNotification(new NotificationMessage(
            alertMessage, NotificationType.Error, CooldownDuration.HalfMinute, NotificationDuration.Long));
    }
    #endregion
}
