/*
 * Keeps the in-memory set of product objects in step with the account's paired-device list and
 * hands out immutable snapshots of it. UpdateProductList is the central path: it reads product
 * infos from the account manager and reconciles _products against them by id, creating and
 * disposing products. It also refreshes the jabber-id index and the snapshot, and renumbers sort
 * indices when membership changed. It runs on boot, on the account's list-updated event, on the
 * first read of Products, and after reordering or adding. Removal, reordering and info updates
 * write back through the account manager, while sign-out clears the list so the next read rebuilds
 * it.
 */
using System.Collections.Immutable;
using System.Collections.ObjectModel;
using System.Text;
using OneApp.Syrotec.Interfaces;
using OneApp.Dratedex.Constants;
using OneApp.Dratedex.Models;
using OneApp.Dratedex.Models.Product;
using OneApp.Dratedex.Modules.Product;
using OneApp.Application.Interfaces;
using OneApp.Controls.Utilities;
using OneApp.Core.Events;
using OneApp.Core.Interfaces;
using OneApp.Core.Interfaces.Managers;
using OneApp.Core.Interfaces.Monitors;
using OneApp.Core.Interfaces.Monitors.Product;
using OneApp.Core.Interfaces.Networking;
using OneApp.Core.Interfaces.Product;
using OneApp.Core.Interfaces.Services;
using OneApp.Core.Models;
using OneApp.Core.Models.Messaging;
using OneApp.Core.Models.Messaging.Analytics;
using OneApp.Core.Models.Networking;
using OneApp.Core.Models.Product;
using OneApp.Core.Services;
using OneApp.Logging;
using OneApp.SharedPortableAudio.Models;
using OneApp.Utilities;
using OneApp.Utilities.Extensions;
using OneApp.Utilities.Messaging;
using OneApp.Utilities.Threading;
using OneAppCore;

namespace OneApp.Managers;

public class ProductList : IProductList
{
    private static readonly ILogger _logger = LoggerFactory.CreateLogger(nameof(ProductList));
    /// <summary>
    /// Dependencies are wrapped in Lazy and resolved on first use through the private properties
    /// below; the constructor itself resolves the account manager and messenger hub at once.
    /// </summary>
    private readonly Lazy<ITinyMessengerHub> _messengerHub;
    private readonly Lazy<IAccountManager> _accountManager;
    private readonly IProductFactory _productFactory;
    private readonly Lazy<IProductMonitor> _productMonitor;
    private readonly Lazy<IFeatureFlagManager> _featureFlagManager;
    private readonly Lazy<IDeviceLocationManager> _deviceLocationManager;
    /// <summary>
    /// Snapshot returned by Products; null means not yet loaded (initially and after sign-out),
    /// which makes the next Products read load the list. It is rebuilt after each change to
    /// _products.
    /// </summary>
    private IImmutableList<IProduct> _immutableProducts;
    /// <summary>
    /// Guards _products, _immutableProducts and _jabberIdLookup during reconciliation, removal,
    /// sign-out and jabber-id changes.
    /// </summary>
    private readonly Lock _lockList = new Lock();
    /// <summary>
    /// Only guards the already-loaded check in InitializeProductList, not the load that follows it.
    /// </summary>
    private readonly Lock _lockInitialized = new Lock();
    /// <summary>
    /// Maps jabber id to product for ResolveByJabberId; filled when UpdateProductList creates
    /// products and rekeyed by HandleJabberIdChanged.
    /// </summary>
    private readonly Dictionary<string, IProduct> _jabberIdLookup = new Dictionary<string, IProduct>();

    private readonly List<IProduct> _products = new List<IProduct>();

    public event EventHandler<ReadOnlyCollectionChangedEventArgs<IProduct>> OnAllProductsChanged;
    public event EventHandler<ProductEventArgs> DiscoveredProductAdded;

    public ProductList(
        Lazy<ITinyMessengerHub> messengerHub,
        Lazy<IAccountManager> accountManager,
        IProductFactory productFactory,
        Lazy<IProductMonitor> productMonitor,
        Lazy<IFeatureFlagManager> featureFlagManager,
        Lazy<IDeviceLocationManager> deviceLocationManager)
    {
        _messengerHub = messengerHub;
        _accountManager = accountManager;
        _productFactory = productFactory;
        _productMonitor = productMonitor;
        _featureFlagManager = featureFlagManager;
        _deviceLocationManager = deviceLocationManager;

        // Every account list update reloads the products and raises OnAllProductsChanged.
        AccountManager.OnProductListUpdated += MergeAccountProductsIntoProducts;
        MessengerHub.Subscribe<SignedOutMessage>(_ =>
        {
            SignOut();
        });
        // Boot completion triggers the first load; InitializeProductList returns early if a
        // snapshot already exists.
        MessengerHub.SubscribeAndReplay<BootCompletedMessage>(m =>
        {
            InitializeProductList();
        });
    }

