/*
 * Keeps a lock-guarded list of products found over Bonjour that are not yet paired to the
 * signed-in account, and raises events as entries appear, disappear or are filtered out. It has
 * two inputs: Bonjour discovery events and changes to the account product list. A find passes a
 * discoverability check and a paired check before it enters the list, and a loss removes equal
 * entries. An account change moves entries out of the list or back into it. In demo-account mode
 * the network scan is skipped and every product counts as reachable.
 */
using OneApp.Application.Factories;
using OneApp.Core;
using OneApp.Core.Events;
using OneApp.Core.Interfaces;
using OneApp.Core.Interfaces.Managers;
using OneApp.Core.Interfaces.Networking.Bonjour;
using OneApp.Core.Interfaces.Product;
using OneApp.Core.Managers;
using OneApp.Core.Models.Product;
using OneApp.Logging;
using OneApp.Utilities.Extensions;
using System;
using System.Collections.Generic;
using System.Collections.Immutable;
using System.Linq;
using System.Threading;
using System.Threading.Tasks;

namespace OneApp.Managers
{
    public class BonjourDiscoveryManager : IBonjourDiscoveryManager, IDisposable
    {
        #region Private Fields

        private static readonly ILogger _logger = LoggerFactory.CreateLogger("BonjourDiscoveryManager");
        /// <summary>
        /// Guards _discoveredProducts. C# locks are reentrant, so InitializeList can hold this lock
        /// while AddDiscoveredProduct takes it again on the same thread.
        /// </summary>
        private readonly object _listLock = new object();
        private readonly List<IDiscoveredProduct> _discoveredProducts;
        /// <summary>
        /// Each dependency is resolved on first use through the private properties below. The event
        /// subscriptions in the constructor resolve the product list and Bonjour discovery at once.
        /// </summary>
        private readonly Lazy<IApplicationEvents> _applicationEvents;
        private readonly Lazy<IProductList> _productList;
        private readonly Lazy<IBonjourDiscovery> _productDiscovery;
        private readonly Lazy<IFeatureFlagManager> _featureFlagManager;

        #endregion

        #region Constructor

        public BonjourDiscoveryManager(
            Lazy<IApplicationEvents> applicationEvents,
            Lazy<IProductList> productList,
            Lazy<IBonjourDiscovery> productDiscovery,
            Lazy<IFeatureFlagManager> featureFlagManager)
        {
            _applicationEvents = applicationEvents;
            _productList = productList;
            _productDiscovery = productDiscovery;
            _featureFlagManager = featureFlagManager;
            _discoveredProducts = new List<IDiscoveredProduct>();

            // Subscribing before InitializeList means no find between the two steps is missed. A
            // product seen on both paths ends up as one entry, because AddDiscoveredProduct
            // replaces a matching entry.
            BonjourDiscovery.ProductDiscovered += HandleProductDiscoveredOnBonjour;
            BonjourDiscovery.ProductChanged += HandleProductChangedOnBonjour;
            BonjourDiscovery.ProductLost += HandleDiscoveredProductLostOnBonjour;
            ProductList.OnAllProductsChanged += HandleAccountProductsChanged;

            InitializeList();
        }

        #endregion

        #region Public Events

        public event EventHandler<DiscoveredProductEventArgs> ProductLost;
        public event EventHandler<DiscoveredProductEventArgs> ProductDiscovered;
        public event EventHandler<DiscoveredProductEventArgs> FilteredAwayProduct;

        #endregion

        #region Public Properties

        public IEnumerable<IDiscoveredProduct> DiscoveredProducts
        {
            get
            {
                lock (_listLock)
                {
                    // Returns a copy taken under the lock, so callers can enumerate it while the
                    // handlers go on changing the list.
                    return _discoveredProducts.ToImmutableList();
                }
            }
        }

        #endregion

        #region Private Properties

        private IProductList ProductList => _productList.Value;
        private IApplicationEvents ApplicationEvents => _applicationEvents.Value;
        private IBonjourDiscovery BonjourDiscovery => _productDiscovery.Value;
        private IFeatureFlagManager FeatureFlagManager => _featureFlagManager.Value;

        #endregion

        #region Public Methods

        /// <summary>
        /// Completes synchronously. In demo mode any product counts as reachable; otherwise the
        /// product must match an entry in the Bonjour layer's current reachable set.
        /// </summary>
        public Task<bool> IsReachableOnNetworkAsync(IDiscoveredProduct product)
        {
            if (ApplicationEvents.IsSignedIntoDemoAccount)
            {
                return Task.FromResult(true);
            }
            return Task.FromResult(BonjourDiscovery.AllReachableProducts.Any(p => p.Matches(product)));
        }

