/*
 * Base class for caches that fill a Cache from a load delegate and push changes through a save
 * delegate. SetAsync writes locally and then saves. UpdateAsync loads under an async lock and
 * stores any non-null result. Setting TimeOut runs a timer that calls the subclass's
 * CheckForDirtyAsync periodically, and Clear invalidates the cache and then calls the OnCleared
 * hook.
 */
using System;
using System.Threading;
using System.Threading.Tasks;
using OneApp.Logging;
using OneApp.Utilities.Threading;

namespace OneApp.Managers.Data.Cache;

public abstract class CacheRefresh<T> where T : class
{
    private static readonly ILogger _logger = LoggerFactory.CreateLogger("CacheRefresh");
    private Timer? _timer;
    private int _timeOut;

    protected AsyncLock Lock { get; } = new AsyncLock();

    protected CacheRefresh(Cache<T> cache, Func<Task<T?>> load, Func<T, Task> save)
    {
        Cache = cache;
        Load = load;
        Save = save;
    }

    public int TimeOut
    {
        get => _timeOut;
        set
        {
            // Assigning the current value keeps the running timer; a new value disposes the old
            // timer before anything else.
            if (_timeOut != value)
            {
                _timeOut = value;

                if (_timer != null)
                {
                    _timer.Dispose();
                    _timer = null;
                }

                // A value of zero turns the periodic check off.
                if (_timeOut == 0)
                    return;

                // The first check runs one period after assignment and then repeats every period,
                // so 600000 gives one check every ten minutes. Exceptions are caught so that they
                // do not escape the timer callback.
                _timer = new Timer(async state =>
                {
                    try
                    {
                        await CheckForDirtyAsync();
                    }
                    catch (Exception e)
                    {
                        _logger.Error(e, "Exception occurred when updating cache");
                    }
                }, null, _timeOut, _timeOut);
            }
        }
    }

    protected Cache<T> Cache { get; }

    protected Func<Task<T?>> Load { get; }

    protected Func<T, Task> Save { get; }

    public async Task SetAsync(T item)
    {
        // The local write happens before the save and without the lock, so an item whose save
        // throws still stays cached.
        Cache.Set(item);

        await Save(item);
    }

    public T? Get()
    {
        return Cache.Get();
    }

    public virtual async Task<T?> UpdateAsync()
    {
        using (await Lock.LockAsync())
        {
            var newItem = await Load();
            // A null load keeps the previous cached value and returns null to the caller.
            if (newItem != null)
            {
                Cache.Set(newItem);
            }

            return newItem;
        }
    }

    public abstract Task CheckForDirtyAsync();

    public void Clear()
    {
        Cache.Invalidate();

        OnCleared();
    }

    protected virtual void OnCleared()
    {
    }
}