    private ITinyMessengerHub MessengerHub => _messengerHub.Value;

    private IAccountManager AccountManager => _accountManager.Value;

    private IProductMonitor ProductMonitor => _productMonitor.Value;

    public IReadOnlyCollection<IProduct> Products
    {
        get
        {
            // The null check and the load both run under the list lock, so a second concurrent
            // first read waits and then finds the snapshot set.
            using (_lockList.EnterScope())
            {
                if (_immutableProducts is null)
                {
                    InitializeProductList();
                    // Sets the snapshot even if UpdateProductList failed and only logged, so an
                    // empty or partial list still counts as loaded and later reads do not load
                    // again.
                    _immutableProducts = _products.ToImmutableList();
                }
            }

            return _immutableProducts;
        }
    }

    public IReadOnlyCollection<IProduct> OrderedProducts
    {
        get
        {
            var productList = new List<IProduct>();

            // Sorts a fresh copy by HomeViewSortIndex; OfType drops null entries, a null
            // ProductInfo gives a null key that sorts first, and OrderBy is stable, so equal
            // indices keep list order.
            productList.AddRange(Products.OfType<IProduct>().OrderBy(x => x.ProductInfo?.HomeViewSortIndex));

            return new ReadOnlyCollection<IProduct>(productList);
        }
    }

    private IDeviceLocationManager DeviceLocationManager => _deviceLocationManager.Value;

    private IFeatureFlagManager FeatureFlagManager => _featureFlagManager.Value;

    public async Task<bool> RemoveProductAsync(IProduct product, string reason)
    {
        // Reading Products here may trigger the first load; a null product is logged before being
        // rejected.
        _logger.Info($"Removing product {product} from product list with {Products.Count} current products");

        if (product == null)
        {
            return false;
        }

        // Requires exactly one equal entry: zero or several matches return false before the
        // account, connections or list are touched.
        var numberOfProductsRemoved = Products.Count(p => p?.Equals(product) == true);

        if (numberOfProductsRemoved == 0)
        {
            _logger.Warn($"Attempted to remove a product ({product.LogName}) that was not part of the product list");
            return false;
        }

        if (numberOfProductsRemoved > 1)
        {
            _logger.Warn($"Attempted to remove a product ({product.LogName}) but removed more than one product from the list");
            return false;
        }

        bool wasDeleted;
        try
        {
            // The account removal comes first; if it reports failure nothing local changes.
            wasDeleted = await AccountManager.RemovePairedDeviceAsync(product.ProductInfo, reason);
            if (wasDeleted == false)
            {
                _logger.Error($"Failed to remove product from the account with serialnumber: {product.ProductInfo?.Serial}");
                return false;
            }

            // After the account removal, the product's connection is closed, and for Syrotec
            // products with a connected case, the case connection too.
            product.ConnectionManager.Disconnect();

            if (product is ISyrotecProduct syrotecProduct)
            {
                var productCase = syrotecProduct.SyrotecProductCaseManager?.ProductCase;

                if (productCase?.IsConnected == true)
                {
                    productCase.ConnectionManager.Disconnect();
                }
            }
            // A failed zone removal is only logged and does not stop the removal.
            if (await DeviceLocationManager.RemoveProductFromZoneAsync(product.ProductInfo?.Serial) == false)
            {
                _logger.Warn($"Failed to remove product from zone with serial - {product.ProductInfo.Serial}");
            }
            MessengerHub.Publish(HomeEditedAnalyticsMessage.HomeProductsRemoved(new List<string> { product?.ProductInfo?.ProductType }, true));
            // Local removal runs under the list lock: drop the product and its jabber-id entry,
            // dispose it, then refresh the snapshot so Products reflects the removal.
            using (_lockList.EnterScope())
            {
                _products.RemoveAll(p => p.Equals(product));
                _jabberIdLookup.Remove(product.ProductInfo.JabberId);
                _productFactory.DisposeProduct(product);
                _immutableProducts = _products.ToImmutableList();
            }
        }
        catch (Exception ex)
        {
            _logger.Error(ex, "Error removing product from the cloud");
            return false;
        }
        return wasDeleted;
    }

    public void UpdateOrderedProducts(List<IProduct> list, bool shouldUpdateOrder = false)
    {
        // Null or empty lists are ignored. Otherwise the list's own order becomes the sort order
        // (first item gets 0); it is saved in the background and followed by a reload that raises
        // OnAllProductsChanged.
        if (list != null && list.Any())
        {
            SetProductOrderIndex(list, shouldUpdateOrder);
            ReloadProducts(raiseChangeEvent: true);
        }
    }