        /// <summary>
        /// Reapplies Bonjour reachability to account products. Portable products and products whose
        /// connection manager is not IBonjourAware are skipped. A serial match only sets
        /// reachability to true; this method never clears it.
        /// </summary>
        public void Resume()
        {
            var reachableProducts = BonjourDiscovery.AllReachableProducts;
            foreach (var product in ProductList.Products.Where(x => !x.IsPortableProduct))
            {
                // Matching here uses the serial alone, not the Matches comparison used elsewhere
                // in this class.
                bool reachable = reachableProducts.Any(x => x.Serial == product?.ProductInfo?.Serial);
                if (!(product?.ConnectionManager is IBonjourAware bonjourAware))
                    continue;

                if (reachable)
                {
                    _logger.Info("Set " + product.FriendlyName + " to connected, since it was reachable before background started");
                    bonjourAware.SetBonjourReachability(true);
                }
            }
        }

        public void StartInBackground()
        {
            if (!ApplicationEvents.IsSignedIntoDemoAccount)
            {
                BonjourDiscovery.Start();
            }
        }

        /// <summary>
        /// Demo accounts get a short simulated scan instead of a restart. Cancellation is logged at
        /// trace level and any other exception is logged as an error, so neither makes the returned
        /// task fault.
        /// </summary>
        public async Task RestartForDiscoveryAsync(CancellationToken token)
        {
            try
            {
                if (ApplicationEvents.IsSignedIntoDemoAccount)
                {
                    await PerformSimulatedDiscoveryAsync(token);
                    return;
                }

                _logger.Info("Restarting Bonjour product discovery");
                BonjourDiscovery.RestartForDiscovery();
            }
            catch (TaskCanceledException _)
            {
                _logger.Trace(() => "Scanning task canceled");
            }
            catch (OperationCanceledException _)
            {
                _logger.Trace(() => "Scanning task canceled");
            }
            catch (Exception e)
            {
                _logger.Error(e, $"Caught unhandled exception in BonjourDiscoveryManager: {e}");
            }
        }

        public void Dispose()
        {
            BonjourDiscovery.ProductDiscovered -= HandleProductDiscoveredOnBonjour;
            BonjourDiscovery.ProductChanged -= HandleProductChangedOnBonjour;
            BonjourDiscovery.ProductLost -= HandleDiscoveredProductLostOnBonjour;
            ProductList.OnAllProductsChanged -= HandleAccountProductsChanged;
        }

        #endregion

        #region Private Methods

        /// <summary>
        /// Only waits 10 ms. Task.Delay signals cancellation with TaskCanceledException, which is
        /// swallowed here, so the caller returns normally either way.
        /// </summary>
        private async Task PerformSimulatedDiscoveryAsync(CancellationToken cancellationToken)
        {
            try
            {
                await Task.Delay(TimeSpan.FromMilliseconds(10), cancellationToken);
            }
            catch (TaskCanceledException)
            {
            }
            catch (Exception e)
            {
                _logger.Info(e, "Failed while simulating discovery");
            }
        }

        private void OnProductRemoved(IDiscoveredProduct product)
        {
            ProductLost?.Invoke(this, new DiscoveredProductEventArgs(product));
        }

        private void OnProductDiscovered(IDiscoveredProduct product)
        {
            ProductDiscovered?.Invoke(this, new DiscoveredProductEventArgs(product));
        }

        /// <summary>
        /// The experimental feature flag takes precedence over the product type's own setting. An
        /// InvalidOperationException from either call makes the product undiscoverable instead of
        /// propagating.
        /// </summary>
        private bool CanBeDiscovered(IDiscoveredProduct product)
        {
            try
            {
                if (FeatureFlagManager.CanProductBeDiscoveredExperimentally(product))
                    return true;

                return ProductTypeFactory.GetProductTypeByDiscoveredProduct(product).CanBeDiscovered;
            }
            catch (InvalidOperationException )
            {
                return false;
            }
        }
        #endregion

        #region Event Handlers

        private void HandleProductDiscoveredOnBonjour(object sender, DiscoveredProductEventArgs e)
        {
            AddDiscoveredProduct(e.Data);
        }

        private void HandleProductChangedOnBonjour(object sender, DiscoveredProductEventArgs e)
        {
        }

        /// <summary>
        /// Removes entries equal to the lost product while holding the lock. It then raises
        /// ProductLost for each one after the lock is released, so subscribers run without holding
        /// it.
        /// </summary>
        private void HandleDiscoveredProductLostOnBonjour(object sender, DiscoveredProductEventArgs e)
        {
            List<IDiscoveredProduct> productsToBeRemoved;
            lock (_listLock)
            {
                // Internal and debug builds only: logs the account product's connection state.
                if (StaticBuildTypeManager.IsInternalOrDebug)
                {
                    CheckProductConnection(e.Data);
                }
                // Uses Equals here, while adding uses Matches. Copying the matches to a list first
                // keeps _discoveredProducts from changing while it is being enumerated.
                productsToBeRemoved = _discoveredProducts.Where(p => p.Equals(e.Data)).ToList();
                foreach (var itemToBeRemoved in productsToBeRemoved)
                {
                    _discoveredProducts.Remove(itemToBeRemoved);
                }
            }

            foreach (var itemToBeRemoved in productsToBeRemoved)
            {
                OnProductRemoved(itemToBeRemoved);
            }
        }

