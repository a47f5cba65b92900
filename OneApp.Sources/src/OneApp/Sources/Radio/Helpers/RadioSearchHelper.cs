/*
 * Runs radio station searches and keeps a search history saved in preferences. Changing the query
 * goes through a throttler built with 1000. Changing the local-only filter searches at once. Both
 * changes reset paging, clear Radios and bump a version counter. A search whose version changed
 * while it awaited results discards them and raises no SearchCompleted. The history is stored when
 * a search starts.
 */
using OneApp.Core.Interfaces.Storage;
using OneApp.Sources.Radio.Clients;
using OneApp.Sources.Radio.Models;
using OneApp.Sources.Radio.Retrievers;
using OneApp.Utilities.Timers;

namespace OneApp.Sources.Radio.Helpers;

public class RadioSearchHelper
{
    public RadioSearchHelper(Lazy<INetRadioClient> netRadioClient, IStorageService storageService)
    {
        _storageService = storageService;
        _radioContentRetriever = new RadioContentRetriever(netRadioClient);
        _throttler = new ThrottlingExecutor<string>(StartSearch, 1000, true);
    }

    private const string RadioHistoryPreferenceKey = "RadioHistoryKey";
    
    public event EventHandler<string>? SearchCompleted;
    
    public List<AppRadio> Radios { get; } = [];
    
    public string SearchQuery
    {
        get => _searchQuery;
        set
        {
            _searchQuery = value;
            _skipCount = 0;
            // Bumping the version invalidates any search still awaiting results.
            _searchVersion++;
            Radios.Clear();
            _throttler.ChangeValue(_searchQuery);
        }
    }

    public bool SearchLocalStationsOnly
    {
        get => _searchLocalOnly;
        set
        {
            // Only a real change searches again. That search starts immediately, without the
            // throttler.
            if (_searchLocalOnly != value)
            {
                _searchLocalOnly = value;
                _skipCount = 0;
                _searchVersion++;
                Radios.Clear();
                StartSearch(SearchQuery);
            }
        }
    }

    public List<string> LoadSearchHistory()
    {
        // If nothing is stored, an empty list is used, so the other history methods always have a
        // list to work on.
        _searchHistory =
            _storageService.LoadAndDeserializePreference<List<string>>(RadioHistoryPreferenceKey) ?? [];
        return _searchHistory;
    }

    public void DeleteSearchHistory()
    {
        _storageService.DeletePreference(RadioHistoryPreferenceKey);
        _searchHistory.Clear();
    }

    public bool AddQueryToSearchHistoryIfNeeded(string query)
    {
        // The query is lowercased and trimmed, so "  Jazz FM " is stored as "jazz fm". Empty
        // results and duplicates are skipped. New entries go to the front and are saved at the
        // next StartSearch.
        var queryHistory = query.ToLower().TrimStart().TrimEnd();
        if (_searchHistory.Contains(queryHistory) == false && queryHistory.Length > 0)
        {
            _searchHistory.Insert(0, queryHistory);
            return true;
        }

        return false;
    }
    
    public void LoadNextStations()
    {
        // Paging advances by 10: offsets 0, 10, 20. The version is not bumped, so the new page is
        // appended.
        _skipCount += 10;
        StartSearch(SearchQuery);
    }
    
    private readonly ThrottlingExecutor<string> _throttler;
    private readonly IStorageService _storageService;
    private readonly RadioContentRetriever _radioContentRetriever;

    private int _skipCount;
    private int _searchVersion;
    private List<string> _searchHistory = [];
    private string _searchQuery = string.Empty;
    /// <summary>
    /// Searches are limited to local stations until the setter turns this off.
    /// </summary>
    private bool _searchLocalOnly = true;

    private void SaveSearchHistory()
    {
        _storageService.SerializeAndSavePreference<List<string>>(RadioHistoryPreferenceKey, _searchHistory);
    }
    
    private async void StartSearch(string query)
    {
        // The history is written before every search, which persists any entries added since the
        // last one.
        SaveSearchHistory();
        
        var version = _searchVersion;
        // This uses the current SearchQuery property, not the query argument. The query argument
        // only goes into SearchCompleted.
        var result = await _radioContentRetriever.SearchAsync(SearchQuery, _skipCount, SearchLocalStationsOnly);
        // The version changed during the await, so these results belong to a replaced search. They
        // are dropped without raising SearchCompleted.
        if (version != _searchVersion)
        {
            return;
        }

        if (result?.Any() == true)
        {
            Radios.AddRange(result);
        }
        
        SearchCompleted?.Invoke(this, query);
    }
}
