/*
 * Refreshes a single cached object. UpdateAsync loads under the lock and merges the server data
 * into the cached instance, or adopts the loaded object when nothing is cached. It then stores the
 * result and raises OnCacheUpdated if the values differed. Finally it calls CheckForDirtyAsync,
 * which pushes pending local edits through the save delegate and marks the item synchronized.
 */
using System;
using System.Threading.Tasks;
using OneApp.Core.Events;
using OneApp.Core.Models;

namespace OneApp.Managers.Data.Cache;

public class CacheRefreshItem<TItem> : CacheRefresh<TItem>
    where TItem : class, System.IEquatable<TItem>, IUpdatable<TItem>
{
    public delegate void CacheItemUpdatedDelegate(object? sender, CacheUpdateEventArgs<TItem> args);

    public event CacheItemUpdatedDelegate? OnCacheUpdated;

    public CacheRefreshItem(Cache<TItem> cache, Func<Task<TItem?>> load, Func<TItem, Task> save) : base(cache, load, save)
    {
    }

    public override async Task<TItem?> UpdateAsync()
    {
        TItem? newItem;
        var hasNewValues = false;

        using (await Lock.LockAsync())
        {
            var oldItem = Cache.Get();

            newItem = await Load();
            if (newItem == null)
            {
                // A null load returns early, before the event and before CheckForDirtyAsync, and
                // leaves the cached value unchanged.
                return null;
            }

            if (oldItem != null)
            {
                // The difference is measured before MergeFromServer runs, because the merge
                // changes oldItem.
                hasNewValues = !oldItem.Equals(newItem);

                var hadPendingEdits = oldItem.ServerSynchronizationPending;
                oldItem.MergeFromServer(newItem);
                if (!hadPendingEdits)
                {
                    oldItem.SynchronizedToServer();
                }
            }
            else
            {
                // With nothing cached, the loaded object itself becomes the cached instance and
                // always counts as new.
                hasNewValues = true;
                oldItem = newItem;
            }

            Cache.Set(oldItem);
        }

        if (hasNewValues)
        {
            // When a cached item existed, the event carries the freshly loaded object rather than
            // the merged cached instance.
            OnCacheUpdated?.Invoke(this, new CacheUpdateEventArgs<TItem>
            {
                UpdatedItem = newItem
            });
        }

        //If not up-to-date, try to sync data as soon as possible
        await CheckForDirtyAsync();
        return newItem;
    }

    public override async Task CheckForDirtyAsync()
    {
        // This runs without taking Lock, whether it is called from UpdateAsync or from the timer.
        var item = Cache.Get();
        if (item?.ServerSynchronizationPending == true)
        {
            await Save(item);
            // The item is marked synchronized once Save completes without throwing, since Save
            // returns a plain Task.
            item.SynchronizedToServer();
        }
    }
}
