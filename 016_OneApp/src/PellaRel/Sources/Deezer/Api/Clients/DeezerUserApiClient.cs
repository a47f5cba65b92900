using OneApp.Core.Interfaces.Http;
using OneApp.Sources.Deezer.Access;
using OneApp.Sources.Deezer.Entities;
using OneApp.Sources.Deezer.Models.Exceptions;
using System;
using System.Collections.Generic;
using System.Threading.Tasks;
using OneApp.Core.Interfaces.Services;
using OneApp.Core.Models.Http;

namespace OneApp.Sources.Deezer.Api.Clients
{
    /// <summary>
    /// Reads the signed-in user's history, library, charts and recommendations. Every call here
    /// skips the cache and uses the default error policy, because the data is per user and changes.
    /// </summary>
    public class DeezerUserApiClient : DeezerClientBase
    {
        internal DeezerUserApiClient(IHttpRequestExecutor requestExecutor, IDeezerIdentity accessToken, Action<HttpDeezerErrorException> onDeezerError, ITinyMessengerHub messenger)
            : base(requestExecutor, accessToken, onDeezerError, messenger)
        {
        }

        /// <summary>
        /// Sets the page size of the first paged request for every paged user call below. Tests or
        /// callers in the same assembly can change it.
        /// </summary>
        internal int InitialQueryLimit { get; set; } = 100;

        /// <summary>
        /// History is fetched in a single call with no paging, so it holds only what the first
        /// response returns.
        /// </summary>
        public Task<ICollection<DeezerTrack>> GetTrackHistoryAsync()
        {
            return PerformDeezerCallAsync(GetCollectionAsync<DeezerTrack>, "user/me/history", useCache: false);
        }

        /// <summary>
        /// Loads every page of the user's library tracks through the retrying paging helper. The
        /// call is never cached, so changes to the library show up at once.
        /// </summary>
        public Task<ICollection<DeezerTrack>> GetTracksAsync()
        {
            return PerformDeezerCallWithPagingAsync<DeezerTrack>(GetCollectionAndPagingWithRetriesAsync, "user/me/tracks", InitialQueryLimit, useCache: false);
        }

        public Task<ICollection<DeezerArtist>> GetArtistsAsync()
        {
            return PerformDeezerCallWithPagingAsync<DeezerArtist>(GetCollectionAndPagingWithRetriesAsync, "user/me/artists", InitialQueryLimit, useCache: false);
        }

        public Task<ICollection<DeezerPlaylist>> GetPlaylistsAsync()
        {
            return PerformDeezerCallWithPagingAsync<DeezerPlaylist>(GetCollectionAndPagingWithRetriesAsync, "user/me/playlists", InitialQueryLimit, useCache: false);
        }

        public Task<ICollection<DeezerRadio>> GetDeezerRadioStationsAsync()
        {
            return PerformDeezerCallWithPagingAsync<DeezerRadio>(GetCollectionAndPagingWithRetriesAsync, "user/me/radios", InitialQueryLimit, useCache: false);
        }

        public Task<ICollection<DeezerAlbum>> GetAlbumsAsync()
        {
            return PerformDeezerCallWithPagingAsync<DeezerAlbum>(GetCollectionAndPagingWithRetriesAsync, "user/me/albums", InitialQueryLimit, useCache: false);
        }

        /// <summary>
        /// Charts and recommendations are paged just like the library, with the same first limit.
        /// </summary>
        public Task<ICollection<DeezerTrack>> GetTracksChartAsync()
        {
            return PerformDeezerCallWithPagingAsync<DeezerTrack>(GetCollectionAndPagingWithRetriesAsync, "user/me/charts/tracks", InitialQueryLimit, useCache: false);
        }

        public Task<ICollection<DeezerArtist>> GetArtistsChartAsync()
        {
            return PerformDeezerCallWithPagingAsync<DeezerArtist>(GetCollectionAndPagingWithRetriesAsync, "user/me/charts/artists", InitialQueryLimit, useCache: false);
        }

        public Task<ICollection<DeezerPlaylist>> GetPlaylistsChartAsync()
        {
            return PerformDeezerCallWithPagingAsync<DeezerPlaylist>(GetCollectionAndPagingWithRetriesAsync, "user/me/charts/playlists", InitialQueryLimit, useCache: false);
        }

        public Task<ICollection<DeezerAlbum>> GetAlbumsChartAsync()
        {
            return PerformDeezerCallWithPagingAsync<DeezerAlbum>(GetCollectionAndPagingWithRetriesAsync, "user/me/charts/albums", InitialQueryLimit, useCache: false);
        }

        public Task<ICollection<DeezerTrack>> GetTrackRecommendationsAsync()
        {
            return PerformDeezerCallWithPagingAsync<DeezerTrack>(GetCollectionAndPagingWithRetriesAsync, "user/me/recommendations/tracks", InitialQueryLimit, useCache: false);
        }

        public Task<ICollection<DeezerArtist>> GetArtistRecommendationsAsync()
        {
            return PerformDeezerCallWithPagingAsync<DeezerArtist>(GetCollectionAndPagingWithRetriesAsync, "user/me/recommendations/artists", InitialQueryLimit, useCache: false);
        }

        public Task<ICollection<DeezerPlaylist>> GetPlaylistRecommendationsAsync()
        {
            return PerformDeezerCallWithPagingAsync<DeezerPlaylist>(GetCollectionAndPagingWithRetriesAsync, "user/me/recommendations/playlists", InitialQueryLimit, useCache: false);
        }

        public Task<ICollection<DeezerAlbum>> GetAlbumRecommendationsAsync()
        {
            return PerformDeezerCallWithPagingAsync<DeezerAlbum>(GetCollectionAndPagingWithRetriesAsync, "user/me/recommendations/albums", InitialQueryLimit, useCache: false);
        }
    }
}
