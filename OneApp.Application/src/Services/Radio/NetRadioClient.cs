/*
 * Wraps an app repository to serve internet radio stations: nearby stations, location, genre and
 * language browsing, text search with paging, and a favourites list. Nearby and favourite lists
 * fetched from the repository are saved as JSON preferences, so the Cached getters can return the
 * last good copy without a network call. The public FavouritesRadioItems and NearbyRadioItems
 * lists are filled by the LoadAndCache methods. Favourites are also kept current by add, remove
 * and fetch calls. Changes to favourites raise FavoritesChanged and FavoritesCollectionChanged so
 * listeners can refresh. The constructor starts a favourites fetch in the background, so the
 * favourites list may still be empty just after construction.
 */
using OneApp.Cloud;
using OneApp.Core.Interfaces.Managers;
using OneApp.Core.Interfaces.Playback;
using OneApp.Core.Interfaces.Storage;
using OneApp.Core.Models;
using OneApp.Core.Models.Media;
using OneApp.Core.Models.NetRadio;
using OneApp.Core.Models.Playback.NetRadio;
using OneApp.Sources.Radio.Clients;
using OneApp.Sources.Radio.Models;
using OneApp.Sources.Shared.Models;
using OneApp.Utilities;
using OneApp.Utilities.Threading;
using System.Text.Json;
using OneApp.Core.Data.Radio;
using OneApp.Logging;

namespace OneApp.Application.Services.Radio;

public class NetRadioClient : INetRadioClient, IAppMediaManager
{
    private static ILogger _logger = LoggerFactory.CreateLogger("NetRadioClient");

    private const string NetRadioFavoritesStorageKey = "NetRadioFavorites";
    private const string NetRadioNearMeStorageKey = "NetRadioNearMe";

    /// <summary>
    /// Page size for text search: NextPageAsync moves the skip offset forward by this many stations
    /// per call.
    /// </summary>
    private const int PageCount = 10;

    public List<NetRadioInfo> FavouritesRadioItems { get; } = [];

    public List<NetRadioInfo> NearbyRadioItems { get; } = [];

    private readonly IRepository _repository;
    private readonly IStorageService _storageService;

    #region Events

    public event EventHandler<AppMediaFavouriteChangeEventArgs>? FavoritesChanged = null;
    public event EventHandler? FavoritesCollectionChanged = null;

    #endregion


    /// <summary>
    /// The favourites fetch is started without being awaited, so construction returns before
    /// FavouritesRadioItems is filled and before the favourites preference is written.
    /// </summary>
    public NetRadioClient(IRepository repository, IStorageService storageService)
    {
        _repository = repository;
        _storageService = storageService;

        BackgroundTask.RunNonBlocking(GetFavoritesAsync(), true);
    }

    #region IAppMediaManager implementation

    /// <summary>
    /// Adding and removing by id or IContentItem all go to ShouldNotBeCalledAsync; favourite
    /// changes for radio go through AddFavoriteAsync and RemoveFavoriteAsync, which take an
    /// AppRadio.
    /// </summary>
    Task<bool> IAppMediaManager.AddMediaToFavoritesAsync(string id)
        => DebugTask.ShouldNotBeCalledAsync<bool>();

    Task<bool> IAppMediaManager.RemoveMediaFromFavoriteAsync(string id)
        => DebugTask.ShouldNotBeCalledAsync<bool>();

    /// <summary>
    /// Membership is checked against the in-memory list only, so it reflects the last fetch plus
    /// any local adds and removes since then.
    /// </summary>
    bool IAppMediaManager.IsMediaFavorite(string id)
        => FavouritesRadioItems.Any(f => f.Id == id);

    bool IAppMediaManager.IsMediaFavorite(IContentItem media)
        => FavouritesRadioItems.Any(f => f.Id == media.Id);

    public Task<bool> AddMediaToFavoritesAsync(IContentItem media)
        => DebugTask.ShouldNotBeCalledAsync<bool>();

