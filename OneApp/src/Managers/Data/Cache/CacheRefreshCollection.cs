/*
 * Refreshes a cached collection of updatable items. UpdateAsync loads from the server outside the
 * lock; then, under the lock, it merges each server item into the cached item it Equals, keeps the
 * pending flag of locally edited items, and stores and announces the result only when it differs
 * from the cache. CheckForDirtyAsync pushes each pending item through the update delegate and
 * marks the ones that succeed as synchronized. Clearing raises OnCacheUpdated with empty args.
 */
using System;
using System.Linq;
using System.Threading.Tasks;
using OneApp.Core.Events;
using OneApp.Core.Models;

namespace OneApp.Managers.Data.Cache;

public class CacheRefreshCollection<TCol, TItem> : CacheRefresh<TCol>
    where TCol : class, System.Collections.Generic.ICollection<TItem>, System.IEquatable<TCol>, new()
    where TItem : IUpdatable<TItem>, System.IEquatable<TItem>
{
    private readonly Func<TItem, Task<bool>> _update;

    public delegate void CacheCollectionUpdatedDelegate(object? sender, CacheUpdateEventArgs<TCol> args);

    public event CacheCollectionUpdatedDelegate? OnCacheUpdated;

    public CacheRefreshCollection(Cache<TCol> cache, Func<Task<TCol?>> load, Func<TCol, Task> save, Func<TItem, Task<bool>> update) : base(cache, load, save)
    {
        _update = update;
    }

    public override async Task<TCol?> UpdateAsync()
    {
        // Load items from the server
        TCol? newItems = await Load();

        // Get current cached items
        TCol? oldItems;
        TCol updatedItems;
        bool changed;
        // Load runs before this lock is taken, so the merge uses whatever is cached once the lock
        // is acquired.
        using (await Lock.LockAsync())
        {
            oldItems = Cache.Get();

            // Merge server and cache results
            if (newItems != null)
            {
                updatedItems = new TCol();
                
                if (oldItems == null)
                {
                    oldItems = new TCol();
                }

                // Only items in the server list reach updatedItems, so cached items the server no
                // longer returns drop out of the cache.
                foreach (var newItem in newItems)
                {
                    // TItem.Equals decides which cached item matches, and a null cached entry
                    // never matches.
                    var item = oldItems.FirstOrDefault(i => i?.Equals(newItem) ?? false);
                    if (item != null)
                    {
                        // Items that had local edits stay pending after the merge, so the next
                        // CheckForDirtyAsync still pushes them; items without local edits are
                        // marked synchronized.
                        var hadPendingEdits = item.ServerSynchronizationPending;
                        item.MergeFromServer(newItem);
                        if (!hadPendingEdits)
                        {
                            item.SynchronizedToServer();
                        }

                        updatedItems.Add(item);
                    }
                    else
                    {
                        updatedItems.Add(newItem);
                    }
                }
            }
            else
            {
                // When the load returns null, the cached collection is kept, or an empty new one
                // is used if nothing was cached.
                updatedItems = oldItems ?? new TCol();
            }

            changed = !updatedItems.Equals(oldItems);
            if (changed)
            {
                Cache.Set(updatedItems);
            }
        }

        if (changed)
        {
            // The event is raised after the lock is released, so handlers run outside it.
            OnCacheUpdated?.Invoke(this, new CacheUpdateEventArgs<TCol>
            {
                UpdatedItem = updatedItems
            });
        }

        return updatedItems;
    }

    public override async Task CheckForDirtyAsync()
    {
        using var releaser = await Lock.LockAsync();
        var items = Cache.Get();
        var doUpdate = false;

        if (items != null)
        {
            foreach (var item in items)
            {
                if (item.ServerSynchronizationPending)
                {
                    // Only items whose update delegate returns true are marked synchronized; the
                    // rest stay pending and are tried again on the next timer tick.
                    if (await _update(item))
                    {
                        item.SynchronizedToServer();
                        doUpdate = true;
                    }
                }
            }

            if (doUpdate)
            {
                // The file is rewritten only when at least one item was synchronized.
                Cache.Set(items);
            }
        }
    }

    protected override void OnCleared()
    {
        // No UpdatedItem is set in the args raised after a clear.
        OnCacheUpdated?.Invoke(this, new CacheUpdateEventArgs<TCol>());
    }
}
