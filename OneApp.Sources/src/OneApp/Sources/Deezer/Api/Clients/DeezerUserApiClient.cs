/*
 * Reads and changes the signed-in user's Deezer library, always addressing the user as user/me.
 * Every read passes useCache false, so each call goes back to the service. History and profile
 * info each come from a single call; favourites, charts and recommendations go through the base
 * class's paging path with the retrying page fetcher and a page size of InitialQueryLimit. Adding
 * and removing favourites share ChangeFavoriteAsync, the two differing only by HTTP verb (POST to
 * add, DELETE to remove), and each puts its id into a query parameter.
 */
using OneApp.Core.Interfaces.Http;
using OneApp.Sources.Deezer.Access;
using OneApp.Sources.Deezer.Entities;
using OneApp.Sources.Deezer.Models.Exceptions;
using System;
using System.Collections.Generic;
using System.Threading;
using System.Threading.Tasks;
using OneApp.Core.Interfaces.Services;
using OneApp.Core.Models.Http;

namespace OneApp.Sources.Deezer.Api.Clients
{
    public class DeezerUserApiClient : DeezerClientBase
    {
        internal DeezerUserApiClient(IHttpRequestExecutor requestExecutor, IDeezerIdentity accessToken, Action<HttpDeezerErrorException> onDeezerError, ITinyMessengerHub messenger)
            : base(requestExecutor, accessToken, onDeezerError, messenger)
        {
        }

        /// <summary>
        /// Passed as the limit argument to every paged read in this class; defaults to 100 and is
        /// settable from inside the assembly.
        /// </summary>
        internal int InitialQueryLimit { get; set; } = 100;

        public Task<ICollection<DeezerTrack>> GetTrackHistoryAsync()
        {
            // History uses a single GetCollectionAsync call with no paging, so the result is only
            // what that one response holds.
            return PerformDeezerCallAsync(GetCollectionAsync<DeezerTrack>, "user/me/history", useCache: false);
        }

        public Task<ICollection<DeezerTrack>> GetTracksAsync()
        {
            // The base method receives the retrying page fetcher and InitialQueryLimit; every
            // library, chart and recommendation read below has this same shape and differs only in
            // entity type and path.
            return PerformDeezerCallWithPagingAsync<DeezerTrack>(GetCollectionAndPagingWithRetriesAsync<DeezerTrack>, "user/me/tracks", InitialQueryLimit, useCache: false);
        }

        public Task<ICollection<DeezerArtist>> GetArtistsAsync()
        {
            return PerformDeezerCallWithPagingAsync<DeezerArtist>(GetCollectionAndPagingWithRetriesAsync<DeezerArtist>, "user/me/artists", InitialQueryLimit, useCache: false);
        }

        public Task<ICollection<DeezerPlaylist>> GetPlaylistsAsync()
        {
            return PerformDeezerCallWithPagingAsync<DeezerPlaylist>(GetCollectionAndPagingWithRetriesAsync<DeezerPlaylist>, "user/me/playlists", InitialQueryLimit, useCache: false);
        }

        public Task<ICollection<DeezerRadio>> GetDeezerRadioStationsAsync()
        {
            return PerformDeezerCallWithPagingAsync<DeezerRadio>(GetCollectionAndPagingWithRetriesAsync<DeezerRadio>, "user/me/radios", InitialQueryLimit, useCache: false);
        }

        public Task<ICollection<DeezerAlbum>> GetAlbumsAsync()
        {
            return PerformDeezerCallWithPagingAsync<DeezerAlbum>(GetCollectionAndPagingWithRetriesAsync<DeezerAlbum>, "user/me/albums", InitialQueryLimit, useCache: false);
        }

        public Task<ICollection<DeezerTrack>> GetTracksChartAsync()
        {
            // Charts and recommendations are scoped to user/me as well, which is why they skip the
            // cache like the library reads.
            return PerformDeezerCallWithPagingAsync<DeezerTrack>(GetCollectionAndPagingWithRetriesAsync<DeezerTrack>, "user/me/charts/tracks", InitialQueryLimit, useCache: false);
        }

        public Task<ICollection<DeezerArtist>> GetArtistsChartAsync()
        {
            return PerformDeezerCallWithPagingAsync<DeezerArtist>(GetCollectionAndPagingWithRetriesAsync<DeezerArtist>, "user/me/charts/artists", InitialQueryLimit, useCache: false);
        }

