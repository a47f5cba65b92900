/*
 * Keeps the account's DLNA servers in a local, storage-backed collection cache that is loaded from
 * the cloud repository. A CacheRefreshCollection wraps the stored CachedCollection and is handed
 * the load, save and per-item update callbacks defined below, and most public calls delegate to
 * it. Add and remove go to the cloud first. They then patch the stored collection in place, or run
 * a full reload when nothing has been stored yet. Readers get an immutable snapshot in
 * _dlnaServers, which UpdateImmutable rebuilds before it raises OnCollectionUpdated.
 */
using System.Collections.Immutable;
using OneApp.Application.Interfaces.Caches;
using OneApp.Application.Models;
using OneApp.Cloud;
using OneApp.Cloud.DTO.Dlna;
using OneApp.Cloud.Models.Base;
using OneApp.Core;
using OneApp.Core.Events;
using OneApp.Core.Interfaces;
using OneApp.Core.Interfaces.Services;
using OneApp.Core.Interfaces.Storage;
using OneApp.Core.Models;
using OneApp.Core.Models.Common;
using OneApp.Logging;
using OneApp.Sources.Dlna.Models;
using OneApp.Sources.Dlna.Utilities;
using OneApp.Sources.Shared.Utilities;
using OneApp.Utilities.Extensions;
using OneApp.Utilities.Threading;

namespace OneApp.Managers.Data.Cache;

public class DlnaServerCache : ICollectionCache<DlnaServer>
{
    private const string DlnaServerCacheStorageKey = "DlnaServerCacheStorageKey";
    /// <summary>
    /// Refresh timeout in milliseconds (30000 = 30 s). InitializeAsync applies it and overwrites
    /// any value set earlier through SetUpdateTime, so SetUpdateTime only sticks when called after
    /// initialization.
    /// </summary>
    private const int DefaultTimeOutInMs = 30000;
    private static readonly ILogger _logger = LoggerFactory.CreateLogger("DlnaServerCache");
    private readonly CacheRefreshCollection<ComparableList<DlnaServer>, DlnaServer> _cacheRefresh;
    private readonly CachedCollection<DlnaServer, ComparableList<DlnaServer>> _cache;
    private readonly Lazy<ITinyMessengerHub> _messengerHub;
    private readonly Lazy<IRepository> _repository;
    private readonly Lazy<IStorageService> _storageService;
    private readonly Lazy<INetworkService> _networkService;
    /// <summary>
    /// Snapshot handed out by Get. It is null until the first Get or cache update, and again after
    /// Clear.
    /// </summary>
    private ImmutableList<DlnaServer> _dlnaServers;

    public DlnaServerCache(
        Lazy<ITinyMessengerHub> messengerHub,
        Lazy<IRepository> repository,
        Lazy<IStorageService> storageService,
        Lazy<INetworkService> networkService)
    {
        _messengerHub = messengerHub;
        _repository = repository;
        _storageService = storageService;
        _networkService = networkService;

        // Reading StorageService here, and MessengerHub just below, resolves those two lazies at
        // construction. The repository and network service are resolved only on first use.
        _cache = new(StorageService, DlnaServerCacheStorageKey);
        _cacheRefresh = new(_cache, LoadDlnaServersAsync, SaveDlnaServersAsync, UpdateAsync);
        _cacheRefresh.OnCacheUpdated += CacheRefreshOnCacheUpdated;

        // Each refresh message starts a background reload. A failure is only logged, so the
        // publisher neither waits nor sees an error.
        MessengerHub.Subscribe<RefreshDlnaServersMessage>(m =>
        {
            BackgroundTask.RunNonBlocking(_cacheRefresh.UpdateAsync(), ex => _logger.Error(ex, "Exception while trying to update DlnaServers"));
        });
    }

    public event EventHandler? OnCollectionUpdated;

    public event EventHandler<EventArg<DlnaServer>>? OnItemRemovedLocally;

    /// <summary>
    /// Reads the snapshot only, so it stays 0 until Get or a cache update has filled it.
    /// </summary>
    public int Count => _dlnaServers?.Count ?? 0;

    private IRepository Repository => _repository.Value;

    private ITinyMessengerHub MessengerHub => _messengerHub.Value;

    private IStorageService StorageService => _storageService.Value;

    private INetworkService NetworkService => _networkService.Value;

    public Task InitializeAsync()
    {
        _cacheRefresh.TimeOut = DefaultTimeOutInMs;
        return _cacheRefresh.UpdateAsync();
    }

    public ImmutableList<DlnaServer> Get()
    {
        // An empty snapshot is re-read from _cacheRefresh on every call, so servers that arrive
        // after an empty first read are picked up here even without an event.
        if (_dlnaServers is null || _dlnaServers == ImmutableList<DlnaServer>.Empty)
        {
            var cached = _cacheRefresh.Get();
            _dlnaServers = cached is not null ? cached.ToImmutableList() : [];
        }

        return _dlnaServers;
    }

