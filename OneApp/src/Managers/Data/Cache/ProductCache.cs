/*
 * Keeps the account's paired products in memory, backed by a stored collection that a refresh
 * helper loads from the cloud repository and pushes back item by item. Readers get an immutable
 * snapshot that is rebuilt under a lock after a local add or remove, or when the helper reports an
 * update. Each rebuild sets HomeViewSortIndex from a saved list of JabberIds. Adding registers the
 * product in the cloud as user or owner before storing it locally and moving it to the top of that
 * order. Messenger messages start background refreshes and pushes, and InitializeAsync loads the
 * saved order before the first refresh.
 */
using System.Collections.Immutable;
using OneApp.Application.Factories;
using OneApp.Application.Interfaces.Caches;
using OneApp.Cloud;
using OneApp.Cloud.Exceptions;
using OneApp.Cloud.Models;
using OneApp.Cloud.Models.Base;
using OneApp.Core.Events;
using OneApp.Core.Exceptions;
using OneApp.Core.Extensions;
using OneApp.Core.Interfaces.Managers;
using OneApp.Core.Interfaces.Services;
using OneApp.Core.Interfaces.Storage;
using OneApp.Core.Models;
using OneApp.Core.Models.Messaging;
using OneApp.Core.Models.Product;
using OneApp.Core.Models.Product.Device;
using OneApp.Core.Synchronization;
using OneApp.Logging;
using OneApp.Utilities.Extensions;
using OneApp.Utilities.Threading;

namespace OneApp.Managers.Data.Cache;

public class ProductCache : ICollectionCache<ProductInfo>
{
    private const string PairedDevicesStorageKey = "paireddevicesstoragekey-01";
    private const string ProductOrderKey = "productorderkey";
    private const string ErrorPreventedByBrandProtection = "Error_PreventedByBrandProtection";
    /// <summary>
    /// 30 * 1000 gives 30000, which InitializeAsync applies as the refresh helper's TimeOut;
    /// SetUpdateTime can replace it later.
    /// </summary>
    private const int DefaultTimeOut = 30 * 1000;
    private static readonly ILogger _logger = LoggerFactory.CreateLogger(nameof(ProductCache));

    /// <summary>
    /// Wraps _cache and is handed this class's load, save and per-item update methods as callbacks,
    /// so cloud traffic for the collection goes through it.
    /// </summary>
    private readonly CacheRefreshCollection<ComparableList<ProductInfo>, ProductInfo> _cacheRefresh;
    /// <summary>
    /// Local collection kept in the storage service under PairedDevicesStorageKey; AddAsync and
    /// RemoveAsync change it directly.
    /// </summary>
    private readonly CachedCollection<ProductInfo, ComparableList<ProductInfo>> _cache;
    private readonly Lazy<ITinyMessengerHub> _messengerHub;
    private readonly Lazy<INotificationManager> _notificationManager;
    private readonly Lazy<IRepository> _repository;
    private readonly Lazy<INetworkService> _networkService;
    /// <summary>
    /// Guards reads and rebuilds of _products in Get, UpdateImmutable and Clear.
    /// </summary>
    private readonly System.Threading.Lock _lock = new();
    /// <summary>
    /// Snapshot handed to callers; stays null until Get or UpdateImmutable builds it, and Clear
    /// sets it back to null.
    /// </summary>
    private ImmutableList<ProductInfo> _products;
    /// <summary>
    /// JabberIds in display order; a product's position in this list becomes its HomeViewSortIndex.
    /// </summary>
    private ProductOrderInfo _productOrder = new();

