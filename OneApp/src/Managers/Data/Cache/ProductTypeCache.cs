/*
 * Keeps the product type list in a storage-backed refresh collection and hands it out as an
 * immutable snapshot. Refreshes call LoadAsync. On the first run it returns the stored list once.
 * After that it fetches from the repository while the cloud is available, and otherwise falls back
 * to the stored list or a bundled JSON asset. The save and update callbacks do nothing, so writes
 * only reach the local collection. A monitor lock guards the snapshot, an async lock makes
 * InitializeAsync refresh once, and each refresh event rebuilds the snapshot and raises
 * OnCollectionUpdated.
 */
using System.Text.Json;
using OneApp.Application.Factories;
using OneApp.Application.Interfaces.Caches;
using OneApp.Cloud;
using OneApp.Cloud.Http.Cache;
using OneApp.Cloud.Http.Execution.Strategies;
using OneApp.Core.Interfaces.Services;
using OneApp.Core.Interfaces.Storage;
using OneApp.Core.Models;
using OneApp.Core.Models.Common;
using OneApp.Core.Models.Product;
using OneApp.Utilities.Threading;
using OneApp.Logging;

namespace OneApp.Managers.Data.Cache;

public class ProductTypeCache: ICollectionCache<ProductTypeInfo>
{
    private static readonly ILogger _logger = LoggerFactory.CreateLogger(nameof(ProductTypeCache));
    
    private const string StorageKey = "producttypesidV2";
    private const int DefaultTimeOut = 0;
    
    private readonly Lazy<IRepository> _repository;
    private readonly Lazy<INetworkService> _networkService;
    private readonly Lazy<ICloudConfiguration> _cloudConfiguration;
    private readonly Lazy<IETagCache> _eTagCache;
    private readonly CacheRefreshCollection<ComparableList<ProductTypeInfo>, ProductTypeInfo> _cacheRefresh;
    /// <summary>
    /// Serializes InitializeAsync so concurrent callers share one startup refresh; _lock below
    /// guards the snapshot field and the flag reset in Clear.
    /// </summary>
    private readonly AsyncLock _initializationLock = new();
    private readonly Lock _lock = new();
    
    private bool _isInitialized;
    /// <summary>
    /// Stays true until LoadAsync has returned the stored list once; Clear does not reset it, so
    /// later loads go to the network or fallback.
    /// </summary>
    private bool _firstRun = true;
    private System.Collections.Immutable.ImmutableList<ProductTypeInfo>? _productTypes;

    public ProductTypeCache(
        Lazy<IRepository> repository,
        Lazy<IStorageService> storageService,
        Lazy<INetworkService> networkService,
        Lazy<ICloudConfiguration> cloudConfiguration,
        Lazy<IETagCache> eTagCache)
    {
        _repository = repository;
        _networkService = networkService;
        _cloudConfiguration = cloudConfiguration;
        _eTagCache = eTagCache;
        // Runs before _cacheRefresh exists and resolves the configuration and ETag cache lazies
        // during construction.
        BustETagsIfNeeded();
        var storage = new CachedCollection<ProductTypeInfo, ComparableList<ProductTypeInfo>>(storageService.Value, StorageKey);

        _cacheRefresh = new CacheRefreshCollection<ComparableList<ProductTypeInfo>, ProductTypeInfo>(
            storage,
            LoadAsync,
            SaveAsync,
            UpdateAsync);

        // Every refresh of the underlying collection rebuilds the snapshot through this handler.
        _cacheRefresh.OnCacheUpdated += CacheRefreshOnOnCacheUpdated;
    }

    public event EventHandler? OnCollectionUpdated;

    /// <summary>
    /// Reads the snapshot without loading it, so this is 0 until Get or a refresh event has filled
    /// it.
    /// </summary>
    public int Count => _productTypes?.Count ?? 0;

