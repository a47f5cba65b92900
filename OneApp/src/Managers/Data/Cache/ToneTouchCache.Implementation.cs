/*
 * Keeps the tone-touch presets for one id in two stored collections, the user's presets and the
 * original defaults, each loaded from the cloud repository through its own refresh collection.
 * InitializeAsync sets the timeouts, refreshes the user presets and then the originals, and fills
 * in missing default names from the originals. Adds send the whole list built by
 * CreateToneTouchList to the repository before the local cache changes, while removals stay local.
 * Reads go through an immutable snapshot guarded by _lock, which UpdateImmutable rebuilds before
 * raising OnCollectionUpdated. A RefreshAccountMessage starts a background refresh of the user
 * presets.
 */
using System.Collections.Immutable;
using OneApp.Application.Factories;
using OneApp.Application.Interfaces.Caches;
using OneApp.Cloud;
using OneApp.Core.Extensions;
using OneApp.Core.Interfaces.Services;
using OneApp.Core.Interfaces.Storage;
using OneApp.Core.Models;
using OneApp.Core.Models.Extensions;
using OneApp.Core.Models.Messaging;
using OneApp.Core.Models.Product;
using OneApp.Core.Models.Product.ToneTouch;
using OneApp.Logging;
using OneApp.Utilities.Extensions;
using OneApp.Utilities.Threading;

namespace OneApp.Managers.Data.Cache;

public class ToneTouchCache : ICollectionCache<ToneTouchData>
{
    /// <summary>
    /// InitializeAsync applies this to both refresh collections; 30000 matches the 30 s named in
    /// the SetUpdateTime summary.
    /// </summary>
    private const int DefaultTimeOut = 30000;

    private static readonly ILogger _logger = LoggerFactory.CreateLogger("ToneTouchCache");

    /// <summary>
    /// Loads with LoadToneTouchPresetsAsync, pushes whole lists with SaveToneTouchPresetsAsync and
    /// single items with UpdateAsync.
    /// </summary>
    private readonly CacheRefreshCollection<ComparableList<ToneTouchData>, ToneTouchData> _cacheRefresh;
    /// <summary>
    /// Guards _toneTouchPresets in Get, Clear and UpdateImmutable; _originalToneTouchPresets is not
    /// read or written under it.
    /// </summary>
    private readonly object _lock = new();

    /// <summary>
    /// Built without a save callback; its per-item callback, UpdateOriginalCacheAsync, reloads the
    /// whole original list.
    /// </summary>
    private readonly CacheRefreshCollection<ComparableList<ToneTouchData>, ToneTouchData> _originalCacheRefresh;
    private readonly CachedCollection<ToneTouchData, ComparableList<ToneTouchData>> _cache;
    private readonly CachedCollection<ToneTouchData, ComparableList<ToneTouchData>> _originalCache;
    private readonly Lazy<ITinyMessengerHub> _messengerHub;
    private readonly Lazy<IRepository> _repository;
    private readonly Lazy<IStorageService> _storageService;
    private readonly Lazy<INetworkService> _networkService;
    /// <summary>
    /// The constructor always replaces this initializer; the id forms part of both storage keys and
    /// is passed to every repository call.
    /// </summary>
    private readonly string _defaultId = "default";

    /// <summary>
    /// Null means no snapshot yet; Get then rebuilds it from _cache.
    /// </summary>
    private ImmutableList<ToneTouchData> _toneTouchPresets;
    /// <summary>
    /// Held sorted by Index; filled by LoadOriginalToneTouchPresetsAsync and
    /// GetOriginalToneTouchPresetsAsync.
    /// </summary>
    private ImmutableList<ToneTouchData> _originalToneTouchPresets;


