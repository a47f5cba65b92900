/*
 * Keeps a view-model list that is backed by a file cache of raw API items and refreshed from a
 * remote source that subclasses supply. Loading first checks authentication when required. It then
 * either fetches remotely, or shows the cached items and schedules one delayed remote refresh, or
 * fetches remotely when the cache is empty. Each remote result is stored in ListData, converted
 * into List, mirrored into an optional id set, saved to storage and announced through OnUpdated.
 * Reachability changes raised by List feed back into ListData and either trigger a refetch or are
 * persisted.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Threading.Tasks;
using OneApp.Core.Data.Radio;
using OneApp.Core.Interfaces.Storage;
using OneApp.Sources.Shared.Models.Media;
using OneApp.Utilities.Timers;
using OneApp.Utilities.Threading;
using OneApp.Logging;

namespace OneApp.Sources.Shared.Utilities;

public abstract class CachedContentList<TViewModel, TApiItem>
{
    private readonly string _storageFile;
    private readonly IStorageService _storageService;
    private readonly ITimerFactory _timerFactory;
    private readonly int _updateDelayMs;
    private readonly bool _requireAuthentication;
    private readonly string _displayName;
    private readonly LookUpHelper _lookupManager;
    private readonly HomeContentCategory _contentCategory;
    private OneShotTimer _timer;
    /// <summary>
    /// Because the field is static inside a generic class, each TViewModel/TApiItem combination
    /// gets its own logger.
    /// </summary>
    private readonly static ILogger _logger = LoggerFactory.CreateLogger(nameof(CachedContentList<TViewModel, TApiItem>));

    protected CachedContentList(string key, IStorageService storageService, ITimerFactory timerFactory, TimeSpan updateDelay, string displayName, HomeContentCategory contentCategory, bool hasLookup = false, bool requireAuthentication = false)
    {
        _storageFile = key;
        _storageService = storageService;
        _timerFactory = timerFactory;
        // Fractional milliseconds are truncated, so 1.5 s becomes 1500.
        _updateDelayMs = (int)updateDelay.TotalMilliseconds;
        _requireAuthentication = requireAuthentication;
        _displayName = displayName;
        _contentCategory = contentCategory;

        // Without the lookup, ContainsItem always returns false and every id-bookkeeping step is
        // skipped.
        if (hasLookup)
        {
            _lookupManager = new LookUpHelper();
        }

        List = new MediaListData<TViewModel>() { ContentCategory = _contentCategory };
        // The subscription lets reachability changes on the public list flow back into the raw
        // data and the cache.
        List.IsReachableChanged += List_OnIsReachableChanged;
    }

    public MediaListData<TViewModel> List { get; }
    /// <summary>
    /// Holds the raw items from the last cache load or remote call; List is rebuilt from it and it
    /// is what gets written to storage.
    /// </summary>
    private MediaListData<TApiItem> ListData { get; set; }

    public Task LoadListIfEnabledAsync(bool skipCache = false)
    {
        if (List != null)
        {
            return LoadListAsync(skipCache);
        }

        return Task.FromResult(0);
    }

    public void ClearList()
    {
        if (List != null)
        {
            List.Items?.Clear();
        }

        _lookupManager?.ClearIds();
    }

    public bool ContainsItem(string mediaId)
    {
        return _lookupManager?.DoesIdExist(mediaId) ?? false;
    }

    public bool RemoveItem(TViewModel media)
    {
        var mediaId = GetId(media);
        return RemoveItemById(mediaId);
    }

    public bool RemoveItemById(string id)
    {
        // The result only reports whether the id was in the lookup set, so with no lookup this
        // returns false even when items were filtered out.
        var removedId = _lookupManager?.RemoveIdFromIds(id);
        // The list is replaced by a filtered copy, which drops every item with a matching id, not
        // just the first.
        List.Items = List.Items.Where(x => GetId(x) != id).ToList();
        return removedId ?? false;
    }

    public void AddItem(TViewModel media)
    {
        _lookupManager?.AddIdToIds(GetId(media));
        List.Items.Add(media);
    }

    public void Reset()
    {
        ClearList();
        // Once the file is gone, the next load that does not skip the cache finds nothing and goes
        // straight to the remote source.
        _storageService.DeleteFile(_storageFile);
    }

    private async Task LoadListAsync(bool skipCache = false)
    {
        // The check runs before any cache read, so an unauthenticated caller sees neither cached
        // nor remote data.
        if (_requireAuthentication && !await IsAuthenticatedAsync())
        {
            _logger.Warn("Loading list aborted, not authenticated");
            return;
        }

        if (skipCache)
        {
            await UpdateAsync();
            if (ListData?.Items != null && ListData.Items.Count > 0)
            {
                SaveToStorageAsync(ListData);
            }
        }
        else if (await LoadFromCacheAsync())
        {
            // Cached items are shown at once, and a remote refresh follows after the configured
            // delay.
            UpdateMediaList();
            StartUpdateTimer();
        }
        else
        {
            // The cache was empty or unreadable, so the remote source is queried immediately and
            // no timer is started.
            await UpdateAsync();
        }
    }

    private void StartUpdateTimer()
    {
        Safe.Call(() =>
        {
            _timer?.Dispose();
        });

        // The callback runs one remote refresh after _updateDelayMs and then disposes itself and
        // clears the field, so repeated loads replace rather than stack timers.
        _timer = _timerFactory.CreateOneShotTimer(async _ =>
        {
            await UpdateAsync();

            Safe.Call(() =>
            {
                _timer.Dispose();
                _timer = null;
            });
        }, null, _updateDelayMs);
    }

    /// <summary>
    /// A null result is treated as unreachable: ListData gets null Items and IsReachable false, and
    /// UpdateAsync then notifies without rebuilding List.
    /// </summary>
    protected abstract Task<ICollection<TApiItem>> CallRemoteAsync();
    protected abstract TViewModel Convert(TApiItem item);
    protected abstract string GetId(TViewModel model);
    protected abstract void OnUpdated();
    protected abstract Task<bool> IsAuthenticatedAsync();

    private void UpdateMediaList()
    {
        // Clearing first makes List a fresh conversion of ListData through Convert rather than a
        // merge.
        List.Items.Clear();
        List.Update(ListData, Convert);

        if (_lookupManager != null)
        {
            // Ids are rebuilt from the converted items, skipping null ids.
            var ids = List?.Items?.Select(GetId).Where(x => x != null);
            _lookupManager.ClearIds();
            _lookupManager.AddListOfIds(ids);
        }
    }

    private async Task<bool> LoadFromCacheAsync()
    {
        try
        {
            // The file is read off the calling thread. ListData is assigned even when the file is
            // empty, but true is returned only for at least one item.
            return await Task.Run(() =>
            {
                ListData = _storageService.LoadFromFile<MediaListData<TApiItem>>(_storageFile);
                _logger.Info("Loaded from cache for " + ListData?.DisplayName);
                return ListData?.Items != null && ListData.Items.Count > 0;
            });
        }
        catch (Exception e)
        {
            _logger.Warn(e, "Exception while loading from cache. Clearing it");
            // Deleting the unreadable file means the next load falls through to a remote fetch
            // instead of failing again.
            _storageService.DeleteFile(_storageFile);
            return false;
        }
    }

    private async Task UpdateAsync()
    {
        try
        {
            var radioResult = await CallRemoteAsync();
            var listData = new MediaListData<TApiItem>()
            {
                DisplayName = _displayName,
                Items = radioResult?.ToList(),
                ContentCategory = _contentCategory,
                IsReachable = radioResult != null
            };

            _logger.Info("Updating medialist from remote " + listData.DisplayName);
            ListData = listData;
        }
        catch (Exception ex)
        {
            // On failure ListData, List and storage keep their previous state and OnUpdated is not
            // called.
            _logger.Error(ex, "Failed to load from remote " + ListData?.DisplayName);
            return;
        }

        // List keeps its current items and the cache file is not overwritten.
        if (ListData.Items == null)
        {
            OnUpdated();
            return;
        }

        UpdateMediaList();
        SaveToStorageAsync(ListData);
        OnUpdated();
    }

    private async void List_OnIsReachableChanged(object sender, EventArgs e)
    {
        if (ListData == null)
        {
            _logger.Warn("IsReachable fired before list was loaded");
            return;
        }

        // The flag is copied onto the raw data so it survives in the cache file.
        ListData.IsReachable = List.IsReachable;

        if (ListData.IsReachable)
        {
            // Becoming reachable again triggers a fresh remote fetch, which replaces ListData.
            await UpdateAsync();
        }
        else
        {
            SaveToStorageAsync(ListData);
        }
    }

    private void SaveToStorageAsync(MediaListData<TApiItem> listData)
    {
        // Save failures are logged and swallowed, so callers continue whether or not the write
        // succeeded.
        if (listData == null)
        {
            return;
        }

        try
        {
            _storageService.SaveInFile(_storageFile, listData);
        }
        catch (Exception e)
        {
            _logger.Warn(e, "Exception while saving to local storage");
        }
    }
}