    private INetworkService NetworkService => _networkService.Value;
    private IRepository Repository => _repository.Value;
    private ICloudConfiguration CloudConfiguration => _cloudConfiguration.Value;
    private IETagCache ETagCache => _eTagCache.Value;

    public Task<ProductTypeInfo> AddAsync(ProductTypeInfo item)
    {
        // Completes with null and leaves the collection unchanged.
        return Task.FromResult<ProductTypeInfo>(null!);
    }

    public void Clear()
    {
        lock (_lock)
        {
            _productTypes = null;
            // Resetting the flag lets the next InitializeAsync run a full refresh again.
            _cacheRefresh.Clear();
            _isInitialized = false;
        }
    }

    public System.Collections.Immutable.ImmutableList<ProductTypeInfo> Get()
    {
        lock (_lock)
        {
            // A missing snapshot or the shared Empty instance is rebuilt, so an empty result is
            // retried on the next call.
            if (_productTypes == null || _productTypes == System.Collections.Immutable.ImmutableList<ProductTypeInfo>.Empty)
            {
                var comparableDtos = _cacheRefresh.Get();
                _productTypes = comparableDtos != null
                    ? System.Collections.Immutable.ImmutableList.ToImmutableList(comparableDtos)
                    : System.Collections.Immutable.ImmutableList<ProductTypeInfo>.Empty;
            }
        }

        return _productTypes;
    }

    public async Task InitializeAsync()
    {
        // Unlocked fast path; the check is repeated under the lock so only the first caller runs
        // the refresh.
        if (_isInitialized)
        {
            return;
        }

        using (await _initializationLock.LockAsync())
        {
            if (_isInitialized)
            {
                return;
            }

            _cacheRefresh.TimeOut = DefaultTimeOut; // Check every startup,
            // Goes through LoadAsync, which on the first run may return the stored list without
            // touching the network.
            await _cacheRefresh.UpdateAsync();
            _isInitialized = true;
        }
    }

    public void SetUpdateTime(int updateTime)
    {
        _cacheRefresh.TimeOut = updateTime;
    }

    public Task<bool> RemoveAsync(ProductTypeInfo device, string reason = "")
    {
        return Task.FromResult(false);
    }

    public Task RefreshFromSourceAsync()
    {
        return _cacheRefresh.UpdateAsync();
    }

    public Task UpdateLocallyAndMakeRequestToCloudAsync(List<ProductTypeInfo> items, bool shouldUpdateOrder = false)
    {
        // The save callback is a no-op, so this only replaces the local collection;
        // shouldUpdateOrder is ignored.
        return _cacheRefresh.SetAsync(new ComparableList<ProductTypeInfo>(items));
    }

    public Task PushAsync()
    {
        return _cacheRefresh.CheckForDirtyAsync();
    }

    private void CacheRefreshOnOnCacheUpdated(object? sender, Core.Events.CacheUpdateEventArgs<ComparableList<ProductTypeInfo>> args)
    {
        UpdateImmutable();
    }

    private void UpdateImmutable()
    {
        lock (_lock)
        {
            var comparableDtos = _cacheRefresh.Get();
            // Unlike Get, a missing collection leaves the snapshot null, so the next Get reads the
            // collection again.
            _productTypes = comparableDtos != null 
                ? System.Collections.Immutable.ImmutableList.ToImmutableList(comparableDtos) 
                : null;
        }

        // Raised after the lock is released, so handlers run outside it.
        OnCollectionUpdated?.Invoke(this, EventArgs.Empty);
    }

