/*
 * Tracks products announced over Bonjour on the current Wi-Fi network and raises discovered, lost
 * and changed events for them. Four adapter instances, one per service type, feed their found,
 * resolved, lost and changed callbacks into one concurrent dictionary keyed by service name. Each
 * entry records the SSID it was written on and the start count at that moment. Start and Stop
 * attach and detach those callbacks. Every internal restart bumps the start count and drops
 * entries from another SSID. A return to the foreground also schedules two delayed sanitize passes
 * that remove entries not refreshed since that restart.
 */
using OneApp.Utilities.Threading;

namespace OneApp.Application.Networking.Bonjour;

using System;
using System.Collections.Concurrent;
using System.Collections.Generic;
using System.Linq;
using System.Reactive.Concurrency;
using System.Reactive.Linq;
using System.Reactive.Subjects;
using System.Threading;
using System.Threading.Tasks;
using OneApp.Application.Factories;
using OneApp.Core.Interfaces;
using OneApp.Core.Interfaces.Networking.Bonjour;
using OneApp.Core.Models.Common;
using OneApp.Core.Models.Product;
using OneApp.Logging;
using OneApp.Utilities.Extensions;

public class BonjourDiscovery : IBonjourDiscovery
{
    /// <summary>
    /// Seed value for the restart subject, so the initial BehaviorSubject value is discarded by
    /// HandleDebouncedRestarts instead of causing a restart.
    /// </summary>
    private const string Ignore = "Ignore";
    private readonly ILogger _logger;

    /// <summary>
    /// Keyed by Bonjour service name. An entry can hold a null Product between "service found" and
    /// "product resolved". Such entries are hidden from AllReachableProducts and never raise
    /// ProductLost.
    /// </summary>
    private readonly ConcurrentDictionary<string, ProductEntry> _servicesDiscovered =
        new ConcurrentDictionary<string, ProductEntry>();
        
    private readonly IApplicationEvents _applicationEvents;
    private readonly INetworkPlatformAdapter _networkPlatform;
    private readonly IBonjourAdapter[] _bonjourAdapters;
    private readonly BehaviorSubject<string> _restartDiscovery;
    private bool _hasStarted;
    private string _startedOnWiFi;
    /// <summary>
    /// Bumped by each StartBonjourDiscovery and stamped into entries. Delayed sanitizing compares
    /// against it to tell whether another restart has happened since it was scheduled.
    /// </summary>
    private long _startCount = 0;
    private DateTime _lastStopTime;
    /// <summary>
    /// Applied before each of the two sanitize passes, so the second pass runs about 8 seconds
    /// after a foreground restart.
    /// </summary>
    public TimeSpan SanitizeDelay { get; } = TimeSpan.FromSeconds(4);

    #region Events and delegates

    public event EventHandler<DiscoveredProductEventArgs> ProductDiscovered;

    public event EventHandler<DiscoveredProductEventArgs> ProductLost;
    
    public event EventHandler<DiscoveredProductEventArgs> ProductChanged;

    #endregion

    #region Properties

    public IList<IDiscoveredProduct> AllReachableProducts
    {
        get
        {
            // Returns a new list, so Stop can remove entries while looping over it without
            // enumerating the live dictionary.
            return _servicesDiscovered.Values.Select(x => x.Product).Where(p => p != null).ToList();
        }
    }

    public string CurrentSsid => _networkPlatform.NetworkInfo.Ssid;

    public bool IsActive { get; set; }

    #endregion

    #region Public methods

    public BonjourDiscovery(
        INetworkPlatformAdapter networkPlatformAdapter,
        IApplicationEvents applicationEvents,
        IBonjourAdapter bonjourAdapter)
    {
        _logger = OneApp.Logging.LoggerFactory.CreateLogger("BonjourDiscovery");
        _restartDiscovery = new BehaviorSubject<string>(Ignore);
        // Throttle emits only the last value after 500 ms without a new one, so a burst of
        // interface changes produces a single restart.
        _restartDiscovery.ObserveOn(Scheduler.Immediate)
            .Throttle(TimeSpan.FromMilliseconds(500))
            .Subscribe(HandleDebouncedRestarts);
        _applicationEvents = applicationEvents;
        _networkPlatform = networkPlatformAdapter;

        // All four instances get the same handlers in Start, so products of every service type end
        // up in the one dictionary.
        _bonjourAdapters = new[]
        {
            bonjourAdapter.CreateNewInstance().Initialize(new BonjourServiceType(BonjourServiceTypeEnum.BelsaBex,
                "_belsabex._tcp.")),
            bonjourAdapter.CreateNewInstance().Initialize(new BonjourServiceType(BonjourServiceTypeEnum.RalvinexSettings,
                "_ralvinex_settings._tcp.")),
            bonjourAdapter.CreateNewInstance().Initialize(new BonjourServiceType(BonjourServiceTypeEnum.Mozart,
                "_belrera._tcp.")),
            bonjourAdapter.CreateNewInstance().Initialize(new BonjourServiceType(BonjourServiceTypeEnum.Zenith,
                "_zenith._tcp."))
        };

        _networkPlatform.ConnectionInterfaceChanged += HandleNetworkConnectionInterfaceChanged;
        _applicationEvents.StateChanged += OnApplicationStateChanged;
    }