    public Task<bool> RemoveMediaFromFavoriteAsync(IContentItem media)
        => DebugTask.ShouldNotBeCalledAsync<bool>();

    /// <summary>
    /// Refresh does nothing for radio and returns an already completed task.
    /// </summary>
    Task IAppMediaManager.RefreshAsync(HomeContentCategory homeContentCategory)
    {
        return Task.FromResult(true);
    }

    #endregion

    /// <summary>
    /// Nearby is loaded before favourites; each step logs its own failure and does not stop the
    /// other.
    /// </summary>
    public async Task LoadAndCacheStationsAsync()
    {
        await LoadAndCacheNearbyAsync();
        await LoadAndCacheFavouritesAsync();
    }

    public async Task LoadAndCacheNearbyAsync()
    {
        var nearbyResult = await GetNearMeStationsAsync();
        // A successful but empty list counts as a failure here, so the existing items are kept and
        // a warning is logged.
        if (nearbyResult.IsSuccess && nearbyResult.Result?.Any() != false)
        {
            NearbyRadioItems.Clear();
            NearbyRadioItems.AddRange(nearbyResult.Result);
        }
        else
        {
            _logger.Warn("Failed to fetch nearby radio stations");
        }
    }

    public async Task LoadAndCacheFavouritesAsync()
    {
        var favouritesResult = await GetFavoritesAsync();
        // Same rule as for nearby: an empty successful result leaves the current favourites in
        // place.
        if (favouritesResult.IsSuccess && favouritesResult.Result?.Any() != false)
        {
            FavouritesRadioItems.Clear();
            FavouritesRadioItems.AddRange(favouritesResult.Result);
        }
        else
        {
            _logger.Warn("Failed to fetch favourites radio stations");
        }
    }

    #region General Radio endpoints

    public async Task<ResultBlock<List<NetRadioInfo>>> GetNearMeStationsAsync()
    {
        var stations = await _repository.GetNetRadioNearMeStationsAsync();
        // A null reply from the repository means failure; only a non-null list is written to the
        // cache, so a failed fetch keeps the last cached copy.
        if (stations is not null)
        {
            var result = JsonSerializer.Serialize(stations);
            _storageService.SavePreference(NetRadioNearMeStorageKey, result);
            return ResultBlock<List<NetRadioInfo>>.Success(stations);
        }
        return ResultBlock<List<NetRadioInfo>>.Failed();
    }

    /// <summary>
    /// Reads the JSON written by GetNearMeStationsAsync; returns null when nothing has been stored
    /// yet or when the stored text cannot be deserialized.
    /// </summary>
    public List<NetRadioInfo>? GetCachedNearMeStations()
    {
        try
        {
            var favoriteItems = _storageService.LoadPreference<string?>(NetRadioNearMeStorageKey, null);
            return favoriteItems is not null
                ? JsonSerializer.Deserialize<List<NetRadioInfo>>(favoriteItems)
                : null;
        }
        catch (Exception ex)
        {
            _logger.Error(ex, "Failed fetching CachedNearMeStations");
            return null;
        }
    }

    public async Task<ResultBlock<List<NetRadioBrowseResult>>> GetBrowseAsync(BrowseType browseType, string? parentId = null)
    {
        switch (browseType)
        {
            case BrowseType.Location:
                var businessLocationsResult = await _repository.GetBrowseLocationAsync(parentId);
                return businessLocationsResult is not null
                    ? ResultBlock<List<NetRadioBrowseResult>>.Success(businessLocationsResult)
                    : ResultBlock<List<NetRadioBrowseResult>>.Failed();
            case BrowseType.Genre:
                var businessGenresResult = await _repository.GetBrowseGenreAsync(parentId);
                return businessGenresResult is not null
                    ? ResultBlock<List<NetRadioBrowseResult>>.Success(businessGenresResult)
                    : ResultBlock<List<NetRadioBrowseResult>>.Failed();
            // Languages form a flat list, so any non-empty parentId for this browse type is
            // rejected without calling the repository.
            case BrowseType.Language:
                if (!string.IsNullOrEmpty(parentId))
                    return ResultBlock<List<NetRadioBrowseResult>>.Failed();

                var languagesResult = await _repository.GetBrowseLanguageAsync();
                return languagesResult is not null
                    ? ResultBlock<List<NetRadioBrowseResult>>.Success(languagesResult)
                    : ResultBlock<List<NetRadioBrowseResult>>.Failed();
            default:
                return ResultBlock<List<NetRadioBrowseResult>>.Failed();
        }
    }

