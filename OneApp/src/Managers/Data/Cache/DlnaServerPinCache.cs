/*
 * Keeps the pins of the account's DLNA servers in a local collection cache loaded from the cloud,
 * with one request per server known to the server cache. It mirrors DlnaServerCache: a
 * CacheRefreshCollection wraps the stored CachedCollection with load, save and update callbacks,
 * and an immutable snapshot feeds Get and Count. It also follows the server cache. Every server
 * collection update triggers a full pin reload, and when a server is removed locally its pins are
 * dropped from the stored collection on a background task. Each pin carries the ServerId it was
 * fetched for, which the create, update and delete calls use to address it in the cloud.
 */
using System.Collections.Immutable;
using OneApp.Application.Interfaces.Caches;
using OneApp.Application.Models;
using OneApp.Cloud;
using OneApp.Cloud.DTO.Dlna;
using OneApp.Core;
using OneApp.Core.Events;
using OneApp.Core.Interfaces;
using OneApp.Core.Interfaces.Services;
using OneApp.Core.Interfaces.Storage;
using OneApp.Core.Models;
using OneApp.Core.Models.Common;
using OneApp.Logging;
using OneApp.Sources.Dlna;
using OneApp.Sources.Dlna.Models;
using OneApp.Sources.Dlna.Utilities;
using OneApp.Utilities.Extensions;
using OneApp.Utilities.Threading;

namespace OneApp.Managers.Data.Cache;

public class DlnaServerPinCache : ICollectionCache<DlnaServerPin>
{
    private const string DlnaServerPinCacheStorageKey = "DlnaServerPinCacheStorageKey";
    private const int DefaultTimeOutInMs = 30000; //30 seconds
    private static readonly ILogger _logger = LoggerFactory.CreateLogger("DlnaServerPinCache");
    private readonly CacheRefreshCollection<ComparableList<DlnaServerPin>, DlnaServerPin> _cacheRefresh;
    /// <summary>
    /// Supplies the server list for loading and raises the update and removal events. Its contents
    /// decide which servers get pin requests, because LoadDlnaServerPinsAsync reads its Get.
    /// </summary>
    private readonly ICollectionCache<DlnaServer> _serverCache;
    private readonly CachedCollection<DlnaServerPin, ComparableList<DlnaServerPin>> _cache;
    private readonly Lazy<ITinyMessengerHub> _messengerHub;
    private readonly Lazy<IRepository> _repository;
    private readonly Lazy<IStorageService> _storageService;
    private readonly Lazy<INetworkService> _networkService;
    private ImmutableList<DlnaServerPin>? _dlnaServerPins;

    public DlnaServerPinCache(
        ICollectionCache<DlnaServer> serverCache,
        Lazy<ITinyMessengerHub> messengerHub,
        Lazy<IRepository> repository,
        Lazy<IStorageService> storageService,
        Lazy<INetworkService> networkService)
    {
        _serverCache = serverCache;
        _messengerHub = messengerHub;
        _repository = repository;
        _storageService = storageService;
        _networkService = networkService;

        _cache = new(StorageService, DlnaServerPinCacheStorageKey);
        _cacheRefresh = new(_cache, LoadDlnaServerPinsAsync, SaveDlnaServerPinsAsync, UpdateAsync);
        _cacheRefresh.OnCacheUpdated += CacheRefreshOnCacheUpdated;

        // Subscribes to the same message as the server cache. One refresh message therefore starts
        // a pin reload here and, once the servers update, a second one through
        // HandleServerCollectionChangedFromCloud.
        MessengerHub.Subscribe<RefreshDlnaServersMessage>(m =>
        {
            BackgroundTask.RunNonBlocking(_cacheRefresh.UpdateAsync(), ex => _logger.Error(ex, "Exception while trying to update DlnaServerPins"));
        });

        serverCache.OnCollectionUpdated += HandleServerCollectionChangedFromCloud;
        // OnItemRemovedLocally exists only on the concrete DlnaServerCache, so any other
        // ICollectionCache implementation gets no pin cleanup on removal.
        if (serverCache is DlnaServerCache dlnaServerCache)
        {
            dlnaServerCache.OnItemRemovedLocally += HandleServerRemovedLocally;
        }
    }

