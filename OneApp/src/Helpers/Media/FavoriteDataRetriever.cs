/*
 * Collects candidate favourites from net radio, Deezer, Tidal and a product's presets and turns
 * them into view models, mostly RadioGroupViewModel groups of RadioActionCellViewModel cells. The
 * three service clients are held as Lazy, so each is built only when a method first reads its
 * Value. The grouped methods build on the list methods: the Tidal and Deezer ones fetch playlists
 * only after the service reports authentication, and the radio one wraps station ids into netRadio
 * URIs. An unsuccessful or null service result becomes an empty list in the list methods, while
 * Deezer user info is passed through as returned.
 */
using OneApp.Application.Mappers;
using OneApp.Controls.ViewModels.ListItems.ActionCell;
using OneApp.Core.Interfaces;
using OneApp.Core.Models.Favourite;
using OneApp.Core.Models.Images;
using OneApp.Core.Models.Product.Source;
using OneApp.Sources.Deezer.Api;
using OneApp.Sources.Deezer.Entities;
using OneApp.Sources.Deezer.Models;
using OneApp.Sources.Radio.Clients;
using OneApp.Sources.Tidal.Api;
using OneApp.Sources.Tidal.Entities;
using OneApp.Sources.Tidal.Models;
using OneApp.Strings;
using OneApp.ViewModels.Media;

namespace OneApp.Helpers.Media;

public class FavoriteDataRetriever
{
    /// <summary>
    /// Fixed ids for cells that have no service-supplied id: this one is the flow cell in
    /// GetDeezerGroupedItemsAsync, the next is the standby cell in GetOtherGroupedItems.
    /// </summary>
    public const string AppOnlyDeezerFlowId = "23c08896-0f97-4e4e-973c-aec495cb4377";
    public const string AppOnlyStandbyId = "1b08d6fe-7578-49dd-84d2-9fe032acb9d3";
    public const string AppOnlyDeezerFlowName = "Deezer";
    public const string AppOnlyTidalTracksId = "TidalTracks";
    
    /// <summary>
    /// Lazy defers client construction, so a caller that only asks for GetOtherGroupedItems never
    /// builds any client.
    /// </summary>
    private readonly Lazy<INetRadioClient> _netRadioClient;
    private readonly Lazy<IDeezerApi> _deezerApi;
    private readonly Lazy<ITidalApi> _tidalApi;

    public FavoriteDataRetriever(Lazy<INetRadioClient> netRadioClient, Lazy<IDeezerApi> deezerApi, Lazy<ITidalApi> tidalApi)
    {
        _netRadioClient = netRadioClient;
        _deezerApi = deezerApi;
        _tidalApi = tidalApi;
    }

    private INetRadioClient NetRadioClient => _netRadioClient.Value;

    private IDeezerApi DeezerApi => _deezerApi.Value;

    public async Task<List<NetRadioSelectViewModel>> GetStationsInfoAsync()
    {
        var netRadioFavorites = await NetRadioClient.GetFavoritesAsync();
        // An unsuccessful call yields an empty list, and a successful call with a null Result also
        // yields an empty list through the null fallback.
        if (netRadioFavorites.IsSuccess)
        {
            // Id is set separately because the constructor receives only the title, slogan and
            // info object.
            return (netRadioFavorites.Result ?? new List<Core.Models.Media.NetRadioInfo>()).Select(x => new NetRadioSelectViewModel(x.Title, x.Slogan,x){ Id = x.Id }).ToList();
        }
        return new List<NetRadioSelectViewModel>();
    }

    public async Task<List<MediaItemViewModel>> GetPlaylistsInfoAsync()
    {
        var deezerPlaylistsResult = await DeezerApi.User.GetPlaylistsAsync();
        if (deezerPlaylistsResult != null)
        {
            // Each playlist is paired with the user id from the current Deezer access token, which
            // is read again for every item.
            return deezerPlaylistsResult.Select(playlist => new PlaylistViewModel(new AppDeezerPlaylist(playlist, _deezerApi.Value.AccessToken.UserId))).ToList<MediaItemViewModel>();
        }
        return new List<MediaItemViewModel>();
    }

    public async Task<List<MediaItemViewModel>> GetTidalPlaylistsInfoAsync()
    {
        var playLists = await _tidalApi.Value.UserPlaylists.GetAllPlaylistsForUserAsync(0, 10, true);

        // A null response or null Items gives an empty list, and a missing Identity or UserId
        // gives an empty owner id instead of an exception.
        List<AppTidalPlaylist>? appTidalPlaylist = playLists?.Items?.Select(playlist
            => new AppTidalPlaylist(playlist.Playlist, _tidalApi.Value.Identity?.UserId ?? string.Empty)).ToList() ?? new List<AppTidalPlaylist>();

        if (appTidalPlaylist != null)
        {
            return appTidalPlaylist
                .Select(appPlaylist => new PlaylistViewModel(appPlaylist))
                .ToList<MediaItemViewModel>();
        }
        
        return new List<MediaItemViewModel>();
    }

    public async Task<DeezerUser> GetDeezerUserAsync()
    {
        return await DeezerApi.User.GetInfoAsync();
    }

    public List<FavouriteAction> GetActionInfo()
    {
        return new List<FavouriteAction> 
        { 
            new()
            {
                Title = "Flow",
                Type = FavouriteActionType.DeezerFlow
            }
        };
    }

