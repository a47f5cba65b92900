/*
 * Tracks nearby Bluetooth LE products and charging cases by listening to an IBleDiscovery source
 * and turning its raw scan results into wrapped product and case objects. Each discovery callback
 * puts a result into one of two lists that share one lock. An entry is replaced when the same BLE
 * name and serial come back with a different advertisement, and removed when the source reports
 * that product as lost. Every list change is re-raised as one of this manager's own events after
 * the lock is released. Readers get immutable snapshots, and FindCaseAsync combines a snapshot
 * with the live CaseDiscovered event to wait for a matching case.
 */
using System.Collections.Immutable;
using OneApp.Application.Factories;
using OneApp.Core.Interfaces.Managers;
using OneApp.Core.Models.Product;
using OneApp.Logging;
using OneApp.SharedPlatforms.Extensions;
using OneApp.SharedPlatforms.Helpers;
using OneApp.SharedPlatforms.Interfaces.Ble;
using OneApp.SharedPlatforms.Interfaces.Discovery;
using OneApp.SharedPlatforms.Interfaces.Product;
using OneApp.SharedPlatforms.Models;
using OneApp.SharedPortableAudio.Interfaces;
using OneApp.Utilities.Threading;
using Plugin.BLE.Abstractions.EventArgs;

namespace OneApp.Application.Ble.Managers
{
    public class BleDiscoveryManager : IBleDiscoveryManager
    {
        private static readonly ILogger _logger = LoggerFactory.CreateLogger("BleDiscoveryManager");
        /// <summary>
        /// The constructor reads BleDiscovery at once to subscribe, so this dependency is resolved
        /// at construction. The product list and factory are resolved on first use.
        /// </summary>
        private readonly Lazy<IBleDiscovery> _bleDiscovery;
        private readonly Lazy<IProductList> _productList;
        private readonly Lazy<IBlePortableAudioFactory> _blePortableAudioFactory;
        /// <summary>
        /// Entries are only added by RegisterDiscoveredProduct, which keeps at most one entry per
        /// BLE name and serial pair.
        /// </summary>
        private readonly List<IBleProduct> _discoveredProducts = new List<IBleProduct>();
        /// <summary>
        /// Only added by CaseProductDiscovered, which also keeps one entry per BLE name and serial
        /// pair.
        /// </summary>
        private readonly List<IRalvinexCaseBleProduct> _discoveredCases = new List<IRalvinexCaseBleProduct>();
        /// <summary>
        /// Guards both lists. Events are invoked outside this lock, so subscriber code never runs
        /// while it is held.
        /// </summary>
        private readonly object _listLock = new object();

        public event EventHandler<IBleProduct> ProductDiscovered;
        public event EventHandler<IRalvinexCaseBleProduct> CaseDiscovered;
        public event EventHandler<IBleProduct> ProductIsNoLongerSeenInScans;
        public event EventHandler<IRalvinexCaseBleProduct> CaseIsNoLongerSeenInScans;
        public event EventHandler<BluetoothStateChangedArgs> BluetoothStateChanged;

        public BleDiscoveryManager(Lazy<IBleDiscovery> bleDiscovery, Lazy<IProductList> productList, Lazy<IBlePortableAudioFactory> blePortableAudioFactory)
        {
            _bleDiscovery = bleDiscovery;
            _productList = productList;
            _blePortableAudioFactory = blePortableAudioFactory;
            BleDiscovery.ProductDiscovered += OnBleProductDiscovered;
            BleDiscovery.ProductIsNoLongerSeenInScans += OnBleProductNoLongerSeenInScans;
            // The anonymous handler passes the discovery's own sender through, not this manager,
            // and it cannot be unsubscribed later.
            BleDiscovery.BluetoothStateChanged += (s, e) =>
            {
                BluetoothStateChanged?.Invoke(s, e);
            };
        }