    public async Task RefreshFromSourceAsync()
    {
        await _cacheRefresh.UpdateAsync();
    }

    public Task UpdateLocallyAndMakeRequestToCloudAsync(List<DlnaServer> items, bool shouldUpdateOrder = false)
    {
        return _cacheRefresh.SetAsync(new ComparableList<DlnaServer>(items));
    }

    public async Task<DlnaServer?> AddAsync(DlnaServer item)
    {
        item.ThrowIfParameterIsNull(nameof(item));

        var dto = item.ToCreateDlnaServerDto();
        RalvinexCloudRepositoryResponse<DlnaServerDto> response = await Repository.CreateDlnaServerAsync(dto);
        // Only the duplicate-UDN error code throws. Any other failure leaves response.Data null,
        // so the method ends up returning null.
        if (!response.IsSuccess && response.ErrorCode == "Error_DlnaServerUdnAlreadyExistOnAccount")
        {
            throw new DlnaServerAlreadyExistsOnAccountException("The Dlna server was already added to the account");
        }

        // update the local item if it exists
        string id = string.Empty;
        DlnaServer? newItem = null;
        if (response.Data is not null)
        {
            id = response.Data.Id!;
            newItem = new DlnaServer(response.Data);
        }

        // With nothing stored yet, the new item is not added by hand. A full reload fetches it,
        // and it is then looked up by the id the cloud returned, giving null if the reload lacks
        // it.
        if (_cache.Get() is null)
        {
            await _cacheRefresh.UpdateAsync();
            var list = _cache.Get();
            if (!string.IsNullOrWhiteSpace(id))
            {
                newItem = list!.FirstOrDefault(x => x.Id == id);
            }
        }
        else if (newItem is not null)
        {
            _cache.Add(newItem);
            UpdateImmutable();
        }

        return newItem;
    }

    public void SetUpdateTime(int updateTime)
    {
        _cacheRefresh.TimeOut = updateTime;
    }

    public async Task<bool> RemoveAsync(DlnaServer item, string reason = "")
    {
        if (item != null)
        {
            // The local copy is dropped and OnItemRemovedLocally is raised whatever didDelete
            // says, so the returned flag alone reports the cloud result. DlnaServerPinCache
            // listens to that event to drop the server's pins.
            bool didDelete = await Repository.DeleteDlnaServerAsync(item.Id!);
            if (_cache.Get() is null)
            {
                await _cacheRefresh.UpdateAsync();
            }
            else
            {
                _cache.Remove(item);
                UpdateImmutable();
            }

            OnItemRemovedLocally?.Invoke(this, new EventArg<DlnaServer>(item));
            return didDelete;
        }

        return false;
    }

    public void Clear()
    {
        // Dropping the snapshot makes the next Get rebuild it from _cacheRefresh.
        _dlnaServers = null!;
        _cacheRefresh.Clear();
    }

    public Task PushAsync()
    {
        return _cacheRefresh.CheckForDirtyAsync();
    }

    private void CacheRefreshOnCacheUpdated(object? sender, CacheUpdateEventArgs<ComparableList<DlnaServer>> args)
    {
        UpdateImmutable();
    }

    private void UpdateImmutable()
    {
        // Raising OnCollectionUpdated here also makes DlnaServerPinCache reload all pins after
        // every server add, remove or refresh.
        var cached = _cacheRefresh.Get();
        _dlnaServers = cached.ToImmutableList();
        OnCollectionUpdated?.Invoke(this, EventArgs.Empty);
    }

    private async Task<ComparableList<DlnaServer>?> LoadDlnaServersAsync()
    {
        if (!NetworkService.IsCloudAvailable)
        {
            // With no cloud, null is returned rather than an empty list.
            return null!;
        }

        var dlnaServers = await Repository.GetDlnaServersAsync();
        if (dlnaServers is not null)
        {
            // Servers are ordered by FriendlyName, so "Kitchen" comes before "Office".
            var ret = dlnaServers.Select(p => new DlnaServer(p))
                .OrderBy(x => x.FriendlyName)
                .ToArray();
            _logger.Info($"Loading {ret.Length} DlnaServers from the cloud");
            return new ComparableList<DlnaServer>(ret);
        }

        return null;
    }

    private Task SaveDlnaServersAsync(List<DlnaServer> dlnaServers)
    {
        return Task.FromResult(0);
    }

    private async Task<bool> UpdateAsync(DlnaServer item)
    {
        // Returns false without making a request when offline. A null response from the cloud also
        // yields false and is logged.
        if (!NetworkService.IsCloudAvailable)
        {
            return false;
        }

        var newDto = item.ToUpdateDlnaServerDto();
        var res = await Repository.UpdateDlnaServerAsync(item.Id, newDto);
        if (res is null)
        {
            _logger.Error("Failed to updated DlnaServer in the cloud");
        }

        return res is not null;
    }
}