    public void Start()
    {
        string wifi = _networkPlatform.NetworkInfo.Ssid;
        // Start does nothing when already started on the same SSID. _startedOnWiFi is null before
        // the first start and after Stop, so those calls always proceed.
        if (_startedOnWiFi?.Equals(wifi) == true)
        {
            // no need to restart
            _logger.Trace(() => "Already running on Ssid " + wifi + ", no need to restart discovery.");
            return;
        }

        _hasStarted = true;

        // Stop detaches the handlers first, so the subscriptions below are never doubled, and it
        // reports every product from the previous run as lost.
        Stop();

        _startedOnWiFi = wifi;

        _logger.Trace(() => "Starting platform specific discovery");

        foreach (var bonjourAdapter in _bonjourAdapters)
        {
            bonjourAdapter.ServiceFound += OnServiceFound;
            bonjourAdapter.ProductFound += OnProductResolved;
            bonjourAdapter.ServiceLost += OnServiceLost;
            bonjourAdapter.ProductChanged += OnProductChanged;
        }

        StartBonjourDiscovery(false);

    }
    
    public void Stop()
    {
        _logger.Trace(() => "Stopping platform specific discovery and clearing list of reachable products");
        foreach (var bonjourAdapter in _bonjourAdapters)
        {
            bonjourAdapter.ServiceFound -= OnServiceFound;
            bonjourAdapter.ProductFound -= OnProductResolved;
            bonjourAdapter.ServiceLost -= OnServiceLost;
            bonjourAdapter.ProductChanged -= OnProductChanged;
        }

        // Send ServiceLost for all products.
       IList<IDiscoveredProduct> reachableProducts = AllReachableProducts;
       // OnServiceLost removes by service name only, so this type value never affects which entry
       // is removed.
       var ignoredServiceType = new BonjourServiceType(BonjourServiceTypeEnum.BelsaBex, "ignored");
       foreach (var product in reachableProducts)
       {
            OnServiceLost(this, new BonjourServiceEventArgs(new BonjourService(product.ServiceName, ignoredServiceType)));
       }

       StopBonjourDiscovery();
       // Clearing this lets the next Start proceed even on the same network.
       _startedOnWiFi = null;
    }
    
    public void RestartForDiscovery()
    {
        // Restarts the adapters without sanitizing, so existing entries stay until a lost event,
        // an SSID change or a later sanitize removes them.
        if (!_hasStarted)
        {
           Start();
        }
        _logger.Info("Restarting to trigger rediscovery, not sanitizing products");
        
        // Simply restart
        StopBonjourDiscovery();
        StartBonjourDiscovery(false);
    }
    
    #endregion

    #region Private methods

    private void StopBonjourDiscovery()
    {
        foreach (var bonjourAdapter in _bonjourAdapters)
        {
            bonjourAdapter.StopDiscovery();
        }

        // Passed along as the elapsed time since stopping when a sanitize task is scheduled.
        this._lastStopTime = DateTime.UtcNow;
    }

