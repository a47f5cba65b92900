/*
 * Defines a generic item cache that hands out immutable snapshots, announces changes through
 * OnCollectionUpdated, and syncs with a remote source through refresh, push and combined
 * local-and-cloud update calls.
 */
using System.Collections.Immutable;

namespace OneApp.Application.Interfaces.Caches;

public interface ICollectionCache<T>
{
    event EventHandler? OnCollectionUpdated;

    int Count { get; }

    Task<T> AddAsync(T item);

    void Clear();

    /// <summary>
    /// Returns an ImmutableList, so callers get a snapshot they cannot change.
    /// </summary>
    ImmutableList<T> Get();

    /// <summary>
    /// This should only attempt to pull data from local storage.
    /// </summary>
    Task InitializeAsync();

    void SetUpdateTime(int updateTime);

    Task<bool> RemoveAsync(T device, string reason = "");

    public Task RefreshFromSourceAsync();

    public Task UpdateLocallyAndMakeRequestToCloudAsync(List<T> items, bool shouldUpdateOrder = false);

    public Task PushAsync();
}