    public ProductCache(
        Lazy<ITinyMessengerHub> messengerHub,
        Lazy<IRepository> repository,
        Lazy<IStorageService> storageService,
        Lazy<INetworkService> networkService,
        Lazy<INotificationManager> notificationManager)
    {
        _messengerHub = messengerHub;
        _repository = repository;
        _networkService = networkService;
        _notificationManager = notificationManager;
        // Storage is resolved here at construction, while the other lazy services are resolved on
        // first use.
        _cache = new CachedCollection<ProductInfo, ComparableList<ProductInfo>>(storageService.Value, PairedDevicesStorageKey);
        _cacheRefresh = new CacheRefreshCollection<ComparableList<ProductInfo>, ProductInfo>(_cache, LoadProductsAsync, SaveProductsAsync, UpdateAsync);
        // Any refresh result rebuilds the snapshot and raises OnCollectionUpdated through
        // UpdateImmutable.
        _cacheRefresh.OnCacheUpdated += CacheRefreshOnOnCacheUpdated;
        MessengerHub.Subscribe<RefreshProductsMessage>(_ =>
        {
            // Fire-and-forget so the messenger callback returns at once; failures are only logged.
            BackgroundTask.RunNonBlocking(UpdateCollectionAsync(), ex => _logger.Error(ex, "Exception while trying to update products"));
        });

        MessengerHub.Subscribe<PushProductsMessage>(_ =>
        {
            BackgroundTask.RunNonBlocking(_cacheRefresh.CheckForDirtyAsync(), ex => _logger.Error(ex, "Exception while trying to push products"));
        });
    }

    public event EventHandler OnCollectionUpdated;

    /// <summary>
    /// Counts the current snapshot only and does not trigger a load, so it is 0 until Get or an
    /// update has built one.
    /// </summary>
    public int Count => _products?.Count ?? 0;

    private IRepository Repository => _repository.Value;

    private ITinyMessengerHub MessengerHub => _messengerHub.Value;

    private INetworkService NetworkService => _networkService.Value;

    private INotificationManager NotificationManager => _notificationManager.Value;

    public async Task InitializeAsync()
    {
        _cacheRefresh.TimeOut = DefaultTimeOut;
        // The saved order must be loaded before the refresh, so the first snapshot uses it rather
        // than appending every product as unknown.
        await UpdateProductOrderAsync();
        await _cacheRefresh.UpdateAsync();
    }

    public ImmutableList<ProductInfo> Get()
    {
        using (_lock.EnterScope())
        {
            // Rebuilds when there is no snapshot or it is the shared Empty instance, so an empty
            // result is tried again on the next call.
            if (_products == null || _products == ImmutableList<ProductInfo>.Empty)
            {
                var products = _cacheRefresh.Get();
                ApplyProductOrder(products);
                // A null collection from the refresh helper becomes Empty here, unlike
                // UpdateImmutable, which stores null.
                _products = products?.ToImmutableList() ?? ImmutableList<ProductInfo>.Empty;
            }
        }

        return _products;
    }

    public async Task<ProductInfo> AddAsync(ProductInfo item)
    {
        item.ThrowIfParameterIsNull(nameof(item));

        RegisteredDeviceInfo registeredDeviceInfo;

        // These products, once on the account, skip cloud registration, so registeredDeviceInfo stays null.
        if (ProductTypeFactory.GetByProductInfo(item).Capabilities.TypeCapabilities.SupportsSyrotec && _cache.Get()?.Contains(item) == true)
        {
            _logger.Info("we are adding a de16 so no need to call cloud to add it again");
            registeredDeviceInfo = null;
        }
        else
        {
            // The owner path returns an empty RegisteredDeviceInfo instead of null, so the fields
            // below get defaults rather than skipping the item.
            registeredDeviceInfo = await AddBasedOnRelationAsync(item);
        }

        DeviceCloudConfiguration configuration = registeredDeviceInfo?.DeviceCloudConfiguration;
        if (configuration != null)
        {
            item.UpdateDeviceCloudConfiguration(configuration);
        }

        // With no registration info (skipped cloud call or user path returning null), IsReloved
        // becomes false and BrandProtection null.
        item.IsReloved = registeredDeviceInfo?.IsReloved ?? false;

        item.BrandProtection = registeredDeviceInfo?.BrandProtection;

        if (registeredDeviceInfo?.ErrorCode == ErrorPreventedByBrandProtection)
        {
            item.PreventedByBrandProtection = true;
        }

        // Linked products are sent to the cloud before the item is stored, so merged cloud data is
        // saved with it.
        await HandleLinkedProductSynchronizationAsync(item);

        if (_cache.Get() == null)
        {
            // With no local collection yet, a full refresh replaces the add, so this item is not
            // moved to the top of the order here.
            await _cacheRefresh.UpdateAsync();
        }
        else
        {
            _cache.Add(item);
            // Must run before UpdateImmutable so the new item's sort index is 0 in the rebuilt
            // snapshot.
            await SetProductOrderTopAsync(item);
            UpdateImmutable();
        }

        return item;
    }