        public Task<ICollection<DeezerPlaylist>> GetPlaylistsChartAsync()
        {
            return PerformDeezerCallWithPagingAsync<DeezerPlaylist>(GetCollectionAndPagingWithRetriesAsync<DeezerPlaylist>, "user/me/charts/playlists", InitialQueryLimit, useCache: false);
        }

        public Task<ICollection<DeezerAlbum>> GetAlbumsChartAsync()
        {
            return PerformDeezerCallWithPagingAsync<DeezerAlbum>(GetCollectionAndPagingWithRetriesAsync<DeezerAlbum>, "user/me/charts/albums", InitialQueryLimit, useCache: false);
        }

        public Task<ICollection<DeezerTrack>> GetTrackRecommendationsAsync()
        {
            return PerformDeezerCallWithPagingAsync<DeezerTrack>(GetCollectionAndPagingWithRetriesAsync<DeezerTrack>, "user/me/recommendations/tracks", InitialQueryLimit, useCache: false);
        }

        public Task<ICollection<DeezerArtist>> GetArtistRecommendationsAsync()
        {
            return PerformDeezerCallWithPagingAsync<DeezerArtist>(GetCollectionAndPagingWithRetriesAsync<DeezerArtist>, "user/me/recommendations/artists", InitialQueryLimit, useCache: false);
        }

        public Task<ICollection<DeezerPlaylist>> GetPlaylistRecommendationsAsync()
        {
            return PerformDeezerCallWithPagingAsync<DeezerPlaylist>(GetCollectionAndPagingWithRetriesAsync<DeezerPlaylist>, "user/me/recommendations/playlists", InitialQueryLimit, useCache: false);
        }

        public Task<ICollection<DeezerAlbum>> GetAlbumRecommendationsAsync()
        {
            return PerformDeezerCallWithPagingAsync<DeezerAlbum>(GetCollectionAndPagingWithRetriesAsync<DeezerAlbum>, "user/me/recommendations/albums", InitialQueryLimit, useCache: false);
        }

        public Task<DeezerUser> GetInfoAsync()
        {
            // Profile info is fetched straight through HttpRequestExecutor.GetAsync rather than a
            // collection helper, since the response is one DeezerUser object.
            return PerformDeezerCallAsync(HttpRequestExecutor.GetAsync<DeezerUser>, "user/me", useCache: false);
        }

        /// <summary>
        /// The id is placed into the URL as given; for example AddTrackAsync("123") posts to
        /// user/me/tracks?track_id=123 and discards the response body.
        /// </summary>
        public Task AddTrackAsync(string trackId) => ChangeFavoriteAsync(HttpRequestExecutor.PostAsync<object>, $"user/me/tracks?track_id={trackId}");

        public Task AddAlbumAsync(string albumId) => ChangeFavoriteAsync(HttpRequestExecutor.PostAsync<object>, $"user/me/albums?album_id={albumId}");

        public Task AddArtistAsync(string artistId) => ChangeFavoriteAsync(HttpRequestExecutor.PostAsync<object>, $"user/me/artists?artist_id={artistId}");

        public Task AddPlaylistAsync(string playlistId) => ChangeFavoriteAsync(HttpRequestExecutor.PostAsync<object>, $"user/me/playlists?playlist_id={playlistId}");

        /// <summary>
        /// Removal uses the same paths and parameter names as adding, with DELETE instead of POST,
        /// so an add and its matching remove address the same item.
        /// </summary>
        public Task RemoveTrackAsync(string trackId) => ChangeFavoriteAsync(HttpRequestExecutor.DeleteAsync<object>, $"user/me/tracks?track_id={trackId}");

        public Task RemoveAlbumAsync(string albumId) => ChangeFavoriteAsync(HttpRequestExecutor.DeleteAsync<object>, $"user/me/albums?album_id={albumId}");

        public Task RemoveArtistAsync(string artistId) => ChangeFavoriteAsync(HttpRequestExecutor.DeleteAsync<object>, $"user/me/artists?artist_id={artistId}");

        public Task RemovePlaylistAsync(string playlistId) => ChangeFavoriteAsync(HttpRequestExecutor.DeleteAsync<object>, $"user/me/playlists?playlist_id={playlistId}");

        // A failed change is rethrown, so the caller keeps its lists as they were.
        private Task<object> ChangeFavoriteAsync(Func<Request, CancellationToken, Task<object>> call, string url) =>
            PerformDeezerCallAsync(call, url, rethrow: true);
    }
}