    public ToneTouchCache(
        string id,
        Lazy<ITinyMessengerHub> messengerHub,
        Lazy<IRepository> repository,
        Lazy<IStorageService> storageService,
        Lazy<INetworkService> networkService,
        RoomCompensationPlacement placement)
    {
        // Must be assigned before the CachedCollection instances are built, because both storage
        // key properties read it.
        _defaultId = id;

        _messengerHub = messengerHub;
        _repository = repository;
        _storageService = storageService;
        _networkService = networkService;

        _cache = new CachedCollection<ToneTouchData, ComparableList<ToneTouchData>>(StorageService,
            ToneTouchDataStorageKey);
        _originalCache = new CachedCollection<ToneTouchData, ComparableList<ToneTouchData>>(StorageService,
            OriginalToneTouchDataStorageKey);

        // The placement passed to the constructor is captured here, so every load uses it.
        _cacheRefresh = new CacheRefreshCollection<ComparableList<ToneTouchData>, ToneTouchData>(
            _cache,
            () => LoadToneTouchPresetsAsync(placement),
            SaveToneTouchPresetsAsync,
            UpdateAsync);

        _originalCacheRefresh = new CacheRefreshCollection<ComparableList<ToneTouchData>, ToneTouchData>(
            _originalCache,
            () => LoadOriginalToneTouchPresetsAsync(placement),
            null,
            UpdateOriginalCacheAsync);

        // The refresh is not awaited inside the handler; any exception is logged instead of
        // reaching the messenger.
        MessengerHub.Subscribe<RefreshAccountMessage>(_ =>
        {
            BackgroundTask.RunNonBlocking(_cacheRefresh.UpdateAsync(),
                exc => _logger.Error(exc, "Exception while updating account"));
        });
    }


    /// <summary>
    /// Triggered when the underlying cache collection is changed after an update
    /// </summary>
    public event EventHandler OnCollectionUpdated;

    /// <summary>
    /// Reads the snapshot without rebuilding it, so the count stays 0 until Get or UpdateImmutable
    /// has filled _toneTouchPresets.
    /// </summary>
    public int Count => _toneTouchPresets?.Count ?? 0;


    private string ToneTouchDataStorageKey
    {
        // For id "abc" this gives "toneTouchDataStoragekey-abc-01", and the original key becomes
        // "original-toneTouchDataStoragekey-abc-01".
        get { return "toneTouchDataStoragekey-" + _defaultId + "-01"; }
    }

    private string OriginalToneTouchDataStorageKey
    {
        get { return "original-" + ToneTouchDataStorageKey; }
    }


    private IRepository Repository
    {
        get { return _repository.Value; }
    }

    private ITinyMessengerHub MessengerHub
    {
        get { return _messengerHub.Value; }
    }

    private IStorageService StorageService
    {
        get { return _storageService.Value; }
    }

    private INetworkService NetworkService
    {
        get { return _networkService.Value; }
    }

    public async Task<ToneTouchData> AddAsync(ToneTouchData item)
    {
        item.ThrowIfParameterIsNull(nameof(item));

        ToneTouchList toneTouchList = CreateToneTouchList(item);
        // Only update immediately. Local cache gets updated after
        bool wasUpdated = await Repository.UpdateToneTouchPresetAsync(_defaultId, toneTouchList);
        // Callers get null when the repository reports that nothing was updated.
        if (!wasUpdated)
        {
            return null;
        }

        // When nothing is stored yet, a full refresh loads the list; otherwise the item is added
        // locally and the snapshot is rebuilt.
        if (_cache.Get() == null)
        {
            await _cacheRefresh.UpdateAsync();
        }
        else
        {
            _cache.Add(item);

            UpdateImmutable();
        }

        // A second refresh then runs in the background; failures there are logged as warnings and
        // never reach the caller.
        BackgroundTask.RunNonBlocking(_cacheRefresh.UpdateAsync(),
            exc => _logger.Warn(exc, "Failed updating toneTouchCache: " + exc.Message));

        return item;
    }