    private void StartBonjourDiscovery(bool sanitizeProducts)
    {
        try
        {
            string ssidOnStart = CurrentSsid;
            // This value identifies the restart. OnServiceFound, OnProductResolved and
            // OnProductChanged stamp the current count into the entries they create.
            long  startCountStart = Interlocked.Increment(ref _startCount);
            _logger.Info($"Starting Bonjour adapter and starting discovery, currently active Wifi: '{ssidOnStart}', start count {startCountStart}");

            // For example, entries found on "Home" are removed when discovery restarts on
            // "Office". Going through OnServiceLost raises ProductLost for the resolved ones.
            var notFoundOnThisWiFi = this._servicesDiscovered.Where(p => p.Value.FoundOnSsid != ssidOnStart).ToList();
            if (notFoundOnThisWiFi.Count > 0)
            {
                _logger.Info(
                    $"Removing {notFoundOnThisWiFi.Count} out of {this._servicesDiscovered.Count} which was found on another WiFi than {ssidOnStart}");
                foreach (var p in notFoundOnThisWiFi)
                {
                    OnServiceLost(this, new BonjourServiceEventArgs(p.Value.Service));
                }
            }

            foreach (var bonjourAdapter in _bonjourAdapters)
            {
                bonjourAdapter.StartDiscovery();
            }

            var timeSinceStop = DateTime.UtcNow - this._lastStopTime;

            // Only the return to the foreground passes true. Network-change restarts and
            // RestartForDiscovery rely solely on the SSID filter above.
            if (sanitizeProducts)
            {
                // Product are discovered immediately and then as they are retrieved from Mdns again
                BackgroundTask.RunNonBlocking(RunDelayedProductSanitizeAsync(this.SanitizeDelay, startCountStart, timeSinceStop));
            }

        }
        catch (Exception e)
        {
            _logger.Warn(e, "Failed while starting BonJour adapter");
        }
    }

    /// <summary>
    /// Will wait this.SanitizeDelay and sanitize the products 
    /// </summary> 
    private async Task RunDelayedProductSanitizeAsync(TimeSpan delay, long startCountWhenCalled, TimeSpan stoppedTime)
    {
      
        await Task.Delay(delay);
        
        Interlocked.Read(ref this._startCount);
        // Skipped if another start happened during the delay. For example, scheduled at count 5, a
        // restart bumps the count to 6, and both passes do nothing.
        if (this._startCount == startCountWhenCalled)
        {
            // Should be enough time for MDNS to return results of known products, remove the ones that are not there
            SanitizeProducts(startCountWhenCalled, false);
        }

        await Task.Delay(delay);
        
        Interlocked.Read(ref this._startCount);
        if (this._startCount == startCountWhenCalled)
        {
            // Should be enough time for MDNS to return results of known products, remove the ones that are not there
            SanitizeProducts(startCountWhenCalled,true);
        }
    }

    private void SanitizeProducts(long startCount, bool aggresivelyRemove)
    {
        var currentSsid = CurrentSsid;

        // Snapshot taken before removal, because OnServiceLost mutates the dictionary.
        var shouldRemove =
            this._servicesDiscovered
                .Where(p => p.Value.ShouldBeSanitized(startCount, currentSsid, aggresivelyRemove))
                .ToList();

        if (shouldRemove.Count > 0)
        {
            _logger.Info($"Delayed sanitize of products, {(aggresivelyRemove ? "aggresively" : string.Empty)} removing {shouldRemove.Count} [{string.Join(",",shouldRemove.Select(p => p.Key))}] out of {this._servicesDiscovered.Count}");
            
            foreach (KeyValuePair<string, ProductEntry> p in shouldRemove)
            {
                OnServiceLost(this, new BonjourServiceEventArgs(p.Value.Service));
            }
        }
    }
    
    #endregion

    #region Event handlers

    private void OnApplicationStateChanged(object sender, Core.Events.ApplicationEventArgs e)
    {
        // Going to the background stops the adapters but keeps the entries. Coming back restarts
        // with sanitizing, so products that vanished meanwhile drop out after the delays.
        if (_applicationEvents.IsInBackground)
        {
            StopBonjourDiscovery();
        }
        else
        {
            StartBonjourDiscovery(true);
        }
    }

    private void HandleDebouncedRestarts(string message)
    {
        // Skips the seed value and any change that arrives while IsActive is false. Lost events
        // are not sent here because StartBonjourDiscovery already drops entries from another SSID.
        if (Ignore.Equals(message) || !this.IsActive)
        {
            return;
        }

        Safe.Call(() =>
        {
            // Whatever the message was, we simply restart again, sending products lost is not needed. 
            StopBonjourDiscovery();
            StartBonjourDiscovery(false);
        });
    }

    private void HandleNetworkConnectionInterfaceChanged(object sender, EventArgs e)
    {
        _restartDiscovery.OnNext(string.Empty);
    }

