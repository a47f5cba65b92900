/*
 * Keeps per-user session values in the preference store: device token, selected product serial,
 * lock-screen and local-music flags, a remote page index map, a run counter and two recent-search
 * lists. Most getters read through to storage on every call. The recent-search lists and the
 * product serial are held in fields after first use, so later calls skip storage. Recent searches
 * are kept most-recent-first, deduplicated and capped.
 */
using OneApp.Core.Interfaces.Storage;
using OneApp.Core.Models.Enums;
using OneApp.Logging;

namespace OneApp.Services;

public class SessionStorage : ISessionStorage
{
    /// <summary>
    /// Each constant is the storage key for its entry; changing a value would leave data already
    /// stored under the old key unread.
    /// </summary>
    private const string DeviceTokenKey = nameof(DeviceTokenKey);
    private const string SelectedProductSerialKey = nameof(SelectedProductSerialKey);
    private const string RecentMusicSearchesKey = nameof(RecentMusicSearchesKey);
    private const string RecentRadioSearchesKey = nameof(RecentRadioSearchesKey);
    private const string LockScreenControlsEnabledKey = nameof(LockScreenControlsEnabledKey);
    private const string LocalMusicEnabledKey = nameof(LocalMusicEnabledKey);
    private const string RemoatePageIndexDictionary = nameof(RemoatePageIndexDictionary);
    private const string RunCountKey = "RunCount";
    /// <summary>
    /// Cap per search type; AddRecentSearch shows how the oldest entry is dropped.
    /// </summary>
    private const int MaxRecentSearchesSaved = 20;
    private readonly IStorageService _storageService;
    private LinkedList<string> _recentMusicSearches;
    private LinkedList<string> _recentRadioSearches;
    private string _selectedProductSerial;
    private static readonly ILogger _logger = LoggerFactory.CreateLogger(nameof(SessionStorage));

    public SessionStorage(IStorageService storageService)
    {
        _storageService = storageService;
    }

    public void SetDeviceToken(string token)
    {
        _storageService.SavePreference(DeviceTokenKey, token);
    }

    public string GetDeviceToken()
    {
        return _storageService.LoadPreference<string>(DeviceTokenKey, null);
    }

    public void AddRecentSearch(string searchQuery, SearchType searchType)
    {
        // Search types other than Music and Station are ignored.
        switch (searchType)
        {
            case SearchType.Music:
                _recentMusicSearches = AddRecentSearch(searchQuery, _recentMusicSearches, RecentMusicSearchesKey);
                break;
            case SearchType.Station:
                _recentRadioSearches = AddRecentSearch(searchQuery, _recentRadioSearches, RecentRadioSearchesKey);
                break;
        }
    }

    public IEnumerable<string> GetRecentSearches(SearchType searchType)
    {
        // Loads a list from storage on the first call and caches it. Returns null for any other
        // type, or when nothing was stored.
        return searchType switch
        {
            SearchType.Music => _recentMusicSearches ??= _storageService.LoadPreference<LinkedList<string>>(RecentMusicSearchesKey, null),
            SearchType.Station => _recentRadioSearches ??= _storageService.LoadPreference<LinkedList<string>>(RecentRadioSearchesKey, null),
            _ => null
        };
    }

    public void ClearRecentSearches(SearchType searchType)
    {
        switch (searchType)
        {
            case SearchType.Music:
                // Clears only a list already held in memory from an earlier get or add. The
                // emptied list is then saved over the stored one.
                if (_recentMusicSearches is not null)
                {
                    _recentMusicSearches.Clear();
                    _storageService.SavePreference(RecentMusicSearchesKey, _recentMusicSearches);
                }

                break;
            case SearchType.Station:
                if (_recentRadioSearches is not null)
                {
                    _recentRadioSearches.Clear();
                    _storageService.SavePreference(RecentRadioSearchesKey, _recentRadioSearches);
                }

                break;
        }
    }

    public void SetSelectedProductSerial(string serialNumber)
    {
        _logger.Info("Persisting selected product.");
        _storageService.SavePreference(SelectedProductSerialKey, serialNumber);
    }

    public string GetSelectedProductSerial()
    {
        // Read from storage once, then served from the field.
        return _selectedProductSerial ??= _storageService.LoadPreference<string>(SelectedProductSerialKey, null);
    }

    public bool GetLockScreenControlsEnabled()
    {
        return _storageService.LoadPreference(LockScreenControlsEnabledKey, false);
    }

    public void SetLockScreenControlsEnabled(bool enabled)
    {
        _storageService.SavePreference(LockScreenControlsEnabledKey, enabled);
    }

    public void SetLocalMusicEnabled(bool enabled)
    {
        _storageService.SavePreference(LocalMusicEnabledKey, enabled);
    }

    public void SetRemoteIndexDictionary(Dictionary<string, int> index)
    {
        _storageService.SavePreference(RemoatePageIndexDictionary, index);
    }

    public Dictionary<string, int> GetRemoteIndexDictionary()
    {
        return _storageService.LoadPreference<Dictionary<string, int>>(RemoatePageIndexDictionary, null);
    }

    public bool GetLocalMusicEnabled()
    {
        return _storageService.LoadPreference<bool>(LocalMusicEnabledKey, false);
    }

    public void IncrementRunCount()
    {
        // Read-modify-write: the first call reads the default 0 and stores 1.
        var currentCount = GetRunCount();
        _storageService.SavePreference<int>(RunCountKey, currentCount + 1);
    }

    public int GetRunCount()
    {
        return _storageService.LoadPreference<int>(RunCountKey, 0);
    }

    private LinkedList<string> AddRecentSearch(string searchQuery, LinkedList<string> recentSearches, string key)
    {
        _logger.Trace(() => $"Persisting recent search query {searchQuery}.");
        // A new list is started when none is held yet.
        recentSearches ??= new LinkedList<string>();

        // Moving a repeated query to the front keeps entries unique. Its removal also frees a
        // slot, so a repeat in a full list of 20 drops to 19 and nothing else is evicted.
        if (recentSearches.Contains(searchQuery))
        {
            _logger.Trace(() => "Search query was already saved. Removing it from previous index, and adding it in the start.");
            recentSearches.Remove(searchQuery);
        }

        // When a new query meets 20 entries, the last and oldest entry is removed before the add,
        // so the count stays at 20.
        if (recentSearches.Count >= MaxRecentSearchesSaved)
        {
            _logger.Trace(() => "Max number of recent searches reached, removing oldest search.");
            recentSearches.RemoveLast();
        }

        recentSearches.AddFirst(searchQuery);
        // The whole list is written back under the key for its search type.
        _storageService.SavePreference(key, recentSearches);

        return recentSearches;
    }
}
