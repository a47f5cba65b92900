/*
 * Holds release information for one product type, stored under a key built from that type's Id and
 * refreshed through CacheRefreshItem. LoadAsync does not fetch anything: it copies fields from the
 * ProductTypeInfo given to the constructor, and yields no item while the cloud is unavailable.
 * SaveAsync does nothing. Refresh events are forwarded as OnItemUpdated carrying the new item.
 */
using OneApp.Application.Interfaces.Cache;
using OneApp.Core.Events;
using OneApp.Core.Interfaces.Services;
using OneApp.Core.Interfaces.Storage;
using OneApp.Core.Models.Product;
using OneApp.Utilities.Threading;

namespace OneApp.Managers.Data.Cache;

public class ReleaseInformationCache : ICache<ReleaseInformation>
{
    public event EventHandler<ReleaseInformation>? OnItemUpdated;

    private readonly CacheRefreshItem<ReleaseInformation> _cacheRefresh;
    private readonly ProductTypeInfo _productTypeDto;
    private readonly Lazy<INetworkService> _networkService;
    private readonly TimeSpan _refreshTime = TimeSpan.FromHours(8);

    public ReleaseInformationCache(ProductTypeInfo productTypeDto, Lazy<INetworkService> networkService, Lazy<IStorageService> storageService)
    {
        _networkService = networkService;
        _productTypeDto = productTypeDto;

        var key = "releaseinformationkey-" + productTypeDto.Id;
        var storage = new Cache<ReleaseInformation>(storageService.Value, key);

        _cacheRefresh = new CacheRefreshItem<ReleaseInformation>(storage, LoadAsync, SaveAsync);
        _cacheRefresh.OnCacheUpdated += HandleCachedItemUpdated;
    }

    private INetworkService NetworkService => _networkService.Value;

    /// <summary>
    /// True as soon as the refresh item holds any value, whether stored earlier or just loaded.
    /// </summary>
    private bool HasBeenInitialized => _cacheRefresh.Get() != null;

    public void Clear()
    {
        _cacheRefresh.Clear();
    }

    public ReleaseInformation? Get()
    {
        return _cacheRefresh.Get();
    }

    public async Task InitializeAsync()
    {
        // Eight hours is 28,800,000 ms, which fits in an int.
        SetUpdateTime((int)_refreshTime.TotalMilliseconds);
        // The refresh starts before the check below, so a stored item lets it finish in the
        // background while an empty cache waits for the first load.
        var updateTask = _cacheRefresh.UpdateAsync();
        if (HasBeenInitialized)
        {
            updateTask.RunNonBlocking();
        }
        else
        {
            await updateTask;
        }
    }

    public Task SetAsync(ReleaseInformation? item)
    {
        return _cacheRefresh.SetAsync(item);
    }

    public void SetUpdateTime(int updateTime)
    {
        _cacheRefresh.TimeOut = updateTime;
    }

    private void HandleCachedItemUpdated(object sender, CacheUpdateEventArgs<ReleaseInformation> args)
    {
        OnItemUpdated?.Invoke(sender, args.UpdatedItem);
    }

    private Task SaveAsync(ReleaseInformation? arg)
    {
        return Task.FromResult(0); // Don't save this for now
    }

    private Task<ReleaseInformation?> LoadAsync()
    {
        if (!NetworkService.IsCloudAvailable)
        {
            return null!;
        }

        // Every field comes from the product type captured at construction, so repeated loads
        // produce the same values.
        var releaseInformation = new ReleaseInformation
        {
            Id = _productTypeDto.Id,
            IsPublic = _productTypeDto.IsPublic,
            Name = _productTypeDto.Name,
            LastUpdated = _productTypeDto.LastUpdated,
            TypeNumbers = _productTypeDto.TypeNumbers,
        };

        return Task.FromResult((ReleaseInformation?)releaseInformation);
    }
}