    private void OnServiceFound(object sender, BonjourServiceEventArgs e)
    {
        // Creates an entry without a product. If the name already exists the existing entry is
        // kept, so a resolved product is not replaced by an empty one.
        var newRecord = new ProductEntry(e.Data, this._startCount, CurrentSsid);
        _servicesDiscovered.AddOrUpdate(newRecord.Service.ServiceName, newRecord,
            (key, existing) => existing); // Do not vipe product from old entry
    }
    
    private void OnServiceLost(object sender, BonjourServiceEventArgs e)
    {
        // A missing key leaves the out value null, so unknown names and repeated losses return
        // quietly.
        _servicesDiscovered.TryRemove(e.Data.ServiceName, out var existingProductEntry);

        if (existingProductEntry == null)
        {
            return;
        }

        if (existingProductEntry.Product != null)
        {
            ProductLost?.Invoke(this, new DiscoveredProductEventArgs(existingProductEntry.Product));
        }
    }

    private void OnProductResolved(object sender, DiscoveredProductInfoEventArgs e)
    {
        var product = e.Data;

        // Info that fails validation is dropped without adding an entry or raising an event.
        if (!BonjourDiscoveredDeviceValidator.IsValidDiscoveredProductInfo(product))
        {
            return;
        }

        var discoveredProduct = product.DiscoveredProduct;

        BonjourService bonjourService = new BonjourService(discoveredProduct.ServiceName, e.Data.ServiceType);

        var newEntry = new ProductEntry(bonjourService, this._startCount, CurrentSsid, discoveredProduct);

        // Replaces any existing entry, restamping SSID and start count. ProductDiscovered fires on
        // every resolve, including repeats for a known product.
        var entry = _servicesDiscovered.AddOrUpdate(discoveredProduct.ServiceName, newEntry,
            (key, existing) => newEntry);

        _logger.Debug(() =>
            $"Product resolved: {entry.Product} SN: {entry.Product.Serial} Product Type: {discoveredProduct.ProductType}");
        ProductDiscovered?.Invoke(this, new DiscoveredProductEventArgs(entry.Product));
    }
  
    private void OnProductChanged(object sender, DiscoveredProductInfoEventArgs e)
    {
        var product = e.Data;

        if (!BonjourDiscoveredDeviceValidator.IsValidDiscoveredProductInfo(product))
        {
            return;
        }

        var discoveredProduct = product.DiscoveredProduct;


        BonjourService bonjourService = new BonjourService(discoveredProduct.ServiceName, e.Data.ServiceType);

        var newEntry = new ProductEntry(bonjourService, this._startCount, CurrentSsid, discoveredProduct);
        
        // Stores the entry the same way as a resolve, but raises ProductChanged instead of
        // ProductDiscovered.
        ProductEntry entry = _servicesDiscovered.AddOrUpdate(discoveredProduct.ServiceName, newEntry,
            (key, existing) => newEntry);

        _logger.Info($"Product updated: {entry.Product}");

        ProductChanged?.Invoke(this, new DiscoveredProductEventArgs(entry.Product));
    }
    #endregion

    /// <summary>
    /// Immutable record of one service. A new entry replaces the old one whenever the product or
    /// the stamps change.
    /// </summary>
    private class ProductEntry
    {
        public ProductEntry(IBonjourService bonjourService, long count, string foundOnSsid, IDiscoveredProduct product = null)
        {
            Service = bonjourService;
            FoundAtStartCount = count;
            Product = product;
            this.FoundOnSsid = foundOnSsid;
        }

        public string FoundOnSsid { get; }
        
        public IBonjourService Service { get; }

        public long FoundAtStartCount { get; }
        
        public IDiscoveredProduct Product { get; }

        public override string ToString()
        {
            // Used in log output: the product's log name when resolved, otherwise the service
            // name, otherwise "?".
            return Product?.LogName ?? Service.ServiceName ?? "?";
        }

        /// <summary>
        /// Example: an entry stamped with count 3 on the current SSID, checked with count 4, gives
        /// false in the non-aggressive pass and true in the aggressive one. A different SSID always
        /// gives true.
        /// </summary>
        public bool ShouldBeSanitized(long startCount, string currentSsid, bool aggresivelyRemove)
        {
            if (this.FoundOnSsid != currentSsid)
            {
                return true;
            }

            if (!aggresivelyRemove)
            {
                return false;
            }

            return this.FoundAtStartCount < startCount; // Not discovered since start
        }
    }
}
