/*
 * Holds one ToneTouchCache per cache id in a concurrent dictionary and forwards each call to the
 * cache for that id. Only GetOrAddAsync creates and initializes a cache. Every other method looks
 * the id up, and for an unknown id does nothing or returns null, false, an empty list or a
 * completed task. The Lazy dependencies are passed to each new ToneTouchCache as Lazy wrappers.
 */
using System.Collections.Concurrent;
using System.Collections.Immutable;
using OneApp.Application.Interfaces;
using OneApp.Application.Interfaces.Services;
using OneApp.Cloud;
using OneApp.Core;
using OneApp.Core.Events;
using OneApp.Core.FeatureToggles;
using OneApp.Core.Interfaces;
using OneApp.Core.Interfaces.Services;
using OneApp.Core.Interfaces.Storage;
using OneApp.Core.Models;
using OneApp.Core.Models.Product;
using OneApp.Core.Models.Product.ToneTouch;
using OneApp.Logging;
using OneApp.Managers.Data.Models;

namespace OneApp.Managers.Data.Cache;

public class PresetCache : IPresetCache<ToneTouchData>
{
    private readonly Lazy<IRepository> _repository;
    private readonly Lazy<INetworkService> _networkService;
    private readonly Lazy<ITinyMessengerHub> _messengerHub;
    private readonly Lazy<IStorageService> _storageService;

    private readonly ConcurrentDictionary<string, ToneTouchCache> _toneTouchDict = new();

    public PresetCache(Lazy<ITinyMessengerHub> messengerHub, Lazy<IRepository> repository,
        Lazy<IStorageService> storageService, Lazy<INetworkService> networkService)
    {
        _messengerHub = messengerHub;
        _repository = repository;
        _storageService = storageService;
        _networkService = networkService;
    }

    public Task<ToneTouchData> AddAsync(string cacheId, ToneTouchData item)
    {
        var cache = GetCacheByKey(cacheId);
        if (cache != null)
        {
            return cache.AddAsync(item);
        }

        return Task.FromResult<ToneTouchData>(null);
    }

    public Task<bool> RemoveAsync(string cacheId, ToneTouchData item)
    {
        // A null item returns false without looking up a cache.
        if (item != null)
        {
            var cache = GetCacheByKey(cacheId);
            if (cache != null)
            {
                return cache.RemoveAsync(item);
            }
        }

        return Task.FromResult(false);
    }

    public void Clear(string cacheId)
    {
        var cache = GetCacheByKey(cacheId);
        cache?.Clear();
    }

    public Task RefreshFromSourceAsync(string cacheId)
    {
        return GetCacheByKey(cacheId)?.RefreshFromSourceAsync() ?? Task.FromResult(false);
    }

    public void ClearAll()
    {
        // Each cache gets an update time of zero before it is cleared. Entries stay in the
        // dictionary, so later GetOrAddAsync calls for the same ids reuse them without
        // initializing again.
        foreach (var cacheItem in _toneTouchDict.Values.Where(c => c != null))
        {
            cacheItem.SetUpdateTime(0);
            cacheItem.Clear();
        }
    }

    public ImmutableList<ToneTouchData> Get(string cacheId)
    {
        var cache = GetCacheByKey(cacheId);
        if (cache != null)
        {
            return cache.Get();
        }

        return ImmutableList<ToneTouchData>.Empty;
    }

    /// <summary>
    /// newEntryAdded is set only when the factory runs. InitializeAsync is therefore awaited for a
    /// cache this call created and skipped for one already present. The placement matters only at
    /// creation; a later call with another placement gets the existing cache unchanged.
    /// </summary>
    public async Task<ImmutableList<ToneTouchData>> GetOrAddAsync(string cacheId, RoomCompensationPlacement placement)
    {
        var newEntryAdded = false;
        var cache = _toneTouchDict.GetOrAdd
        (cacheId,
            k =>
            {
                newEntryAdded = true;
                return new ToneTouchCache(k, _messengerHub, _repository, _storageService, _networkService, placement);
            }
        );

        if (newEntryAdded)
        {
            await cache.InitializeAsync();
        }

        return cache.Get();
    }

    public Task UpdateLocallyAndMakeRequestToCloudAsync(string cacheId, List<ToneTouchData> items)
    {
        return GetCacheByKey(cacheId)?.UpdateLocallyAndMakeRequestToCloudAsync(items) ?? Task.FromResult(false);
    }

    public Task<ComparableList<ToneTouchData>> GetOriginalPresetsAsync(string cacheId)
    {
        var cache = GetCacheByKey(cacheId);
        if (cache != null)
        {
            return cache.GetOriginalToneTouchPresetsAsync();
        }

        return Task.FromResult(new ComparableList<ToneTouchData>());
    }

    private ToneTouchCache GetCacheByKey(string id)
    {
        _toneTouchDict.TryGetValue(id, out var cache);
        return cache ?? null;
    }
}
