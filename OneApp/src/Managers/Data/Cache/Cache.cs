/*
 * Holds a single item in memory and mirrors it to a storage file named by the key, or by a new
 * GUID when no key is given. Get loads the file lazily under a lock; if loading throws, it deletes
 * the file and returns null. Set writes both memory and file, and Invalidate deletes the file and
 * forgets the item.
 */
using System;
using System.Threading;
using OneApp.Core.Interfaces.Storage;
using OneApp.Logging;

namespace OneApp.Managers.Data.Cache;

/// <summary>
/// A file base local storage cache.
/// Will store the last known value in a file for retrieval later. 
/// </summary>
/// <typeparam name="T"></typeparam>
public class Cache<T> where T : class
{
    private static readonly ILogger _logger = LoggerFactory.CreateLogger("Cache");
    protected readonly IStorageService _storage;
    protected readonly string _storageFile;
    protected readonly Lock _lock = new();
    private T? _item;

    public Cache(IStorageService storage, string? key = null)
    {
        _storage = storage;
        // Without a key, each instance gets a fresh random file name, so a later instance cannot
        // find that data again.
        _storageFile = key ?? Guid.NewGuid().ToString();
    }

    public virtual T? Get()
    {
        using (_lock.EnterScope())
        {
            // A load that yields null leaves _item null, so the file is read again on the next
            // Get.
            if (_item == null)
            {
                try
                {
                    _item = _storage.LoadFromFile<T>(_storageFile);
                }
                catch (Exception ex)
                {
                    _logger.Error(ex, "Error deserializing cache item");
                    // An unreadable file is removed so that the next Get starts empty instead of
                    // failing in the same way.
                    _storage.DeleteFile(_storageFile);
                    return null;
                }
            }
        }

        return _item;
    }

    public virtual void Set(T? item)
    {
        // Unlike Get, Set and Invalidate run without taking _lock.
        _item = item;
        _storage.SaveInFile(_storageFile, _item);
    }

    public void Invalidate()
    {
        _storage.DeleteFile(_storageFile);
        _item = null;
    }
}