        /// <summary>
        /// A product that fails the discoverability check raises FilteredAwayProduct and goes no
        /// further. Otherwise a matching entry is replaced by the newly reported object, as long as
        /// the product is not on the account. If it is on the account, the old entry is dropped
        /// without a ProductLost event.
        /// </summary>
        private void AddDiscoveredProduct(IDiscoveredProduct product)
        {
            if (!CanBeDiscovered(product))
            {
                _logger.Debug(() => $"The product {product} cannot be included in the discovery process");
                if (FilteredAwayProduct != null)
                {
                    FilteredAwayProduct(this, new DiscoveredProductEventArgs(product));
                }

                return;
            }

            bool productReappeared = false;
            lock (_listLock)
            {
                var existing = _discoveredProducts.FirstOrDefault(p => p.Matches(product));
                if (existing != null)
                {
                    _discoveredProducts.Remove(existing);
                }

                if (!IsProductAlreadyPairedToAccount(product))
                {
                    _discoveredProducts.Add(product);

                    // ProductDiscovered is raised only when no matching entry existed before. A
                    // rediscovery swaps the entry without raising any event.
                    if (existing == null)
                    {
                        productReappeared = true;
                    }
                    else
                    {
                        _logger.Debug(() => $"Product rediscovered: {product.FriendlyName} (SN: {product.Serial})");
                    }
                }
                else
                {
                    _logger.Debug(() => $"Product already on account: {product.FriendlyName} (SN: {product.Serial})");
                }
            }
            // Raised after this method's lock is released. When InitializeList is the caller, its
            // outer lock is still held.
            if (productReappeared)
            {
                OnProductDiscovered(product);
                _logger.Info($"Discovered new product name: {product.FriendlyName} address: {product.IpAddress} httpPort: {product.HttpPort} coapPort: {product.CoapPort}");
            }
        }

        /// <summary>
        /// Logs only OctaDigital products known to the account. Any other product, including an
        /// unknown serial, is ignored.
        /// </summary>
        private void CheckProductConnection(IDiscoveredProduct data)
        {
            var foundProduct = ProductList.ResolveBySerialNumber(data.Serial);
            if (foundProduct?.ProductType?.ProductSoftware == ProductSoftware.OctaDigital)
            {
                _logger.Debug(() => $"product {foundProduct.LogName} is lost on bonjour, connected state is {foundProduct.ConnectionManager.IsConnected}");
            }
        }

        /// <summary>
        /// Any change to the account list drops newly paired products from the discovered list,
        /// raising ProductLost for each, and adds unpaired ones back; a newly paired product found
        /// before it was on the account is marked reachable (discovery raises no second find).
        /// </summary>
        private void HandleAccountProductsChanged(object sender, ReadOnlyCollectionChangedEventArgs<IProduct> e)
        {
            // Paired entries are collected and removed in one locked step, so no find can change
            // the list between the check and the removal.
            List<IDiscoveredProduct> pairedProducts;
            lock (_listLock)
            {
                pairedProducts = _discoveredProducts.Where(IsProductAlreadyPairedToAccount).ToList();
                _discoveredProducts.RemoveAll(pairedProducts.Contains);
            }

            foreach (var pairedProduct in pairedProducts)
            {
                OnProductRemoved(pairedProduct);
            }

            // Runs after the ProductLost events, so subscribers see the removals before any
            // re-additions.
            InitializeList();
            Resume();
        }

        /// <summary>
        /// A null product yields false rather than throwing.
        /// </summary>
        private bool IsProductAlreadyPairedToAccount(IDiscoveredProduct product) =>
            ProductList.Products.Any(p => product?.Matches(p?.ProductInfo) ?? false);

        /// <summary>
        /// Seeds the list from every product the Bonjour layer currently reports as reachable,
        /// through the same checks as live finds. Holding the lock across the loop makes the whole
        /// seed a single step for readers of DiscoveredProducts.
        /// </summary>
        private void InitializeList()
        {
            lock (_listLock)
            {
                foreach (var existing in BonjourDiscovery.AllReachableProducts)
                {
                    if (CanBeDiscovered(existing))
                    {
                        AddDiscoveredProduct(existing);
                    }
                }
            }
        }
        #endregion

    }
}
