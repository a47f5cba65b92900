/*
 * Reads the signed-in user's Tidal collection (favourite tracks, artists and albums, plus
 * playlists) and maps each API result into an app-side model. Each public method makes one awaited
 * call through the inherited TidalApi with a page size of 10, passes useRecursivePaging through
 * unchanged, and turns the returned Items into a list. A null response or null Items list yields
 * an empty collection, not null. Favourites keep their Added timestamp, and playlists are tagged
 * with the current user's id, or an empty string when there is no identity.
 */
using OneApp.Core.Models.Product.Playback.TrackInfo;
using OneApp.Sources.Tidal.Api;
using OneApp.Sources.Tidal.Entities;
using OneApp.Sources.Tidal.Models;
namespace OneApp.Sources.Tidal.Retriever {
    public class MyCollectionMediaRetriever : TidalMediaContentRetrieverBase {
        public MyCollectionMediaRetriever(Lazy<ITidalApi> tidalApi) : base(tidalApi) {
        }

        public async Task<IEnumerable<AppTidalTrack>> GetTidalMyCollectionTracksAsync(
            bool useRecursivePaging = default) {
            // Page size is fixed at 10; whether further pages are followed depends only on the
            // flag.
            var favouriteTracks = await TidalApi.Favorites.GetTracksAsync(limit: 10,
                useRecursivePaging: useRecursivePaging);

            return favouriteTracks?.Items?.Select(favourite => new AppTidalTrack(favourite.Item, favourite.Added))
                .ToList() ?? [];
        }

        public async Task<IEnumerable<AppTidalArtist>> GetTidalMyCollectionArtistsAsync(
            bool useRecursivePaging = default) {
            var favouriteArtists = await TidalApi.Favorites.GetArtistsAsync(limit: 10,
                useRecursivePaging: useRecursivePaging);

            return favouriteArtists?.Items?.Select(favourite => new AppTidalArtist(favourite.Item, favourite.Added))
                .ToList() ?? [];
        }

        public async Task<IEnumerable<AppAlbum>> GetTidalMyCollectionAlbumsAsync(
            bool useRecursivePaging = default) {
            var favouriteAlbums = await TidalApi.Favorites.GetAlbumsAsync(limit: 10,
                useRecursivePaging: useRecursivePaging);

            // Elements are built as AppTidalAlbum but returned through the AppAlbum-typed result.
            return favouriteAlbums?.Items?.Select(favourite => new AppTidalAlbum(favourite.Item, favourite.Added))
                .ToList() ?? [];
        }

        public async Task<IEnumerable<AppTidalPlaylist>> GetTidalUserPlaylistsAsync(
            bool useRecursivePaging = default) {
            var userPlaylists = await TidalApi.UserPlaylists.GetUserPlaylistsAsync(
                limit: 10, useRecursivePaging: useRecursivePaging);

            return userPlaylists?.Items?
                .Select(playlist => new AppTidalPlaylist(playlist, TidalApi.Identity?.UserId ?? string.Empty))
                .ToList() ?? [];
        }

        public async Task<IEnumerable<AppTidalPlaylist>> GetAllPlaylistsForUser(
            bool useRecursivePaging = default) {
            var userPlaylists = await TidalApi.UserPlaylists.GetAllPlaylistsForUserAsync(
                limit: 10, useRecursivePaging: useRecursivePaging);

            return userPlaylists?.Items?
                .Select(playlist => new AppTidalPlaylist(playlist.Playlist, TidalApi.Identity?.UserId ?? string.Empty))
                .ToList() ?? [];
        }

        private AppTidalPlaylist ToAppTidalPlaylist(TidalPlaylist playlist) {
            return new(playlist, TidalApi.Identity?.UserId ?? string.Empty);
        }

        private AppTidalPlaylist ToAppTidalPlaylist(TidalGenericPlaylist playlist) {
            return new(playlist.Playlist, TidalApi.Identity?.UserId ?? string.Empty);
        }
    }
}