        /// <summary>
        /// Add and remove go straight to the discovery source, so subscribers receive its sender
        /// and its timing.
        /// </summary>
        public event EventHandler NewBleScanStarted
        {
            add => BleDiscovery.NewScanStarted += value;
            remove => BleDiscovery.NewScanStarted -= value;
        }

        public bool IsBleAvailable => BleDiscovery.IsBleAvailable;

        public bool IsBleTurnedOn => BleDiscovery.IsBleTurnedOn;

        public IEnumerable<IBleProduct> DiscoveredProductsNotOnAccount
        {
            get
            {
                lock (_listLock)
                {
                    // ToImmutableList forces the lazy Where to run inside the lock, so the account
                    // check runs for each product while the lock is held. The caller then
                    // enumerates a copy.
                    return _discoveredProducts.Where(p => !IsProductAlreadyPairedToAccount(p)).ToImmutableList();
                }
            }
        }

        public IEnumerable<IBleProduct> AllDiscoveredProducts
        {
            get
            {
                lock (_listLock)
                {
                    return _discoveredProducts.ToImmutableList();
                }
            }
        }


        public IEnumerable<IRalvinexCaseBleProduct> DiscoveredCaseProducts
        {
            get
            {
                lock (_listLock)
                {
                    return _discoveredCases.ToImmutableList();
                }
            }
        }

        private IProductList ProductList => _productList.Value;
        private IBleDiscovery BleDiscovery => _bleDiscovery.Value;
        private IBlePortableAudioFactory BlePortableAudioFactory => _blePortableAudioFactory.Value;

        public void StartInBackground()
        {
            BleDiscovery.Start();
        }

        /// <summary>
        /// The restart runs synchronously. Any exception is logged and swallowed, and the returned
        /// task is always already completed.
        /// </summary>
        public Task RestartForDiscoveryAsync(CancellationToken token)
        {
            try
            {
                BleDiscovery.RestartForDiscovery();
            }
            catch (Exception ex)
            {
                _logger.Error(ex, $"Caught unhandled exception in BleDiscoveryManager: {ex}");
            }
            return Task.FromResult(true);
        }

        public async Task StopScanningInBackgroundAsync()
        {
            await BleDiscovery.StopAsync();
        }

        public void RemoveCase(string serial)
        {
            lock (_listLock)
            {
                // A case is matched on its Serial, or on the serial read from its device when
                // Serial is null or empty. For example, a case with an empty Serial whose device
                // yields "A1" is removed by RemoveCase("A1").
                _discoveredCases.RemoveAll(p => (string.IsNullOrEmpty(p.Serial) ? p.Device.GetSerial() : p.Serial) == serial);
            }
        }

        public void RemoveProduct(string serial, string productIdentifier)
        {
            _logger.Debug(() => $"{nameof(BleDiscoveryManager)}: Removing case with serial={serial}, productIdentifier={productIdentifier}");

            // Removal is only forwarded when the source is the concrete BleDiscovery type. This
            // method does not change this manager's own lists.
            if (_bleDiscovery.Value is global::OneApp.SharedPlatforms.Services.Ble.BleDiscovery oneAppBleDiscovery)
            {
                oneAppBleDiscovery.RemoveProduct(serial, productIdentifier);
            }

            var sb = new System.Text.StringBuilder();
            sb.AppendLine("List of discovered products:");
            // Iterates a snapshot of the cases, so the lock is not held while the log text is
            // built.
            foreach (var @case in DiscoveredCaseProducts)
            {
                sb.AppendLine($"bleName={@case.BLEName}, serial={@case.Serial}");
            }

            sb.AppendLine("End of list of discovered products");
            _logger.Debug(() => sb.ToString());
        }

        /// <summary>
        /// Empties both lists without raising any no-longer-seen events.
        /// </summary>
        public void Clear()
        {
            lock (_listLock)
            {
                _discoveredProducts.Clear();
                _discoveredCases.Clear();
            }
        }

