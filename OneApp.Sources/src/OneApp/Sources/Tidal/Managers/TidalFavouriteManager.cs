/*
 * Keeps an in-memory set of the signed-in user's Tidal favourite ids and mirrors add and remove
 * requests to the Tidal favourites API. LoadFavouritesAsync rebuilds the set from the service. The
 * add and remove methods call the service first and change the local list only when the call
 * reports success, so IsFavourite reflects only confirmed changes. The item-based methods also
 * raise OnContentItemFavouriteChanged, while the id-based track methods update the list without
 * raising it.
 */
using OneApp.Core.Interfaces.Playback;
using OneApp.Core.Models.Playback;
using OneApp.Core.Models.Product.Playback.TrackInfo;
using OneApp.Sources.Shared.Models;
using OneApp.Sources.Tidal.Access;
using OneApp.Sources.Tidal.Api;
using OneApp.Sources.Tidal.Managers.Interfaces;
using System;
using System.Collections.Generic;
using System.Diagnostics;
using System.Threading.Tasks;

namespace OneApp.Sources.Tidal.Managers;

public class TidalFavouriteManager : ITidalFavouriteManager
{
    /// <summary>
    /// Holds artist, album, playlist and track ids together in one list, so a lookup cannot tell
    /// which kind of item an id belongs to.
    /// </summary>
    private readonly List<string> _favouriteIds;
    /// <summary>
    /// Wrapped in Lazy so the API object is not created until a favourites call first needs it.
    /// </summary>
    private readonly Lazy<ITidalApi> _tidalApi;
    private readonly ITidalIdentity _tidalIdentity;

    public TidalFavouriteManager(Lazy<ITidalApi> tidalApi, ITidalIdentity tidalIdentity)
    {
        _tidalApi = tidalApi;
        _tidalIdentity = tidalIdentity;
        _favouriteIds = [];
    }

    /// <summary>
    /// Raised only after the service confirms a change: with true by SetItemAsFavouriteAsync and
    /// with false by RemoveItemFromFavouritesAsync.
    /// </summary>
    public event EventHandler<AppMediaFavouriteChangeEventArgs> OnContentItemFavouriteChanged;

    private ITidalApi TidalApi => _tidalApi.Value;

    public bool IsFavourite(string id)
    {
        return _favouriteIds.Contains(id);
    }

    public async Task LoadFavouritesAsync()
    {
        // Clearing before the authentication check means an unauthenticated user or a null
        // response leaves the set empty, not holding ids from an earlier load.
        _favouriteIds.Clear();
        var isAuthenticated = await _tidalIdentity.IsAuthenticatedAsync();
        if (isAuthenticated)
        {
            var items = await _tidalApi.Value.Favorites.GetFavouriteItemsAsync();
            if (items != null)
            {
                _favouriteIds.AddRange(items.ArtistIds);
                _favouriteIds.AddRange(items.AlbumIds);
                _favouriteIds.AddRange(items.PlaylistIds);
                _favouriteIds.AddRange(items.TrackIds);
            }
        }
    }

    public async Task<bool> RemoveTrackFromFavouritesAsync(string trackId)
    {
        // No change event is raised here, unlike RemoveItemFromFavouritesAsync.
        var removedFromService = await TidalApi.Favorites.RemoveTracksFromFavoritesAsync(trackId);
        if (removedFromService)
        {
            _favouriteIds.Remove(trackId);
        }
        return removedFromService;
    }

    public async Task<bool> RemoveItemFromFavouritesAsync(IContentItem contentItem)
    {
        bool removedFromService = false;

        switch (contentItem)
        {
            case AppTrack:
                removedFromService = await TidalApi.Favorites.RemoveTracksFromFavoritesAsync(contentItem.Id);
                break;

            case AppPlaylist:
                removedFromService = await TidalApi.Favorites.RemovePlaylistFromFavoriteAsync(contentItem.Id);
                break;

            case AppAlbum:
                removedFromService = await TidalApi.Favorites.RemoveAlbumFromFavoritesAsync(contentItem.Id);
                break;

            case AppArtist:
                removedFromService = await TidalApi.Favorites.RemoveArtistsFromFavoritesAsync(contentItem.Id);
                break;

            // An unsupported item type leaves the result false and pauses an attached debugger, so
            // nothing is removed locally and no event fires.
            default:
                if (Debugger.IsAttached)
                {
                    Debugger.Break();
                }
                break;
        }

        if (removedFromService)
        {
            _favouriteIds.Remove(contentItem.Id);
            OnContentItemFavouriteChanged?.Invoke(this, new AppMediaFavouriteChangeEventArgs(contentItem, false));
        }

        return removedFromService;
    }

    public async Task<bool> SetTrackAsFavourite(string trackId)
    {
        // Like the removal by id: the id is appended only on success, and no event is raised.
        var isSetAsFavourite = await TidalApi.Favorites.AddTrackToFavoritesAsync(trackId);
        if (isSetAsFavourite)
        {
            _favouriteIds.Add(trackId);
        }
        return isSetAsFavourite;
    }

    public async Task<bool> SetItemAsFavouriteAsync(IContentItem contentItem)
    {
        bool isSetAsFavourite = false;
        switch (contentItem)
        {
            case AppTrack:
                isSetAsFavourite = await TidalApi.Favorites.AddTrackToFavoritesAsync(contentItem.Id);
                break;

            case AppPlaylist:
                isSetAsFavourite = await TidalApi.Favorites.AddPlaylistToFavoritesAsync(contentItem.Id);
                break;

            case AppAlbum:
                isSetAsFavourite = await TidalApi.Favorites.AddAlbumToFavoritesAsync(contentItem.Id);
                break;

            case AppArtist:
                isSetAsFavourite = await TidalApi.Favorites.AddArtistToFavoritesAsync(contentItem.Id);
                break;

            default:
                if (Debugger.IsAttached)
                {
                    Debugger.Break();
                }
                break;
        }

        if (isSetAsFavourite)
        {
            // List.Add does not check for an existing entry, so an id that is already present is
            // stored again.
            _favouriteIds.Add(contentItem.Id);
            OnContentItemFavouriteChanged?.Invoke(this, new AppMediaFavouriteChangeEventArgs(contentItem, true));
        }

        return isSetAsFavourite;
    }
}
