/*
 * Runs Deezer catalog searches as the query changes, keeps the latest results in per-category
 * lists plus a combined top-hits list, and keeps a search history in preferences. Setting
 * SearchQuery hands the value to the throttler, which later calls StartSearch. StartSearch fetches
 * a batch result, drops it if the query changed in the meantime, rebuilds the lists and raises
 * SearchCompleted. The history lives in _searchHistory: LoadSearchHistory replaces it from
 * storage, AddQueryToSearchHistoryIfNeeded changes only memory, and SaveSearchHistory must be
 * called for additions to persist.
 */
using OneApp.Core.Interfaces.Playback;
using OneApp.Core.Interfaces.Storage;
using OneApp.Sources.Deezer.Api;
using OneApp.Sources.Deezer.Models;
using OneApp.Utilities.Timers;

namespace OneApp.Managers.Social;

public class DeezerSearchManager
{
    private const string DeezerHistoryPreferenceKey = "DeezerHistoryKey";
    /// <summary>
    /// StartSearch is the throttler's callback, so searches run only when the throttler passes a
    /// value on, not on every SearchQuery assignment.
    /// </summary>
    private readonly ThrottlingExecutor<string> _throttler;
    private readonly IDeezerApi _deezerApi;
    private readonly IStorageService _storageService;

    /// <summary>
    /// Newest entry at index 0, stored in lower case; it is replaced wholesale by
    /// LoadSearchHistory.
    /// </summary>
    private List<string> _searchHistory;
    private string _searchQuery;

    public event EventHandler<string> SearchCompleted;

    public IList<AppDeezerArtist> Artists { get; private set; }
    public IList<AppDeezerAlbum> Albums { get; private set; }
    public IList<AppDeezerTrack> Tracks { get; private set; }
    public IList<AppDeezerPlaylist> Playlists { get; private set; }
    /// <summary>
    /// Unlike the four category lists, which StartSearch swaps for new instances, this same
    /// instance is cleared and refilled, so a held reference stays current.
    /// </summary>
    public List<IContentItem> TopHits { get; private set; }

    public string SearchQuery
    {
        get
        {
            return _searchQuery;
        }

        set
        {
            _searchQuery = value;

            // StartSearch later compares its query with _searchQuery, so updating the field before
            // notifying the throttler lets superseded results be discarded.
            _throttler.ChangeValue(_searchQuery);
        }
    }

    public DeezerSearchManager(IDeezerApi deezerApi, IStorageService storageService)
    {
        _deezerApi = deezerApi;
        _storageService = storageService;

        Artists = [];
        Albums = [];
        Playlists = [];
        Tracks = [];
        TopHits = [];

        _searchQuery = string.Empty;
        _searchHistory = [];
        _throttler = new(StartSearch, 1000, true, false);
    }

    public List<string> LoadSearchHistory()
    {
        // Falls back to an empty list when nothing is stored or it deserializes to null, so later
        // Contains and Insert calls have a list to work on.
        _searchHistory = _storageService.LoadAndDeserializePreference<List<string>>(DeezerHistoryPreferenceKey, null) ?? [];

        return _searchHistory;
    }

    public void SaveSearchHistory()
    {
        _storageService.SerializeAndSavePreference(DeezerHistoryPreferenceKey, _searchHistory);
    }

    public void DeleteSearchHistory()
    {
        // Clears the in-memory list as well, so a later SaveSearchHistory doesn't write the old
        // entries back.
        _storageService.DeletePreference(DeezerHistoryPreferenceKey);

        _searchHistory.Clear();
    }

    /// <summary>
    /// Matching is on the lower-cased text: after "rock" is stored, "Rock" returns false and adds
    /// nothing. Null or empty queries also return false.
    /// </summary>
    public bool AddQueryToSearchHistoryIfNeeded(string query)
    {
        if (!string.IsNullOrEmpty(query) && !_searchHistory.Contains(query.ToLower()))
        {
            _searchHistory.Insert(0, query.ToLower());
            return true;
        }

        return false;
    }

    /// <summary>
    /// async void, so callers can't await it or see its exceptions; completion shows only through
    /// SearchCompleted. A blank or whitespace query clears all five lists and raises the event
    /// without calling the API.
    /// </summary>
    private async void StartSearch(string query)
    {
        if (string.IsNullOrWhiteSpace(query))
        {
            Artists.Clear();
            Albums.Clear();
            TopHits.Clear();
            Playlists.Clear();
            Tracks.Clear();

            SearchCompleted?.Invoke(this, query);
            return;
        }

        // Perform search
        DeezerBatchSearchResult result = await _deezerApi.Search.GetBatchSearchResultsAsync(query);

        // A null result, or one for a query that is no longer current, leaves the previous lists
        // in place and raises no event.
        if (result == null || query != _searchQuery)
        {
            return;
        }

        // Store results
        List<AppDeezerArtist> appDeezerArtists = result.Artists is not null
            ? [.. result.Artists.Data.Select(a => new AppDeezerArtist(a))]
            : [];
        Artists = appDeezerArtists;
        // TopHits is cleared first, so it holds this search's entries only. Each category adds at
        // most 3 items, in the order artists, albums, tracks, playlists, for up to 12 per search.
        TopHits.Clear();
        // Example: 5 artists, 2 available albums, 4 available tracks and no playlists give 3 + 2 +
        // 3 + 0 = 8 top hits.
        TopHits.AddRange(Artists.Take(3));

        List<AppDeezerAlbum> appDeezerAlbums = result.Albums is not null
            ? [.. result.Albums.Data.Select(a => new AppDeezerAlbum(a)).Where(x => x.DeezerOnlyIsAvailable)]
            : [];
        Albums = appDeezerAlbums;
        TopHits.AddRange(Albums.Take(3));

        List<AppDeezerTrack> appDeezerTracks = result.Tracks is not null
            ? [.. result.Tracks.Data.Select(t => new AppDeezerTrack(t)).Where(x => x?.IsAvailable ?? false)]
            : [];

        Tracks = appDeezerTracks;
        TopHits.AddRange(Tracks.Take(3));

        List<AppDeezerPlaylist> appDeezerPlaylists = result.Playlists is not null
            ? [.. result.Playlists.Data.Select(p => new AppDeezerPlaylist(p, ""))]
            : [];

        Playlists = appDeezerPlaylists;
        TopHits.AddRange(Playlists.Take(3));

        // Announce
        SearchCompleted?.Invoke(this, query);
    }
}