        public async Task<IRalvinexCaseBleProduct> FindCaseAsync(Func<IRalvinexCaseBleProduct, bool> matchFunc, CancellationToken token = default)
        {
            var source = new TaskCompletionSource<IRalvinexCaseBleProduct>();

            // Completes through TrySetResult, so the first matching case wins and later matches
            // are ignored.
            void CaseDiscoveredHandler(object sender, IRalvinexCaseBleProduct potentialCase)
            {
                if (matchFunc(potentialCase))
                    source.TrySetResult(potentialCase);
            }

            // The handler is subscribed before the snapshot is replayed. This way a case found
            // between the two steps is not missed, though it may be offered twice.
            CaseDiscovered += CaseDiscoveredHandler;

            foreach (var p in DiscoveredCaseProducts)
                CaseDiscoveredHandler(this, p);

            // Waits on the completion source together with the caller's token. The handler stays
            // subscribed until this await returns.
            var result = await source.Task.WaitWithTimeoutAsync(token);

            CaseDiscovered -= CaseDiscoveredHandler;

            return result;
        }

        /// <summary>
        /// Cases are routed to their own list. Products whose type cannot be resolved are dropped.
        /// Portable products are wrapped by the factory before registration, and all other products
        /// are registered as the raw BleProduct.
        /// </summary>
        private void OnBleProductDiscovered(object sender, BleProduct product)
        {
            if (product.IsCase())
            {
                CaseProductDiscovered(product);
                return;
            }

            var productType = ProductTypeFactory.GetProductTypeByBleProduct(product);
            if (productType == null || productType == ProductType.Unknown)
            {
                _logger.Debug(() => "No product type for discovered product; bleName=" + product?.BLEName);
                return;
            }

            if (productType.IsPortableProduct)
            {
                var portableAudioBle = BlePortableAudioFactory.Create(product);
                portableAudioBle.ReadAdvertisementRecords();
                RegisterDiscoveredProduct(portableAudioBle);
            }
            else
            {
                RegisterDiscoveredProduct(product);
            }
        }

        private void CaseProductDiscovered(BleProduct product)
        {
            // When the created case is not a BleProduct, its advertisement records are not read,
            // but it is still recorded below.
            var createdProduct = BlePortableAudioFactory.CreateCase(product);
            if (createdProduct is BleProduct bleProduct)
            {
                bleProduct.ReadAdvertisementRecords();
            }
            else
            {
                _logger.Error("Created case product is not type of bleProduct");
            }

            bool isNewCase;
            lock (_listLock)
            {
                // Duplicates are detected by BLE name and serial together. When the advertisement
                // differs, the stored instance is overwritten at the same index, and no event is
                // raised for that update.
                var foundCase = _discoveredCases.FirstOrDefault(other => other.BLEName == createdProduct.BLEName && other.Serial == createdProduct.Serial);
                isNewCase = foundCase == null;
                if (foundCase != null)
                {
                    if (!foundCase.HasSameAdvertisement(createdProduct))
                    {
                        _logger.Debug(() => "Update case with newly found instance, since UUID is different");
                        _discoveredCases[_discoveredCases.IndexOf(foundCase)] = createdProduct;
                    }

                    _logger.Debug(() => "Bluetooth case was already discovered; bleName=" + createdProduct.BLEName + ", serial=" + createdProduct.Serial);
                }
                else
                {
                    _logger.Info("New bluetooth case discovered; bleName=" + createdProduct.BLEName + ", serial=" + createdProduct.Serial);
                    _discoveredCases.Add(createdProduct);
                }
            }
            // Only a case not seen before raises CaseDiscovered, and the event is raised after the
            // lock is released.
            if (isNewCase)
                CaseDiscovered?.Invoke(this, createdProduct);
        }