    public void UpdateHiddenProducts()
        => OnAllProductsChanged.Invoke(this, new ReadOnlyCollectionChangedEventArgs<IProduct>(Products));

    public async Task UpdateProductInfoAsync(ProductInfo productInfo)
    {
        if (productInfo is null)
        {
            return;
        }

        // Reads the live _products list, not the snapshot; the first product with the same serial
        // is updated in place, then the whole info list is saved without reordering.
        var existingProductInfos = _products.Where(p => p != null).Select(x => x.ProductInfo).ToList();
        var matchingProduct = existingProductInfos.FirstOrDefault(x => x?.Serial == productInfo.Serial);

        if (matchingProduct is null)
        {
            _logger.Warn("Could not find the productinfo to update");
            return;
        }

        matchingProduct.SoftwareVersion = productInfo.SoftwareVersion;
        matchingProduct.PreviousSoftwareVersion = productInfo.SoftwareVersion;
        matchingProduct.Key = productInfo.Key;
        matchingProduct.RegisterForSynchronization();
        await AccountManager.UpdateProductsLocallyAsync(existingProductInfos, shouldUpdateOrder: false);
    }

    public async Task<IProduct> AddDeviceToAccountAsync(ProductInfo productInfo)
    {
        _logger.Info("Submitting product information to the server.");
        await AccountManager.AddPairedDeviceAsync(productInfo);

        // Looks the new device up by serial; on a miss the list is rebuilt from the account
        // without raising OnAllProductsChanged and searched once more. DiscoveredProductAdded then
        // carries the result.
        var product = Products.FirstOrDefault(x => x.ProductInfo.Serial == productInfo.Serial);

        if (product is null)
        {
            _logger.Info("Newly added bnr product was not created as a product, so we try to refresh");
            ReloadProducts(false);
            product = Products.FirstOrDefault(x => x.ProductInfo.Serial == productInfo.Serial);
        }

        FeatureFlagManager.UpdateProductSoftwareFeatures(product);

        DiscoveredProductAdded?.Invoke(this, new ProductEventArgs(product));

        return product;
    }

    public void InitializeProductList()
    {
        // A loaded list means a snapshot exists; the load itself runs outside this lock.
        using (_lockInitialized.EnterScope())
        {
            if (_immutableProducts != null) // If already initialized
            {
                return;
            }
        }
        UpdateProductList();
    }


    /// <summary>
    /// Maps a JabberId to a product in the product list.
    /// </summary>
    public IProduct ResolveByJabberId(string jabberId)
    {
        IProduct product = null;

        // A null id returns null; only products indexed by UpdateProductList or rekeyed by
        // HandleJabberIdChanged are found.
        if (jabberId != null)
        {
            _jabberIdLookup.TryGetValue(jabberId, out product);
        }

        return product;
    }

    /// <summary>
    /// Gets a product by its serial number.
    /// </summary>
    public IProduct ResolveBySerialNumber(string serialNumber)
    {
        if (string.IsNullOrWhiteSpace(serialNumber))
        {
            return null;
        }

        // Compares serials with string.Equals, so the match is exact and case-sensitive; the first
        // match in the snapshot wins.
        return Products.FirstOrDefault(p => p.ProductInfo.Serial.Equals(serialNumber));
    }

    private void SignOut()
    {
        // Clears the list and snapshot so the next Products read loads the products again, then
        // stops the monitor outside the lock.
        using (_lockList.EnterScope())
        {
            _products.Clear();
            _immutableProducts = null;
        }
        ProductMonitor.Stop();
    }

    private void MergeAccountProductsIntoProducts(object sender, EventArgs args)
    {
        ReloadProducts(true);
    }

    private void ReloadProducts(bool raiseChangeEvent)
    {
        UpdateProductList();

        if (raiseChangeEvent)
        {
            OnAllProductsChanged?.Invoke(this, new ReadOnlyCollectionChangedEventArgs<IProduct>(Products));
        }
    }

