/*
 * Keeps one ReleaseInformationCache per product type, keyed by the Guid parsed from the type's Id.
 * InitializeAsync runs once under an async lock. It fetches the product types from the repository,
 * then creates and initializes each cache in turn. Get looks up a single cache, GetAll collects
 * the current values, and ClearAll zeroes each cache's timeout and clears it.
 */
using OneApp.Application.Interfaces.Cache;
using OneApp.Core.Interfaces.Services;
using OneApp.Core.Interfaces.Storage;
using OneApp.Core.Models.Product;
using OneApp.Utilities.Threading;
using System;
using System.Collections.Generic;
using System.Linq;
using System.Threading.Tasks;
using OneApp.Cloud;

namespace OneApp.Managers.Data.Cache;

public class ReleaseInformationListCache : IReleaseInformationListCache
{
    private readonly Lazy<INetworkService> _networkService;
    private readonly Lazy<IRepository> _repository;
    private readonly Lazy<IStorageService> _storageService;
    private readonly Dictionary<Guid, ReleaseInformationCache> _cacheDictionary = new();
    private readonly AsyncLock _lock = new();
    
    private bool _isInitialized;

    public ReleaseInformationListCache(Lazy<INetworkService> networkService, Lazy<IRepository> repository, Lazy<IStorageService> storageService)
    {
        _networkService = networkService;
        _repository = repository;
        _storageService = storageService;
    }

    public async Task InitializeAsync()
    {
        if (_isInitialized)
        {
            return;
        }

        using (await _lock.LockAsync())
        {
            if (_isInitialized)
            {
                return;
            }

            var productTypes = await _repository.Value.GetProductTypeDataBulkAsync();
            if (productTypes != null)
            {
                foreach (var productType in productTypes)
                {
                    // An Id that is not a GUID string throws here; the lock is released,
                    // _isInitialized stays false, and a later call starts over.
                    var g = new Guid(productType.Id);
                    var cache = new ReleaseInformationCache(productType, _networkService, _storageService);
                    // A duplicate Id replaces the earlier cache with the later one.
                    _cacheDictionary[g] = cache;
                    // Caches are initialized one after another; each one with nothing stored waits
                    // for its first load before the loop continues.
                    await cache.InitializeAsync();
                }
            }

            // Set even when the repository returned null, so an empty dictionary stays and is not
            // retried.
            _isInitialized = true;
        }
    }
    
    public ReleaseInformation? Get(Guid productTypeCloudId)
    {
        return GetCacheByKey(productTypeCloudId)?.Get();
    }

    public IList<ReleaseInformation> GetAll()
    {
        // Caches with no item contribute null entries to the list.
        return _cacheDictionary.Values.Select(cache => cache.Get()).ToList();
    }
    
    public void ClearAll()
    {
        foreach (var releaseInformationCache in _cacheDictionary.Values)
        {
            if (releaseInformationCache == null)
            {
                continue;
            }

            // A zero timeout lets the next refresh run at once; the caches stay in the dictionary
            // and _isInitialized stays true, so InitializeAsync does not rebuild them.
            releaseInformationCache.SetUpdateTime(0);
            releaseInformationCache.Clear();
        }
    }
    
    private ReleaseInformationCache? GetCacheByKey(Guid productTypeCloudId)
    {
        // Unknown ids, and every id before InitializeAsync has filled the dictionary, give null.
        if (_cacheDictionary.TryGetValue(productTypeCloudId, out var result))
        {
            return result;
        }

        return null;
    }
}