    public void Clear()
    {
        // Only the user presets are cleared; the original collections are left as they are.
        lock (_lock)
        {
            _toneTouchPresets = null;
            _cacheRefresh.Clear();
        }
    }

    public ImmutableList<ToneTouchData> Get()
    {
        lock (_lock)
        {
            // The comparison is by reference to the shared Empty instance, so an empty snapshot of
            // that instance is re-read from _cache on each call.
            if (_toneTouchPresets == null || _toneTouchPresets == ImmutableList<ToneTouchData>.Empty)
            {
                ComparableList<ToneTouchData> collection = _cache.Get();
                // A missing stored collection becomes Empty, so Get never returns null.
                _toneTouchPresets = collection?.ToImmutableList() ?? ImmutableList<ToneTouchData>.Empty;
            }

            return _toneTouchPresets;
        }
    }

    public async Task InitializeAsync()
    {
        // The timeouts are set before the first updates so that the initial loads use them.
        _cacheRefresh.TimeOut = DefaultTimeOut;
        _originalCacheRefresh.TimeOut = DefaultTimeOut;

        // The order matters: CorrectMissingDefaultNameAsync reads both collections, so both must
        // be loaded first.
        await _cacheRefresh.UpdateAsync();
        await _originalCacheRefresh.UpdateAsync();
        await CorrectMissingDefaultNameAsync();
    }

    /// <summary>
    /// Sets update time when polling data. If not used, default timeout of 30s is used.
    /// </summary>
    public void SetUpdateTime(int updateTime)
    {
        _originalCacheRefresh.TimeOut = updateTime;
        _cacheRefresh.TimeOut = updateTime;
    }

    public async Task<bool> RemoveAsync(ToneTouchData toneTouch, string reason = "")
    {
        // A null argument returns false, and any non-null argument returns true. If nothing is
        // stored yet, a refresh runs instead of a removal.
        if (toneTouch != null)
        {
            if (_cache.Get() == null)
            {
                await _cacheRefresh.UpdateAsync();
            }
            else
            {
                _cache.Remove(toneTouch);

                UpdateImmutable();
            }

            // Cloud doesnt want any more updates on tonetouch presets. Delete only locally
            return true;
        }

        return false;
    }

    public async Task RefreshFromSourceAsync()
    {
        await _cacheRefresh.UpdateAsync();
    }

    public async Task UpdateLocallyAndMakeRequestToCloudAsync(List<ToneTouchData> items,
        bool shouldUpdateOrder = false)
    {
        // This is used for "push" only, so that means cache should always be updated
        // Update cache and all other places so userinterface looks updated
        await _cacheRefresh.SetAsync(new ComparableList<ToneTouchData>(items));
        // The same items are written to both the refresh collection and the stored collection
        // before the snapshot is rebuilt and the event raised.
        _cache.Set(new ComparableList<ToneTouchData>(items));
        UpdateImmutable();
    }

    // This does not save any cache, rather pushes the latest data from cache
    public Task PushAsync()
    {
        return _cacheRefresh.CheckForDirtyAsync();
    }

    public async Task<ComparableList<ToneTouchData>> GetOriginalToneTouchPresetsAsync()
    {
        // Returns a fresh copy of the sorted snapshot, so callers cannot change it.
        if (_originalToneTouchPresets.IsNullOrEmpty() == false)
        {
            return new ComparableList<ToneTouchData>(_originalToneTouchPresets);
        }

        ComparableList<ToneTouchData> compatibleItemsCollection = _originalCache.Get();
        // In this branch the call returns null, but the refresh may fill _originalToneTouchPresets
        // for a later call.
        if (compatibleItemsCollection == null)
        {
            await _originalCacheRefresh.UpdateAsync();
        }
        else
        {
            // Sorted by Index, for example indices 3, -1, 0 become -1, 0, 3.
            _originalToneTouchPresets = compatibleItemsCollection?
                .OrderBy(p => p.Index).ToImmutableList();

            return new ComparableList<ToneTouchData>(_originalToneTouchPresets);
        }

        return null;
    }