    private void UpdateProductList()
    {
        // Infos are fetched from the account outside the lock, then reconciled under it.
        // Exceptions are logged and not rethrown, leaving whatever state was reached.
        try
        {
            var shouldUpdateProductOrder = false;
            var productInfoList = AccountManager.GetProducts();

            using (_lockList.EnterScope())
            {
                // Weave is given a match on ProductInfo.Id, a callback for products being dropped
                // (unindex, unsubscribe, dispose) and a factory callback for infos to create;
                // either callback marks that membership changed.
                _products.Weave(
                    productInfoList,
                    (product, productInfo) => product?.ProductInfo.Id == productInfo?.Id,
                    product =>
                    {
                        shouldUpdateProductOrder = true;

                        _logger.Trace(() => "Removing product:" + product);
                        _jabberIdLookup.Remove(product.ProductInfo.JabberId);
                        UnsubscribeFromProductEvents(product);
                        _productFactory.DisposeProduct(product);
                    },
                    bnrProductInfo =>
                    {
                        shouldUpdateProductOrder = true;
                        var product = _productFactory.CreateProduct(bnrProductInfo);

                        if (product is not null)
                        {
                            // Indexer assignment overwrites, so if two products share a jabber id
                            // the later one owns the entry. A null product is neither indexed nor
                            // subscribed.
                            _jabberIdLookup[product.ProductInfo.JabberId] = product;
                            SubscribeToProductEvents(product);
                        }
                        else
                        {
                            _logger.Info("Product could not be created from BnrInfo:" + bnrProductInfo);
                        }

                        return product;
                    });

                _immutableProducts = _products.ToImmutableList();

                _logger.Debug(() => $"Product count: {Products.Count}");

                if (shouldUpdateProductOrder)
                {
                    // Only after a membership change, products are sorted by their stored index
                    // and renumbered from 0 to close gaps, e.g. remaining indices 0, 3, 7 become
                    // 0, 1, 2. _products keeps its own order; only the indices and the saved infos
                    // change.
                    var orderedProducts = _products?.OrderBy(o => o.ProductInfo.HomeViewSortIndex)?.ToList();

                    if (orderedProducts != null)
                    {
                        SetProductOrderIndex(orderedProducts);
                    }
                }

                var stringBuilder = new StringBuilder();

                stringBuilder.Append("Products on account: ");

                _products.ForEach(p =>
                {
                    stringBuilder.Append("\n\t");
                    stringBuilder.Append($"FriendlyName={p.FriendlyName}");
                    stringBuilder.Append($" (TypeName={p.ProductType.TypeName})");
                    stringBuilder.Append($"SN={p.ProductInfo?.Serial}");
                    stringBuilder.Append($"CloudIpAddress={p.ProductInfo.CloudIpAddress}");
                });

                stringBuilder.Append("]");

                _logger.Info(stringBuilder.ToString());
            }

            // The monitor is registered and started only when it reports not started, after the
            // list has been reconciled.
            if (!ProductMonitor.IsStarted)
            {
                ProductMonitor.RegisterProductList(this);
                ProductMonitor.Start();
            }
        }
        catch (Exception ex)
        {
            _logger.Error(ex, $"Failed to load products from accountmanager into products manager: {ex.Message}");
        }

    }

    private void SetProductOrderIndex(List<IProduct> list, bool shouldUpdateOrder = false)
    {
        var index = 0;

        foreach (var product in list)
        {
            // Writes positions 0..n-1 in list order, then saves all infos in the background
            // without waiting; a save failure is only logged as a warning, and the in-memory
            // indices stay set.
            product.ProductInfo.HomeViewSortIndex = index;

            index++;
        }
        BackgroundTask.RunNonBlocking(AccountManager.UpdateProductsLocallyAsync(list.Select(p => p.ProductInfo).ToList(), shouldUpdateOrder), ex =>
        {
            _logger.Warn("Something went wrong when updating product order, " + ex.Message);
        });
    }

    private void SubscribeToProductEvents(IProduct product)
    {
        // Only DratedexProduct raises jabber-id changes, so products of other types keep the id they
        // were indexed under.
        if (product is DratedexProduct dratedexProduct)
        {
            dratedexProduct.JabberIdChanged += HandleJabberIdChanged;
        }
    }

    private void UnsubscribeFromProductEvents(IProduct product)
    {
        if (product is DratedexProduct dratedexProduct)
        {
            dratedexProduct.JabberIdChanged -= HandleJabberIdChanged;
            // Dropping a DratedexProduct also disconnects its connection; other product types are
            // only disposed by the caller.
            dratedexProduct.ConnectionManager.Disconnect();
        }
    }

    private void HandleJabberIdChanged(object sender, ProductEventArgs e)
    {
        using (_lockList.EnterScope())
        {
            // Finds the product's old key by scanning the index values by reference; a product not
            // in the index is ignored.
            var kvPair = _jabberIdLookup.FirstOrDefault(kv => kv.Value == e.Product);

            if (kvPair.Value != null)
            {
                var oldJabberId = kvPair.Key;
                var newJabberId = e.Product.ProductInfo.JabberId;

                if (_jabberIdLookup.Remove(oldJabberId))
                {
                    // Dictionary.Add throws ArgumentException if newJabberId is already a key.
                    _jabberIdLookup.Add(newJabberId, e.Product);
                    _logger.Info($"Replacing jabber-id for product {e.Product.FriendlyName}: old jabberid={oldJabberId}, new jabberid={newJabberId}");
                }
            }
        }
    }
}
