/*
 * Works like Cache, but wraps each value in a CacheItem whose expiry is the write time plus a
 * fixed time-to-live and stores that wrapper in the file. Get loads it lazily under the lock and,
 * once it has expired, invalidates the file and returns null. A file that cannot be read as a
 * CacheItem is deleted.
 */
using System;
using OneApp.Core.Interfaces.Storage;
using OneApp.Logging;

namespace OneApp.Managers.Data.Cache;

public class CacheWithExpiry<T> : Cache<T> where T : class
{
    private static readonly ILogger _logger = LoggerFactory.CreateLogger("CacheWithExpiry");
    private readonly TimeSpan _timeToLive;
    private CacheItem<T>? _cachedItem;

    public CacheWithExpiry(IStorageService storage, string key, TimeSpan timeToLive) : base(storage, key)
    {
        _timeToLive = timeToLive;
    }

    public override T? Get()
    {
        using(_lock.EnterScope())
        {
            if (_cachedItem == null)
            {
                // A missing file leaves _cachedItem null, so loading is tried again on every Get.
                _cachedItem = LoadCachedItem();
            }

            if (_cachedItem == null)
            {
                return null;
            }

            if (_cachedItem.ExpiryTime != null)
            { 
                // With a 24-hour time-to-live, an item set at time t is returned until t plus 24
                // hours; the next Get after that deletes the file and returns null.
                if (DateTime.UtcNow > _cachedItem.ExpiryTime)
                {
                    // The item has expired
                    Invalidate();
                    return null;
                }
            }

            return _cachedItem.Item;
        }
    }

    public override void Set(T item)
    {
        // The expiry is fixed when Set runs, and reading the item with Get does not extend it.
        var expiryTime = DateTime.UtcNow.Add(_timeToLive);
        _cachedItem = new CacheItem<T>(item, expiryTime);

        // The wrapper, not the bare item, is written, so this file format differs from the one
        // plain Cache writes.
        _storage.SaveInFile(_storageFile, _cachedItem);
    }

    private CacheItem<T>? LoadCachedItem()
    {
        try
        {
            var loaded = _storage.LoadFromFile<CacheItem<T>>(_storageFile);
            if (loaded != null)
            {
                return loaded;
            }
        }
        catch (Exception ex)
        {
            _logger.Error(ex, "Failed to load cache in old format, deleting file.");
            _storage.DeleteFile(_storageFile);
        }

        return null;
    }
}
