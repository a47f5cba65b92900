/*
 * Runs TIDAL searches as the user types and keeps a search history. Setting SearchQuery hands the
 * text to a throttling executor, which later calls StartSearch with a query. StartSearch asks the
 * API, replaces the five result lists and raises SearchCompleted with that query, but only if it
 * still matches SearchQuery. The history is an in-memory list of lower-cased queries, newest
 * first. It is read from, written to or removed from a storage preference only when
 * LoadSearchHistory, SaveSearchHistory or DeleteSearchHistory is called.
 */
using OneApp.Core.Interfaces.Playback;
using OneApp.Core.Interfaces.Storage;
using OneApp.Core.Tasks;
using OneApp.Sources.Tidal.Api;
using OneApp.Sources.Tidal.Entities;
using OneApp.Sources.Tidal.Models;
using OneApp.Utilities.Timers;
using System.Text.Json;

namespace OneApp.Sources.Tidal.Managers
{
    public class TidalSearchManager
    {
        #region Private fields

        private const string TidalHistoryPreferenceKey = "TidalHistoryKey";

        private readonly ThrottlingExecutor<string> _throttler;
        private readonly ITidalApi _tidalApi;
        private readonly IStorageService _storageService;
        private List<string> _searchHistory;
        private string _searchQuery;

        #endregion

        #region Constructors

        public TidalSearchManager(ITidalApi tidalApi, IStorageService storageService)
        {
            _tidalApi = tidalApi;
            _storageService = storageService;
            Artists = new List<AppTidalArtist>();
            Albums = new List<AppTidalAlbum>();
            Playlists = new List<AppTidalPlaylist>();
            Tracks = new List<AppTidalTrack>();
            TopHits = new List<IContentItem>();
            _searchQuery = string.Empty;
            _searchHistory = new List<string>();
            // StartSearch is the callback the executor invokes; 1000 is passed as its throttling
            // setting.
            _throttler = new ThrottlingExecutor<string>(StartSearch, 1000);
        }

        #endregion

        #region Events

        public event EventHandler<string>? SearchCompleted;

        #endregion

        #region Properties

        public IList<AppTidalArtist> Artists { get; private set; }

        public IList<AppTidalAlbum> Albums { get; private set; }

        public IList<AppTidalTrack> Tracks { get; private set; }

        public IList<AppTidalPlaylist> Playlists { get; private set; }

        /// <summary>
        /// Holds artists, tracks, albums and playlists mixed together, in the order the API
        /// returned the top hits.
        /// </summary>
        public List<IContentItem> TopHits { get; private set; }

        public string SearchQuery
        {
            get => _searchQuery;
            // Every assignment is forwarded to the throttler; the search itself runs later in
            // StartSearch.
            set
            {
                _searchQuery = value;
                _throttler.ChangeValue(_searchQuery);
            }
        }

        #endregion

        #region Public methods

        public void Dispose()
        {
            Unfinished.Tidal.FUTURE("Dispose throttler?");
        }

        public List<string> LoadSearchHistory()
        {
            // A missing or null preference gives an empty list. Loading replaces the in-memory
            // history, so additions not yet saved are lost.
            _searchHistory = _storageService.LoadAndDeserializePreference<List<string>?>(TidalHistoryPreferenceKey) ?? new List<string>();
            return _searchHistory;
        }

        public void SaveSearchHistory()
        {
            // Additions made by AddQueryToSearchHistoryIfNeeded persist only once this is called.
            _storageService.SerializeAndSavePreference(TidalHistoryPreferenceKey, _searchHistory);
        }

        public void DeleteSearchHistory()
        {
            _storageService.DeletePreference(TidalHistoryPreferenceKey);
            _searchHistory.Clear();
        }

        public bool AddQueryToSearchHistoryIfNeeded(string query)
        {
            // Both the duplicate check and the stored entry are lower-cased, so "Jazz" is rejected
            // once "jazz" is present. Null or empty queries are rejected too. Returns true only
            // when an entry was added.
            if (!string.IsNullOrEmpty(query) && !_searchHistory.Contains(query.ToLower()))
            {
                // Inserting at index 0 keeps the newest query first.
                _searchHistory.Insert(0, query.ToLower());
                return true;
            }

            return false;
        }

        #endregion

        #region Private methods

        private async void StartSearch(string query)
        {
            // Results can come back out of order under throttling; a result for a query that is
            // no longer the current SearchQuery is dropped.
            var searchResult = await _tidalApi.Search.SearchContentAsync(query);
            // A null result also leaves the previous results in place and raises no event.
            if (searchResult != null && query == SearchQuery)
            {
                // Each list is replaced rather than edited, so a caller still holding an old list
                // keeps the old results. Artists and playlists are unfiltered. Albums are kept
                // only when AllowStreaming is true, and tracks only when IsAvailable is true.
                Artists = searchResult.Artists?.Items != null ? searchResult.Artists.Items.Select(a => new AppTidalArtist(a)).ToList() : new List<AppTidalArtist>();
                Albums = searchResult.Albums?.Items != null ? searchResult.Albums.Items.Select(a => new AppTidalAlbum(a)).Where(x => x?.TidalAlbum?.AllowStreaming == true).ToList() : new List<AppTidalAlbum>();
                Tracks = searchResult.Tracks?.Items != null ? searchResult.Tracks.Items.Select(t => new AppTidalTrack(t)).Where(x => x?.IsAvailable == true).ToList() : new List<AppTidalTrack>();
                Playlists = searchResult.Playlists?.Items != null ? searchResult.Playlists.Items.Select(p => new AppTidalPlaylist(p, "")).ToList() : new List<AppTidalPlaylist>();
                TopHits = ParseTopHits(searchResult.TopHits);
                SearchCompleted?.Invoke(this, query);
            }
        }

        /// <summary>
        /// Hit types are matched case-sensitively against upper-case names, and any other type is
        /// skipped. Each hit's Value is turned into a string and deserialized again into the
        /// matching TIDAL entity.
        /// </summary>
        private List<IContentItem> ParseTopHits(List<TidalSearchTopHit> topHits)
        {
            var hits = new List<IContentItem>();
            foreach (var hit in topHits)
            {
                switch (hit.Type)
                {
                    case "ARTISTS":
                        var artist = JsonSerializer.Deserialize<TidalArtist>(hit.Value.ToString());
                        if (artist != null)
                        {
                            hits.Add(new AppTidalArtist(artist));
                        }
                        break;
                    case "TRACKS":
                        var track = JsonSerializer.Deserialize<TidalTrack>(hit.Value.ToString());
                        hits.Add(new AppTidalTrack(track));
                        break;
                    case "ALBUMS":
                        var album = JsonSerializer.Deserialize<TidalAlbum>(hit.Value.ToString());
                        hits.Add(new AppTidalAlbum(album));
                        break;
                    case "PLAYLISTS":
                        var playlist = JsonSerializer.Deserialize<TidalPlaylist>(hit.Value.ToString());
                        if (playlist != null)
                        {
                            hits.Add(new AppTidalPlaylist(playlist, ""));
                        }
                        break;
                }
            }

            return hits;
        }

        #endregion
    }
}