    public void SetUpdateTime(int updateTime)
    {
        _cacheRefresh.TimeOut = updateTime;
    }

    public async Task<bool> RemoveAsync(ProductInfo product, string reason = "")
    {
        var result = new CloudResponse<bool>();

        // Only products that have an Id (their serial) are deleted from the cloud. Without one, no call is made
        // and the result keeps a null error, so the method returns true.
        if (!string.IsNullOrEmpty(product.Id))
        {
            _logger.Debug($"Deleting {product.Serial} from the cloud");
            result = await Repository.DeleteAccountDeviceAsync(product.Serial, reason);
        }

        _cache.Remove(product);
        // The remaining products are written back through the refresh helper in their current sort
        // order, then the snapshot is rebuilt.
        await _cacheRefresh.SetAsync(new ComparableList<ProductInfo>(_cache.Get().OrderBy(x => x.HomeViewSortIndex)));
        UpdateImmutable();

        return result.Error == null;
    }

    public Task PushAsync()
    {
        return _cacheRefresh.CheckForDirtyAsync();
    }

    public async Task RefreshFromSourceAsync()
    {
        await _cacheRefresh.UpdateAsync();
    }

    public async Task UpdateLocallyAndMakeRequestToCloudAsync(List<ProductInfo> items, bool shouldUpdateOrder = false)
    {
        // Items are stored sorted by their current HomeViewSortIndex; e.g. A=2, B=0, C=1 is stored
        // as B, C, A.
        await _cacheRefresh.SetAsync(new ComparableList<ProductInfo>(items.OrderBy(x => x.HomeViewSortIndex)));

        if (shouldUpdateOrder)
        {
            // Saves the order from those indexes, so in the example the stored JabberIds become B,
            // C, A.
            await SaveProductOrderAsync();
        }
    }

    public void Clear()
    {
        using (_lock.EnterScope())
        {
            // Drops the snapshot and cached data but keeps _productOrder, so a later reload still
            // uses the known order.
            _products = null;
            _cacheRefresh.Clear();
        }
    }

    private async Task SaveProductOrderAsync()
    {
        var products = _cacheRefresh.Get()?.OrderBy(x => x.HomeViewSortIndex).ToList();
        // With zero or one product nothing is saved, since there is no order to keep.
        if (products?.Count > 1)
        {
            _productOrder.ProductOrder = products.Select(p => p.JabberId).ToList();
            await Repository.SaveSettingAsync(ProductOrderKey, _productOrder);
        }
    }

    private async Task UpdateProductOrderAsync()
    {
        var productOrder = await Repository.GetSettingAsync<ProductOrderInfo>(ProductOrderKey);
        if (productOrder != null)
        {
            _productOrder.ProductOrder = productOrder.ProductOrder;
        }

        // With no saved order (or an empty one), the order is taken from the products already
        // cached.
        if (_productOrder.ProductOrder.Count == 0)
        {
            await SaveProductOrderAsync();
        }
    }