    /// <summary>
    /// An empty or null term returns NetRadioSearchResultExtended.None() at once, without a
    /// repository call.
    /// </summary>
    public Task<NetRadioSearchResultExtended> SearchAsync(string term, bool filterByCurrentCountry, int skipCount = 0)
    {
        if (string.IsNullOrEmpty(term))
            return Task.FromResult(NetRadioSearchResultExtended.None());

        return SearchAndSkipAsync(term, skipCount, filterByCurrentCountry);
    }

    public async Task<NetRadioSearchResult> SearchAsync(BrowseType? browseType, string? id, string? term = null, bool? filterByCountry = null, int skipCount = 0)
    {
        // Builds a list of key and value pairs for the repository. Each key is added only when its
        // input is given; for example, a genre id "g1" with term "jazz" yields Term=jazz and
        // GenreId=g1.
        List<(string Key, string Value)> query = [];

        if (term is not null)
            query.Add(("Term", term));

        if (skipCount > 0)
        {
            // Skip values above 1000 are clamped, so a request for 1500 sends 1000.
            int maxSkipCount = skipCount > 1000 ? 1000 : skipCount;
            query.Add(("SkipCount", $"{maxSkipCount}"));
        }

        // A browse filter needs both the type and the id; if either is null, no filter key is
        // added.
        if (browseType is not null && id is not null)
        {
            switch (browseType)
            {
                case BrowseType.Location:
                    query.Add(("LocationId", id));
                    break;
                case BrowseType.Genre:
                    query.Add(("GenreId", id));
                    break;
                case BrowseType.Language:
                    query.Add(("LanguageIso", id));
                    break;
                default:
                    _logger.Warn("Invalid browse type");
                    break;
            }
        }

        if (skipCount > 0)
        {
            int maxSkipCount = skipCount > 1000 ? 1000 : skipCount;
            query.Add(("SkipCount", $"{maxSkipCount}"));
        }

        // The nullable bool is formatted by interpolation, which gives "True" or "False".
        if (filterByCountry is not null)
            query.Add(("filterByCurrentCountry", $"{filterByCountry}"));

        return await _repository.SearchNetRadioAsync(query);
    }

    /// <summary>
    /// Repeats the previous search with the offset one page further on; for example, a SkipCount of
    /// 20 asks for 30.
    /// </summary>
    public Task<NetRadioSearchResultExtended> NextPageAsync(NetRadioSearchResultExtended oldResult)
    {
        return SearchAsync(oldResult.Term, oldResult.FilterByCurrentCountry, oldResult.SkipCount + PageCount);
    }

    #endregion

    #region Favorites

    /// <summary>
    /// On success this both replaces the in-memory favourites and rewrites the cached JSON, with
    /// stations ordered by their Order value.
    /// </summary>
    public async Task<ResultBlock<List<NetRadioInfo>>> GetFavoritesAsync()
    {
        var stations = await _repository.GetFavoriteStationsAsync();
        if (stations is not null)
        {
            // Order the radio stations by their 'Order' property
            stations = stations.OrderBy(r => r.Order).ToList();

            // Insert the ordered list to FavouritesRadioItems
            FavouritesRadioItems.Clear();
            FavouritesRadioItems.AddRange(stations);
            var result = JsonSerializer.Serialize(stations);
            _storageService.SavePreference(NetRadioFavoritesStorageKey, result);

            return ResultBlock<List<NetRadioInfo>>.Success(stations);
        }
        return ResultBlock<List<NetRadioInfo>>.Failed();
    }