    public async Task<List<RadioGroupViewModel>> GetSourcesGroupedItemsAsync(IProduct product)
    {
        var currentSources = await product.PresetManager.GetContentsAsync();
        // The matches are copied with ToList before removal so the dictionary is not modified
        // while the query still enumerates it; the match is exact and case-sensitive, so only
        // "generator" and "uriStreamer" are dropped.
        foreach (var contentKeyValue in currentSources.Where(kv =>
                     kv.Value.ContentUri is "generator" or "uriStreamer").ToList())
        {
            currentSources.Remove(contentKeyValue.Key); 
        }
        
        // Presets are grouped by source group and ordered by group key, which fixes the order of
        // the returned groups.
        var sortedContentList = SourceMapper.GroupContentItemData(currentSources.Select(x => x.Value)).OrderBy(x => x.Key);
        var radioGroups = new List<RadioGroupViewModel>();
        foreach (var group in sortedContentList)
        {
            // A group is still added when every one of its items is filtered out below, giving a
            // group with no cells.
            if (group.Key != SourceGroups.TuneInRadio) //don't include tunein stations
            {
                var sources =
                    group
                        .Where(x => !x.ContentUri.ToLower(System.Globalization.CultureInfo.InvariantCulture).Contains("tidal"))
                        .Select(x => new RadioActionCellViewModel(x.ContentUri, x.Label, false, FavoriteSelectionTypes.Source){LeftImage = Application.Mappers.SourceMapper.DetermineImageType(x.ContentUri)})
                        .ToList();
                
                var radioGroup = new RadioGroupViewModel(Application.Mappers.SourceMapper.GetFriendlyGroupName(group.Key), group.Key.ToString(), sources);
                radioGroups.Add(radioGroup);
            }
        }
        return radioGroups;
    }

    public async Task<RadioGroupViewModel?> GetTidalGroupedItemsAsync()
    {
        // Returns null rather than an empty group when not signed in, so callers must check for
        // null.
        if (await _tidalApi.Value.Identity.IsAuthenticatedAsync())
        {
            var playlists = await GetTidalPlaylistsInfoAsync();
            var tidalPlaylists = playlists.Select(x =>
                new RadioActionCellViewModel(x.Id, x.Title, false, FavoriteSelectionTypes.DeezerPlaylist) { ImageUrl = x.ThumbnailUrl }).ToList();

            return new RadioGroupViewModel(FeatureResources.GeneralMyPlaylists, FavoriteSelectionTypes.DeezerPlaylist.ToString(), tidalPlaylists);
        }

        return null;
    }
    
    public async Task<List<RadioGroupViewModel>> GetDeezerGroupedItemsAsync()
    {
        var groups = new List<RadioGroupViewModel>();
        // When not authenticated the list is empty; otherwise it holds exactly two groups, flow
        // first and playlists second.
        if (await DeezerApi.IsAuthenticatedAsync())
        {
            var playlists = await GetPlaylistsInfoAsync();
            // GetActionInfo returns a single action, so this yields one cell, and it always
            // carries AppOnlyDeezerFlowId as its id.
            var flow = GetActionInfo().Select(x => new RadioActionCellViewModel(AppOnlyDeezerFlowId, x.Title, false, FavoriteSelectionTypes.DeezerFlow){LeftImage = x.LocalImage}).ToList();

            var radioFlowGroup = new RadioGroupViewModel("Flow", FavoriteSelectionTypes.DeezerFlow.ToString(), flow);
            
            var playlistItems = playlists.Select(x =>
                new RadioActionCellViewModel(x.Id, x.Title, false, FavoriteSelectionTypes.DeezerPlaylist) { ImageUrl = x.ThumbnailUrl }).ToList();

            var radioPlaylistGroup = new RadioGroupViewModel(FeatureResources.GeneralMyPlaylists, FavoriteSelectionTypes.DeezerPlaylist.ToString(), playlistItems);
            
            groups.Add(radioFlowGroup);
            groups.Add(radioPlaylistGroup);
        }

        return groups;
    }

    public async Task<RadioGroupViewModel> GetRadioStationsGroupedItemsAsync()
    {
        var allRadios = await GetStationsInfoAsync();
        var radios = allRadios.Select(x => new RadioActionCellViewModel($"netRadio://{x.Id}", x.Name, false, FavoriteSelectionTypes.TuneInRadio){ImageUrl = x.ImageUrl}).ToList();

        return new RadioGroupViewModel(FeatureResources.GeneralMyStations, FavoriteSelectionTypes.TuneInRadio.ToString(), radios);
    }

    public List<RadioGroupViewModel> GetOtherGroupedItems()
    {
        // The standby cell always uses AppOnlyStandbyId, and it is returned as the only cell of a
        // single group.
        var standbyItem = new RadioActionCellViewModel(AppOnlyStandbyId, FeatureResources.Standby, false, FavoriteSelectionTypes.Standby);

        var radioStandbyGroup = new RadioGroupViewModel(FeatureResources.SupportProductSelectorProduct, FavoriteSelectionTypes.Standby.ToString(), new List<RadioActionCellViewModel>{standbyItem});
        return new List<RadioGroupViewModel>{radioStandbyGroup};
    }
}