        private void OnBleProductNoLongerSeenInScans(object sender, BleProduct product)
        {
            _logger.Debug(() => $"Bluetooth product not longer discoverable: friendlyName={product?.FriendlyName}, serial={product?.Serial}, bleName={product?.BLEName}");
            // The lost product is checked against both lists because the callback does not say
            // which list holds it.
            HandleAudioProductNoLongerSeenInScans(product);
            HandleCaseProductNoLongerSeenInScans(product);
        }

        private void HandleAudioProductNoLongerSeenInScans(BleProduct product)
        {
            List<IBleProduct> notSeenProducts;
            lock (_listLock)
            {
                // Matches on BLE name and serial together. A null product compares both keys
                // against null, so it matches only entries whose BLE name and serial are both
                // null.
                notSeenProducts = _discoveredProducts.Where(d => d.BLEName == product?.BLEName && d.Serial == product?.Serial).ToList();
                foreach (var notSeenProduct in notSeenProducts)
                    _discoveredProducts.Remove(notSeenProduct);
            }
            foreach (var notSeenProduct in notSeenProducts)
                ProductIsNoLongerSeenInScans?.Invoke(this, notSeenProduct);
        }

        private void HandleCaseProductNoLongerSeenInScans(BleProduct product)
        {
            List<IRalvinexCaseBleProduct> notSeenCases;
            lock (_listLock)
            {
                notSeenCases = _discoveredCases.Where(d => d.BLEName == product?.BLEName && d.Serial == product?.Serial).ToList();
                foreach (var notSeenCase in notSeenCases)
                {
                    _logger.Debug(() => "Removing case since no longer discoverable: bleName=" + product?.BLEName + ", serial=" + product?.Serial);
                    _discoveredCases.Remove(notSeenCase);
                }
            }
            foreach (var notSeenCase in notSeenCases)
                CaseIsNoLongerSeenInScans?.Invoke(this, notSeenCase);
        }

        private void RegisterDiscoveredProduct(IBleProduct bleProduct)
        {
            lock (_listLock)
            {
                // A product already in the list with the same advertisement returns without an
                // event. One with a changed advertisement is removed and added again at the end,
                // so ProductDiscovered fires for new and for updated products alike.
                var foundProduct = _discoveredProducts.FirstOrDefault(other => other.BLEName == bleProduct?.BLEName && other.Serial == bleProduct?.Serial);
                if (foundProduct != null)
                {
                    if (!foundProduct.HasSameAdvertisement(bleProduct))
                    {
                        _logger.Debug(() => "Bluetooth product already discovered, but has updates " + bleProduct?.FriendlyName);
                        _discoveredProducts.Remove(foundProduct);
                    }
                    else
                    {
                        return; // already discovered
                    }
                }
                _discoveredProducts.Add(bleProduct);
            }
            _logger.Debug(() => $"New bluetooth product discovered; {(bleProduct.Device == null ? null : DeviceInfoHelper.GetProductInfoForLogging(bleProduct.Device))}, State: {bleProduct.Device?.State}");
            ProductDiscovered?.Invoke(this, bleProduct);
        }

        /// <summary>
        /// Decides whether the account already owns a product. A non-null serial, including an
        /// empty one, is compared with each account entry's serial. Without a serial, the entry's
        /// BleUuid is parsed as a Guid and compared with the product's Uuid.
        /// </summary>
        private bool IsProductAlreadyPairedToAccount(IBleProduct product)
        {
            string productSerial = product.Serial;

            if (productSerial != null)
                return ProductList.Products.Any(p => p?.ProductInfo?.Serial == productSerial);
            else
                return ProductList.Products.Any(p =>
                {
                    var bleUuidString = p?.ProductInfo?.BleUuid;
                    // Entries with a missing or unparsable BleUuid never match. For example, a
                    // serial-less product with UUID X matches only an account entry whose BleUuid
                    // text parses to X.
                    if (bleUuidString == null || !Guid.TryParse(bleUuidString, out var guid))
                        return false;

                    return product.Uuid == guid;
                });
        }
    }
}