    public event EventHandler? OnCollectionUpdated;

    public int Count => _dlnaServerPins?.Count ?? 0;

    private IRepository Repository => _repository.Value;

    private ITinyMessengerHub MessengerHub => _messengerHub.Value;

    private IStorageService StorageService => _storageService.Value;

    private INetworkService NetworkService => _networkService.Value;

    public Task InitializeAsync()
    {
        _cacheRefresh.TimeOut = DefaultTimeOutInMs;
        return _cacheRefresh.UpdateAsync();
    }

    public ImmutableList<DlnaServerPin> Get()
    {
        // An empty or missing snapshot is re-read from _cacheRefresh on each call, and a null
        // cache becomes an empty list.
        if (_dlnaServerPins is null || _dlnaServerPins == ImmutableList<DlnaServerPin>.Empty)
        {
            var cached = _cacheRefresh.Get();
            _dlnaServerPins = cached is not null ? cached.ToImmutableList() : [];
        }

        return _dlnaServerPins;
    }

    public async Task<DlnaServerPin?> AddAsync(DlnaServerPin item)
    {
        item.ThrowIfParameterIsNull(nameof(item));

        // Invalid pins are refused before any cloud call is made.
        if (!item.IsValid)
        {
            throw new InvalidOperationException("DlnaServerPin is not valid");
        }

        var dto = item.ToDlnaServerPinDto();
        var newDto = await Repository.CreateDlnaServerPinAsync(item.ServerId, dto);

        DlnaServerPin? newItem = null;
        if (newDto is not null)
        {
            newItem = new DlnaServerPin(newDto, item.ServerId);
        }

        // With no stored collection yet, the cache reloads and then swaps newItem for the reloaded
        // pin with the same Id, or for null if the reload lacks it.
        if (_cache.Get() is null)
        {
            await _cacheRefresh.UpdateAsync();
            var list = _cache.Get();
            if (newItem is not null)
            {
                newItem = list!.FirstOrDefault(x => x.Id == newItem.Id);
            }
        }
        else if (newDto is not null)
        {
            // newItem is non-null whenever newDto is, since it was built from newDto above.
            _cache.Add(newItem!);
            UpdateImmutable();
        }

        return newItem;
    }

    public void SetUpdateTime(int updateTime)
    {
        _cacheRefresh.TimeOut = updateTime;
    }

    public async Task<bool> RemoveAsync(DlnaServerPin item, string reason = "")
    {
        if (item != null)
        {
            // The cache and snapshot are updated whatever didDelete says, so the returned flag
            // reports only the cloud result.
            bool didDelete = await Repository.DeleteDlnaServerPinAsync(item.ServerId, item.Id);
            if (_cache.Get() is null)
            {
                await _cacheRefresh.UpdateAsync();
            }
            else
            {
                _cache.Remove(item);
                UpdateImmutable();
            }

            return didDelete;
        }

        return false;
    }

    public async Task RefreshFromSourceAsync()
    {
        await _cacheRefresh.UpdateAsync();
    }

    public Task UpdateLocallyAndMakeRequestToCloudAsync(List<DlnaServerPin> items, bool shouldUpdateOrder = false)
    {
        return _cacheRefresh.SetAsync(new ComparableList<DlnaServerPin>(items));
    }

    public void Clear()
    {
        _dlnaServerPins = null!;
        _cacheRefresh.Clear();
    }

    public Task PushAsync()
    {
        return _cacheRefresh.CheckForDirtyAsync();
    }