    private async Task CorrectMissingDefaultNameAsync()
    {
        // The default name is missing in the Tonetouch presets because caching version 1 did not include default name.
        var missing = false;
        ComparableList<ToneTouchData> userPresets = _cacheRefresh.Get();
        ComparableList<ToneTouchData> originalPresets = _originalCacheRefresh.Get();
        // The assignment inside the condition records whether any user preset lacks a default
        // name. Presets are matched by Name, and the first matching original with a non-empty
        // default name supplies it.
        if (missing = userPresets.Any(p => string.IsNullOrEmpty(p.DefaultPresetName)))
        {
            foreach (ToneTouchData userPreset in userPresets)
            {
                foreach (ToneTouchData originalPreset in originalPresets)
                {
                    if (originalPreset.Name == userPreset.Name && string.IsNullOrEmpty(userPreset.DefaultPresetName))
                    {
                        userPreset.DefaultPresetName = originalPreset.DefaultPresetName;
                    }
                }
            }
        }

        if (missing)
        {
            // The corrected list is written back only when a default name was missing.
            await UpdateLocallyAndMakeRequestToCloudAsync(userPresets);
        }
    }

    private async Task<ComparableList<ToneTouchData>> LoadToneTouchPresetsAsync(RoomCompensationPlacement placement)
    {
        // When the cloud is unavailable the loader returns null rather than an empty list.
        if (!NetworkService.IsCloudAvailable)
        {
            return null;
        }

        ToneTouchList toneTouchList = await Repository.GetToneTouchPresetAsync(_defaultId);
        if (toneTouchList != null)
        {
            // Ordered by Index before being handed to the refresh collection.
            ToneTouchData[] orderedItems = toneTouchList.ToneTouchPresets.OrderBy(x => x.Index).ToArray();
            _logger.Info($"Loading {orderedItems.Length} tonetouch presets from the cloud");
            return new ComparableList<ToneTouchData>(orderedItems);
        }

        return null;
    }

    // Called from cachrefresh on "push".
    // Maps local Tonetouchpreset changes - index, name, toneTouchType - to object that fits cloud api
    private Task SaveToneTouchPresetsAsync(ComparableList<ToneTouchData> arg)
    {
        // When the cloud is unavailable the push is skipped and the call completes at once.
        if (!NetworkService.IsCloudAvailable)
        {
            return Task.CompletedTask;
        }

        var toneTouchPresets = new List<ToneTouchData>();
        foreach (ToneTouchData toneTouchPreset in arg)
        {
            // Only presets with an Index from -100 to 100 and a non-empty name go into the
            // payload; the rest are logged and left out.
            if (toneTouchPreset.Index >= -100 &&
                toneTouchPreset.Index <= 100 &&
                !string.IsNullOrEmpty(toneTouchPreset.Name))
            {
                toneTouchPresets.Add(toneTouchPreset);
            }
            else
            {
                _logger.Info(
                    $"{toneTouchPreset.Name}/{toneTouchPreset.Id} not updated. Index is out of bounds or name is empty");
            }
        }

        var toneTouchList = new ToneTouchList
        {
            ToneTouchPresets = toneTouchPresets
        };

        // The repository's boolean result is not inspected here.
        return Repository.UpdateToneTouchPresetAsync(_defaultId, toneTouchList);
    }

    private async Task<bool> UpdateAsync(ToneTouchData item)
    {
        // Used by the refresh collection for single items; false when the cloud is unavailable.
        if (!NetworkService.IsCloudAvailable)
        {
            return false;
        }

        ToneTouchList toneTouchList = CreateToneTouchList(item);
        bool wasUpdated = await Repository.UpdateToneTouchPresetAsync(_defaultId, toneTouchList);
        if (!wasUpdated)
        {
            _logger.Error("Failed to update presets in the cloud");
        }

        return wasUpdated;
    }