    public async Task<bool> ChangeFavouritesSortingAsync(List<AppRadio> radios)
    {
        Unfinished.Maintenance.TODO("We need a retry mechanism if any of these calls fail");
        try
        {
            // Each station's position in the given list becomes its new order; for example, [A, B,
            // C] is sent as A=0, B=1, C=2.
            var radiosOrder = radios.Select((x, y) => new RadioFavouriteOrderModel(x.Id, y));

            // Only the repository is updated here; FavouritesRadioItems keeps its old order until
            // favourites are fetched again.
            await _repository.UpdateNetRadioFavoriteAsync(radiosOrder);

            FavoritesCollectionChanged?.Invoke(this, null);
            return true;
        }
        catch (Exception ex)
        {
            // Any failure from the repository is logged and reported as false, and no event is
            // raised.
            _logger.Warn(ex, "Something went wrong during radio favourite sorting");
            return false;
        }
    }

    /// <summary>
    /// Reads the JSON written by GetFavoritesAsync; returns null when nothing is stored or the text
    /// cannot be deserialized.
    /// </summary>
    public List<NetRadioInfo>? GetCachedFavorites()
    {
        try
        {
            var favoriteItems = _storageService.LoadPreference<string?>(NetRadioFavoritesStorageKey, null);
            return favoriteItems is not null
                ? JsonSerializer.Deserialize<List<NetRadioInfo>>(favoriteItems)
                : null;
        }
        catch (Exception ex)
        {
            _logger.Error(ex, "Failed fetching CachedFavorites");
            return null;
        }
    }

    public async Task<bool> AddFavoriteAsync(AppRadio? radio, int order)
    {
        if (radio is null) return false;

        // The local list and events change only after the repository reports success.
        var result = await _repository.PutNetRadioFavoriteAsync(radio.Id, order);
        if (result)
        {
            // The new station is put at the front of the local list whatever order value was sent.
            FavouritesRadioItems.Insert(0, radio.NetRadioItem);
            // The per-item event carries the radio and true for added; the collection event
            // follows it.
            FavoritesChanged?.Invoke(this, new AppMediaFavouriteChangeEventArgs(radio, true));
            FavoritesCollectionChanged?.Invoke(this, null);
            return true;
        }

        return false;
    }

    public async Task<bool> RemoveFavoriteAsync(AppRadio? radio)
    {
        if (radio is null) return false;

        var result = await _repository.RemoveNetRadioFavoriteAsync(radio.Id);
        if (result)
        {
            // The removed station must be in the local list; First throws if no item has that id.
            FavouritesRadioItems.Remove(FavouritesRadioItems.First(f => f.Id == radio.Id));
            FavoritesChanged?.Invoke(this, new AppMediaFavouriteChangeEventArgs(radio, false));
            FavoritesCollectionChanged?.Invoke(this, null);
            return true;
        }

        return false;

    }

    #endregion

    #region Helper methods

    /// <summary>
    /// Repeats the empty-term check because this method may be reached without going through
    /// SearchAsync.
    /// </summary>
    private async Task<NetRadioSearchResultExtended> SearchAndSkipAsync(string term, int skip, bool filterByCurrentCountry)
    {
        if (string.IsNullOrEmpty(term))
            return NetRadioSearchResultExtended.Failed();

        // Clamps the offset to 1000 before the repository call; for example, a skip of 1010 is
        // sent as 1000.
        int maxSkipCount = skip > 1000 ? 1000 : skip;
        var queryStation = await _repository.SearchNetRadioAsync(term, maxSkipCount, filterByCurrentCountry);
        // The returned result stores the term and country filter, which NextPageAsync reuses to
        // ask for the following page.
        if (queryStation is not null)
            return NetRadioSearchResultExtended.Success(term, filterByCurrentCountry, queryStation);

        return NetRadioSearchResultExtended.Failed();
    }
    #endregion
}