    private void HandleServerRemovedLocally(object? sender, EventArg<DlnaServer> e)
    {
        // The work runs on the thread pool. A failure only logs a warning that names the server.
        BackgroundTask.RunNonBlocking(Task.Run(() =>
        {
            var list = _cache.Get();
            if (list is not null)
            {
                // ToList copies the matches first, so removing items does not change the sequence
                // being enumerated. For example, with pins for servers A, B and A, removing A
                // leaves only B's pin.
                foreach (var item in list.Where(x => x.ServerId == e.Data.Id).ToList())
                {
                    _cache.Remove(item);
                }
            }

            // Listeners are told of the change even when the cache was empty. The snapshot in
            // _dlnaServerPins is reset so that Get rebuilds it.
            _dlnaServerPins = null;
            OnCollectionUpdated?.Invoke(this, EventArgs.Empty);
        }), exc => _logger.Warn($"unable to remove items from pin cache for locally removed server {e.Data}"));
    }

    private void HandleServerCollectionChangedFromCloud(object? sender, EventArgs e)
    {
        // Any server collection change reloads every pin from the cloud, not just the pins of
        // servers that changed.
        BackgroundTask.RunNonBlocking(_cacheRefresh.UpdateAsync(), exc => _logger.Warn(exc, "Failed to reload dlna pin cache on changes to dlna server cache"));
    }

    private void CacheRefreshOnCacheUpdated(object? sender, CacheUpdateEventArgs<ComparableList<DlnaServerPin>> args)
    {
        UpdateImmutable();
    }

    private void UpdateImmutable()
    {
        var cached = _cacheRefresh.Get();
        _dlnaServerPins = cached!.ToImmutableList();
        OnCollectionUpdated?.Invoke(this, EventArgs.Empty);
    }

    private async Task<ComparableList<DlnaServerPin>?> LoadDlnaServerPinsAsync()
    {
        if (!NetworkService.IsCloudAvailable)
        {
            // With no cloud, null is returned, matching DlnaServerCache.
            return null;
        }

        var serverList = _serverCache.Get();

        // Keyed by server id. All fetches start before any is awaited, so they run concurrently.
        // Server ids must be distinct, because Dictionary.Add throws on a duplicate key.
        var taskMap = new Dictionary<string, Task<IEnumerable<DlnaServerPinDto>?>>();
        foreach (var server in serverList)
        {
            taskMap.Add(server.Id, Repository.GetDlnaServerPinsAsync(server.Id!));
        }

        // WhenAll throws if any fetch faults or is cancelled. The per-task checks below handle
        // each task's outcome.
        try
        {
            await Task.WhenAll(taskMap.Values.ToArray());
        }
        catch (Exception)
        {
        }

        var ret = new ComparableList<DlnaServerPin>();
        foreach (var v in taskMap)
        {
            // With three servers where one fetch faults, that one is logged and skipped and the
            // result holds the other two servers' pins. A cancelled fetch is skipped without
            // logging.
            if (v.Value.IsFaulted)
            {
                _logger.Warn(v.Value.Exception!, $"Failed to retreive pins from dlna server with id {v.Key}");
                continue;
            }

            if (v.Value.IsCanceled)
            {
                continue;
            }

            var val = v.Value.Result;
            if (val is not null)
            {
                // Each pin is tagged with the id of the server it was fetched from.
                var list = val.Select(p => new DlnaServerPin(p, v.Key));
                ret.AddRange(list);
            }
        }

        _logger.Info($"Loading {ret.Count()} DlnaServerPins from the cloud");

        // Pins are sorted by Name across all servers, not grouped by server.
        return new ComparableList<DlnaServerPin>(ret.ToArray().OrderBy(x => x.Name));
    }

    private Task SaveDlnaServerPinsAsync(List<DlnaServerPin> dlnaServerPins)
    {
        return Task.FromResult(0);
    }

    private async Task<bool> UpdateAsync(DlnaServerPin item)
    {
        // Offline returns false with no request. A null cloud response also returns false, and
        // only that case is logged.
        if (!NetworkService.IsCloudAvailable)
        {
            return false;
        }

        var newDto = item.ToUpdateDlnaServerPinDto();
        var res = await Repository.UpdateDlnaServerPinsAsync(item.ServerId, item.Id!, newDto);
        if (res is null)
        {
            _logger.Error("Failed to updated DlnaServerPin in the cloud");
        }

        return res is not null;
    }
}