    private void UpdateImmutable()
    {
        lock (_lock)
        {
            ComparableList<ToneTouchData> collection = _cacheRefresh.Get();
            // May set the snapshot to null; the next Get then replaces it from _cache. The event
            // is raised while _lock is still held.
            _toneTouchPresets = collection?.ToImmutableList();

            OnCollectionUpdated?.Invoke(this, EventArgs.Empty);
        }
    }

    private async Task<ComparableList<ToneTouchData>> LoadOriginalToneTouchPresetsAsync(
        RoomCompensationPlacement placement)
    {
        if (!NetworkService.IsCloudAvailable)
        {
            return null;
        }

        var originalData = new ComparableList<ToneTouchData>();
        ToneTouchList toneTouchList = await Repository.GetDefaultToneTouchPresetsAsync(_defaultId);
        if (toneTouchList != null)
        {
            foreach (ToneTouchData toneTouchPreset in toneTouchList.ToneTouchPresets)
            {
                // Every original preset is stamped with the placement passed to the constructor.
                toneTouchPreset.Placement = placement;
                originalData.Add(toneTouchPreset);
            }
        }

        // An empty cloud answer leaves the stored originals and the snapshot unchanged.
        if (originalData.Count != 0)
        {
            _originalCache.Set(originalData);
            _originalToneTouchPresets = originalData.OrderBy(p => p.Index).ToImmutableList();
        }

        // When the cloud is available this returns a sorted list that may be empty, never null.
        ToneTouchData[] orderedItems = originalData.OrderBy(x => x.Index).ToArray();
        _logger.Info($"Loading {orderedItems.Length} original tonetouch presets from the cloud");
        return new ComparableList<ToneTouchData>(orderedItems);
    }

    private async Task<bool> UpdateOriginalCacheAsync(ToneTouchData item)
    {
        await _originalCacheRefresh.UpdateAsync();
        return true;
    }

    private ToneTouchList CreateToneTouchList(ToneTouchData item)
    {
        var toneTouchList = new ToneTouchList();
        var toneTouchPresets = new List<ToneTouchData>();
        ComparableList<ToneTouchData> existingToneTouchPresets = _cache.Get();
        // A stored preset with the item's Id is left out of the payload, and the item takes that
        // preset's Index. For example, with stored A(0) and B(1) and an item B with index 7, the
        // item gets index 1 and the payload is A, B. Other stored presets are kept if they are in
        // range and named.
        if (existingToneTouchPresets != null && existingToneTouchPresets.Any())
        {
            foreach (ToneTouchData existingtoneTouchPreset in existingToneTouchPresets)
            {
                if (item.Id == existingtoneTouchPreset.Id)
                {
                    item.Index = existingtoneTouchPreset.Index;
                }
                else if (existingtoneTouchPreset.Index >= -100 &&
                         existingtoneTouchPreset.Index <= 100 &&
                         !string.IsNullOrEmpty(existingtoneTouchPreset.Name))
                {
                    toneTouchPresets.Add(existingtoneTouchPreset);
                }
                else
                {
                    _logger.Info(
                        $"{existingtoneTouchPreset.Name}/{existingtoneTouchPreset.Id} not updated. Index out of bounds or name is empty");
                }
            }

            _cache.Add(item);
        }

        // The item itself must meet the same bounds and name rule, or it is logged and not sent.
        if (item.Index >= -100 && item.Index <= 100 &&
            !string.IsNullOrEmpty(item.Name))
        {
            toneTouchPresets.Add(item);
        }
        else
        {
            _logger.Info($"{item.Name}/{item.Id} not updated. Index out of bounds or name is empty");
        }

        // The cloud payload is always ordered by Index.
        toneTouchPresets = toneTouchPresets.OrderBy(i => i.Index).ToList();
        toneTouchList.ToneTouchPresets = toneTouchPresets;

        return toneTouchList;
    }
}