    private async Task SetProductOrderTopAsync(ProductInfo productInfo)
    {
        // Moving the id to the front shifts all others down one; e.g. [a,b,c] adding c gives
        // [c,a,b], a new d gives [d,a,b,c].
        _productOrder.ProductOrder.Remove(productInfo.JabberId);
        _productOrder.ProductOrder.Insert(0, productInfo.JabberId);
        await Repository.SaveSettingAsync(ProductOrderKey, _productOrder);
    }

    /// <summary>
    /// Gives each product its index in _productOrder, appending unknown JabberIds at the end; the
    /// appended ids are kept in memory only. Ids of removed products stay in the list, so indexes
    /// can have gaps while the relative order holds. E.g. order [x,y] with products y,z gives y=1
    /// and z=2.
    /// </summary>
    private void ApplyProductOrder(ComparableList<ProductInfo> products)
    {
        if (products == null || products.Count == 0)
        {
            return;
        }

        foreach (var product in products)
        {
            var index = _productOrder.ProductOrder.IndexOf(product.JabberId);
            if (index == -1)
            {
                _productOrder.ProductOrder.Add(product.JabberId);
                index = _productOrder.ProductOrder.Count - 1;
            }

            product.HomeViewSortIndex = index;
        }
    }

    private Task UpdateCollectionAsync()
    {
        return _cacheRefresh.UpdateAsync();
    }

    private async Task<RegisteredDeviceInfo> AddBasedOnRelationAsync(ProductInfo item)
    {
        var device = item.ToDeviceInfo();

        if (item.Relation == DeviceRelation.User)
        {
            // Products with the User relation are posted as user and the result is returned as is,
            // which may be null.
            return await Repository.PostAccountDeviceAsUserAsync(device, null);
        }

        _logger.Debug(() => $"ADD DEVICE TO CLOUD \n" +
                            $"SerialNumber {device.SerialNumber} \n" +
                            $"JabberId {device.JabberId} \n" +
                            $"ServiceName {device.ServiceName}  \n" +
                            $"FriendlyName {device.FriendlyName}  \n" +
                            $"MacAddress {device.MacAddress}  \n" +
                            $"LocalIp {device.LocalIp}  \n" +
                            $"HttpPort {device.HttpPort}  \n" +
                            $"CoapPort {device.CoapPort}  \n" +
                            $"BleUuid {device.BleUuid}  \n" +
                            $"TypeNumber {device.TypeNumber}   \n" +
                            $"ItemNumber {device.ItemNumber}   \n" +
                            $"ProxyLinkType {device.ProxyLinkType}   \n" +
                            $"SoftwareVersion {device.SoftwareVersion}   \n" +
                            $"PreviousSoftwareVersion {device.PreviousSoftwareVersion}   \n" +
                            $"DeviceCloudConfiguration {device.DeviceCloudConfiguration}");

        var result = await Repository.PostAccountDeviceAsOwnerAsync(device, null);
        if (result.Result == null)
        {
            _logger.Debug(() => "Result is null");
        }

        // A null owner result becomes an empty RegisteredDeviceInfo, so AddAsync sees no
        // configuration, no brand protection and no error code.
        return result.Result ?? new RegisteredDeviceInfo();
    }

    private void CacheRefreshOnOnCacheUpdated(object sender, CacheUpdateEventArgs<ComparableList<ProductInfo>> args)
    {
        UpdateImmutable();
    }

    private void UpdateImmutable()
    {
        using (_lock.EnterScope())
        {
            var products = _cacheRefresh.Get();
            ApplyProductOrder(products);
            _products = products?.ToImmutableList();
        }

        // Raised after the lock is released, so handlers can call Get straight away.
        OnCollectionUpdated?.Invoke(this, EventArgs.Empty);
    }

