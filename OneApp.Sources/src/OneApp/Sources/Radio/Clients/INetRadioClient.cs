/*
 * Contract for the internet radio client: nearby and favourite stations, browsing by category,
 * search with paging, and editing favourites with change events. Station lists come in two forms.
 * One is an async fetch wrapped in a ResultBlock. The other is a synchronous getter for cached
 * data, which the LoadAndCache methods fill.
 */
using OneApp.Core.Interfaces.Managers;
using OneApp.Core.Models;
using OneApp.Core.Models.Media;
using OneApp.Core.Models.NetRadio;
using OneApp.Core.Models.Playback.NetRadio;
using OneApp.Sources.Radio.Models;
using OneApp.Sources.Shared.Models;
using System;
using System.Collections.Generic;
using System.Threading.Tasks;

namespace OneApp.Sources.Radio.Clients
{
    public interface INetRadioClient : IAppMediaManager
    {
        event EventHandler<AppMediaFavouriteChangeEventArgs> FavoritesChanged;
        event EventHandler FavoritesCollectionChanged;

        List<NetRadioInfo> NearbyRadioItems { get; }
        List<NetRadioInfo> FavouritesRadioItems { get; }

        Task LoadAndCacheStationsAsync();

        Task<ResultBlock<List<NetRadioInfo>>> GetNearMeStationsAsync();

        List<NetRadioInfo> GetCachedNearMeStations();

        Task<ResultBlock<List<NetRadioBrowseResult>>> GetBrowseAsync(BrowseType browseType, string parentId = null);

        /// <summary>
        /// Continues a search from the previous extended result to get the following page.
        /// </summary>
        Task<NetRadioSearchResultExtended> NextPageAsync(NetRadioSearchResultExtended oldResult);

        Task<NetRadioSearchResultExtended> SearchAsync(string term, bool filterByCurrentCountry, int skipCount = 0);

        /// <summary>
        /// This overload searches within a browse category or id, with an optional term, an
        /// optional country filter and a skip count.
        /// </summary>
        Task<NetRadioSearchResult> SearchAsync(BrowseType? browseType, string id, string term = null, bool? filterByCountry = null, int skipCount = 0);

        Task<bool> AddFavoriteAsync(AppRadio radio, int order);

        Task<bool> RemoveFavoriteAsync(AppRadio radio);

        Task<bool> ChangeFavouritesSortingAsync(List<AppRadio> radios);

        Task<ResultBlock<List<NetRadioInfo>>> GetFavoritesAsync();

        List<NetRadioInfo> GetCachedFavorites();

        Task LoadAndCacheFavouritesAsync();

        Task LoadAndCacheNearbyAsync();
    }
}
