/*
 * Contract for the manager that holds Deezer content as media lists of favourites, charts,
 * editorials and recommendations. It raises events when music is updated, when an item is removed
 * or when a favourite changes. Content is fetched through separate methods for the authenticated
 * and the unauthenticated case, and the lists can be cleared.
 */
using OneApp.Core.Data.Radio;
using OneApp.Core.Events;
using OneApp.Core.Interfaces.Managers;
using OneApp.Core.Interfaces.Playback;
using OneApp.Sources.Deezer.Api;
using OneApp.Sources.Deezer.Entities;
using OneApp.Sources.Deezer.Models;
using OneApp.Sources.Shared.Models;
using OneApp.Sources.Shared.Models.Media;
using System;
using System.Threading.Tasks;

namespace OneApp.Sources.Deezer.Managers.Interfaces
{
    public interface IDeezerMusicManager : IAppMediaManager
    {
        bool HasBeenLoaded { get; }

        IDeezerApi DeezerApi { get; }
        /// <summary>
        /// Carries the home content category whose music changed.
        /// </summary>
        event EventHandler<EventArg<HomeContentCategory>> OnMusicUpdated;

        event EventHandler<EventArg<IContentItem>> OnItemRemoved;

        event EventHandler<AppMediaFavouriteChangeEventArgs> FavoriteChanged;

        MediaListData<IContentItem> FavoriteTracks { get; }

        MediaListData<IContentItem> FavoriteArtists { get; }

        MediaListData<IContentItem> FavoritePlaylists { get; }

        MediaListData<IContentItem> FavoriteAlbums { get; }

        MediaListData<IContentItem> Editorials { get; }

        MediaListData<IContentItem> TrackChart { get; }

        MediaListData<IContentItem> PlaylistChart { get; }

        MediaListData<IContentItem> RecommendedPlaylists { get; }

        MediaListData<IContentItem> RecommendedArtists { get; }

        void ClearMusicLists();

        Task GetMusicWhenAuthenticatedAsync(bool forceRefresh = false);

        Task GetMusicWhenNotAuthenticatedAsync();

        Task<bool> IsAuthenticatedAsync();

        Task<DeezerUser> GetUserAsync();

        void Clear();
    }
}