    private async Task<ComparableList<ProductInfo>> LoadProductsAsync()
    {
        // Returning null when the cloud is unreachable or the repository returns nothing leaves
        // the refresh helper with no new data.
        if (!NetworkService.IsCloudAvailable)
        {
            return null;
        }

        var products = await Repository.GetAccountDevicesAsync();
        if (products != null)
        {
            // Sorting by ServiceName only fixes the initial order; display order comes from
            // ApplyProductOrder.
            var sortedProducts = products.OrderBy(x => x.ServiceName).ToArray();

            _logger.Debug(() => $"Loading {sortedProducts.Length} products from the cloud");

            return new ComparableList<ProductInfo>(sortedProducts);
        }

        return null;
    }

    private Task SaveProductsAsync(List<ProductInfo> products)
    {
        return Task.FromResult(0);
    }

    /// <summary>
    /// Per-item push callback for the refresh helper; returns false when the cloud is unreachable
    /// or UpdateDeviceAsync returns null.
    /// </summary>
    private async Task<bool> UpdateAsync(ProductInfo item)
    {
        if (!NetworkService.IsCloudAvailable)
        {
            return false;
        }

        var device = item.ToDeviceInfo();

        _logger.Debug(() => $"UPDATE TO CLOUD \n" +
                            $"SerialNumber {device.SerialNumber} \n" +
                            $"JabberId {device.JabberId} \n" +
                            $"ServiceName {device.ServiceName}  \n" +
                            $"FriendlyName {device.FriendlyName}  \n" +
                            $"MacAddress {device.MacAddress}  \n" +
                            $"LocalIp {device.LocalIp}  \n" +
                            $"HttpPort {device.HttpPort}  \n" +
                            $"CoapPort {device.CoapPort}  \n" +
                            $"BleUuid {device.BleUuid}  \n" +
                            $"TypeNumber {device.TypeNumber}   \n" +
                            $"ItemNumber {device.ItemNumber}   \n" +
                            $"ProxyLinkType {device.ProxyLinkType}   \n" +
                            $"SoftwareVersion {device.SoftwareVersion}   \n" +
                            $"PreviousSoftwareVersion {device.PreviousSoftwareVersion}   \n" +
                            $"DeviceCloudConfiguration {device.DeviceCloudConfiguration}");

        // Linked products are synchronized before the device update is sent.
        await HandleLinkedProductSynchronizationAsync(item);

        var cloudDevice = await Repository.UpdateDeviceAsync(device);
        if (cloudDevice == null)
        {
            _logger.Error("Failed to updated product in the cloud");
        }

        return cloudDevice != null;
    }

    private async Task HandleLinkedProductSynchronizationAsync(ProductInfo item)
    {
        // Iterates a copy because deleted entries are removed from item.LinkedProducts inside the
        // loop.
        foreach (var lp in item.LinkedProducts.ToList())
        {
            if (!lp.SynchronizationRequired)
            {
                continue;
            }

            // The flags are checked in order, so an entry marked new is only added, even if it is
            // also marked updated or deleted.
            if (lp.IsNew)
            {
                _logger.Debug(() => $"Adding new LinkedProduct {lp} to Product {item} in the cloud");

                var cloudLp = await Repository.AddLinkedProductAsync(item.Serial, lp);
                if (cloudLp != null)
                {
                    // The cloud's returned copy is merged with the local entry; when the call
                    // returns null, the entry is left as it is.
                    lp.MergeInto(cloudLp);
                }
            }
            else if (lp.IsUpdated)
            {
                _logger.Debug(() => $"Updating LinkedProduct {lp} on Product {item} in the cloud");

                var cloudLp = await Repository.UpdateLinkedProductAsync(item.Serial, lp);
                if (cloudLp != null)
                {
                    lp.MergeInto(cloudLp);
                }
            }
            else if (lp.IsDeleted)
            {
                _logger.Debug(() => $"Removing LinkedProduct {lp} from Product {item} in the cloud");

                var id = lp.Id;
                if (await Repository.RemoveLinkedProductAsync(item.Serial, id))
                {
                    // The entry is removed locally only after the cloud confirms the removal;
                    // otherwise it stays in the list.
                    item.LinkedProducts.Remove(lp);
                }
            }
        }
    }
}