    private async Task<ComparableList<ProductTypeInfo>?> LoadAsync()
    {
        // Get may itself read the collection if no snapshot exists yet.
        var compatableDtoLists = this.Get();

        var hasAnyTypeNumbers = compatableDtoLists?.Any(x => x.TypeNumbers != null);
        // hasAnyTypeNumbers is null only when nothing is stored; the reset needs a stored list with
        // more than 100 entries and no TypeNumbers anywhere.
        if (hasAnyTypeNumbers.HasValue && !hasAnyTypeNumbers.GetValueOrDefault() && compatableDtoLists?.Count > 100)
        {
            // Drops the list both here and in storage, so the steps below fetch from the
            // repository or fallback instead of returning it.
            compatableDtoLists = null;
            _cacheRefresh.Clear();
        }

        // Only the first load with stored entries skips the network; every later load fetches
        // fresh data.
        if (compatableDtoLists != null && compatableDtoLists.Any() && _firstRun)
        {
            _firstRun = false;

            return new ComparableList<ProductTypeInfo>(compatableDtoLists);
        }

        if (!NetworkService.IsCloudAvailable)
        {
            return await GetFallbackTypeDtosAsync();
        }

        List<ProductTypeInfo> orderedDtos = await Repository.GetProductTypeDataBulkAsync();

        // A null or empty repository result is treated like being offline.
        return orderedDtos != null && orderedDtos.Any()
            ? new ComparableList<ProductTypeInfo>(orderedDtos)
            : await GetFallbackTypeDtosAsync();
    }

    private Task SaveAsync(List<ProductTypeInfo> products)
    {
        return Task.FromResult(0); // don't do an actual save
    }

    private Task<bool> UpdateAsync(ProductTypeInfo item)
    {
        return Task.FromResult(false); // don't do an actual update
    }

    /// <summary>
    /// Deletes the cached product types response if it holds any entry without TypeNumbers, except
    /// the JalnoRoShape family, so the next request cannot reuse it.
    /// </summary>
    private void BustETagsIfNeeded()
    {
        // The key comes from the full URI, so it matches only an entry cached under exactly this
        // base URL and path.
        var cacheKey = ETagCacheStrategy.GetKeyFromUri(new Uri(CloudConfiguration.BaseUrl + "/api/v1/productmetadata/producttypes"));

        var data = ETagCache.Get<List<ProductTypeInfo>>(cacheKey);
        // The first filter keeps null entries and entries whose TypeNumbers is null or empty; the
        // second then exempts the named family.
        var filteredItems = data?.Where(x => x?.TypeNumbers?.Any() != true).Where(p => p.Name != ProductTypeFactory.AllProducts.JalnoRoShape.FamilyName).ToList();
        if (filteredItems?.Any() == true)
        {
            ETagCache.Delete(cacheKey);
        }
    }

    private async Task<ComparableList<ProductTypeInfo>?> GetFallbackTypeDtosAsync()
    {
        ComparableList<ProductTypeInfo>? returnData;

        var existingList = this.Get();

        // The bundled asset is used when there is no list, the list is empty, or any entry lacks
        // TypeNumbers; otherwise the current list is reused.
        if (existingList == null || !existingList.Any() || existingList.Any(x => x.TypeNumbers == null))
        {
            try
            {
                // On failure GetAssetsTextAsync returns an empty string, which the deserializer
                // rejects with an exception, so that case also ends in the log line and a null
                // result.
                var jsonString = await GetAssetsTextAsync("ProductTypes.json");
                returnData =
                    new ComparableList<ProductTypeInfo>(
                        JsonSerializer.Deserialize<List<ProductTypeInfo>>(jsonString));
            }
            catch (Exception e)
            {
                _logger.Error(e, "Couldn't load type fallback");
                returnData = null;
            }
        }
        else
        {
            returnData = new ComparableList<ProductTypeInfo>(existingList);
        }

        return returnData;
    }

    private async Task<string> GetAssetsTextAsync(string assetsName)
    {
        try
        {
            // Opens a file bundled in the app package; any exception while opening or reading
            // yields an empty string.
            using var readStream = await Microsoft.Maui.Storage.FileSystem.OpenAppPackageFileAsync(assetsName);
            using var streamReader = new StreamReader(readStream);
            return streamReader.ReadToEnd();
        }
        catch (Exception)
        {
            return string.Empty;
        }
    }
}
