/*
 * Runs Deezer search queries, either one category per request (albums, tracks, artists, radio) or
 * five categories, playlists included, in one batched request. Every public method rejects a null
 * or empty query and routes the call through the base class's PerformDeezerCallAsync or
 * RunBatchAsync with the search exception policy, allowing cached responses. For the batch,
 * CreateSearchBatchRequest builds a request whose five methods each write only their own property
 * of one shared DeezerBatchSearchResult. A failure in one category is stored there as a failed
 * result, and the other categories keep their own outcomes.
 */
using OneApp.Core.Interfaces.Http;
using OneApp.Sources.Deezer.Access;
using OneApp.Sources.Deezer.Entities;
using OneApp.Sources.Deezer.Models;
using OneApp.Sources.Deezer.Models.Exceptions;
using OneApp.Sources.Deezer.Utilities;
using System;
using System.Collections.Generic;
using System.Threading;
using System.Threading.Tasks;
using OneApp.Core.Interfaces.Services;
using OneApp.Core.Models.Http;

namespace OneApp.Sources.Deezer.Api.Clients
{
    public class DeezerSearchApiClient : DeezerClientBase
    {
        internal DeezerSearchApiClient(IHttpRequestExecutor requestExecutor, IDeezerIdentity accessToken, Action<HttpDeezerErrorException> onDeezerError, ITinyMessengerHub messenger)
            : base(requestExecutor, accessToken, onDeezerError, messenger)
        {
        }

        public Task<ICollection<DeezerAlbum>> GetAlbumsAsync(string query, CancellationToken cancellationToken = default)
        {
            // Null and empty queries fail at once, before any request is made; a whitespace-only
            // query passes this check and is sent as it is.
            if (string.IsNullOrEmpty(query)) throw new ArgumentException(nameof(query));
            // Uri.EscapeDataString percent-encodes the term, so a query like "AC/DC & co" goes out
            // as AC%2FDC%20%26%20co and cannot break the URL into extra query parameters.
            return PerformDeezerCallAsync(GetCollectionAsync<DeezerAlbum>, $"search/album?q={Uri.EscapeDataString(query)}", DeezerPolicies.DeezerSearchHttpExceptionPolicy, cancellationToken, useCache: true);
        }

        public Task<ICollection<DeezerTrack>> GetTracksAsync(string query, CancellationToken cancellationToken = default)
        {
            if (string.IsNullOrEmpty(query)) throw new ArgumentException(nameof(query));
            return PerformDeezerCallAsync(GetCollectionAsync<DeezerTrack>, $"search/track?q={Uri.EscapeDataString(query)}", DeezerPolicies.DeezerSearchHttpExceptionPolicy, cancellationToken, useCache: true);
        }

        public Task<ICollection<DeezerArtist>> GetArtistsAsync(string query, CancellationToken cancellationToken = default)
        {
            if (string.IsNullOrEmpty(query)) throw new ArgumentException(nameof(query));
            return PerformDeezerCallAsync(GetCollectionAsync<DeezerArtist>, $"search/artist?q={Uri.EscapeDataString(query)}", DeezerPolicies.DeezerSearchHttpExceptionPolicy, cancellationToken, useCache: true);
        }

        /// <summary>
        /// Same pattern as the other single-category searches, against the radio path; playlists
        /// have no single-category search in this class and are reached only through the batch.
        /// </summary>
        public Task<ICollection<DeezerRadio>> GetDeezerRadioAsync(string query, CancellationToken cancellationToken = default)
        {
            if (string.IsNullOrEmpty(query)) throw new ArgumentException(nameof(query));
            return PerformDeezerCallAsync(GetCollectionAsync<DeezerRadio>, $"search/radio?q={Uri.EscapeDataString(query)}", DeezerPolicies.DeezerSearchHttpExceptionPolicy, cancellationToken, useCache: true);
        }

        public Task<DeezerBatchSearchResult> GetBatchSearchResultsAsync(string query, CancellationToken cancellationToken = default)
        {
            if (string.IsNullOrEmpty(query)) throw new ArgumentException(nameof(query));
            // The result object is created first because it carries the query term, which the
            // batch builder reads back as each method's q parameter, and it is the object the
            // callbacks write into.
            var batchRequest = CreateSearchBatchRequest(new DeezerBatchSearchResult(query));
            // One round trip covers all five searches, under the same exception policy and cache
            // setting as the single searches.
            return RunBatchAsync(batchRequest, DeezerPolicies.DeezerSearchHttpExceptionPolicy, cancellationToken, useCache: true);
        }

        /// <summary>
        /// Each AddBatchMethod registers a GET on a search path with q set to the raw query term,
        /// plus two callbacks: the first wraps the response Data as a successful DeezerResult on
        /// its own property, the second wraps the error response as a failed DeezerResult on that
        /// same property. The methods are added in the order tracks, artists, albums, playlists,
        /// radio.
        /// </summary>
        private static DeezerBatchRequest<DeezerBatchSearchResult> CreateSearchBatchRequest(DeezerBatchSearchResult queryResult)
        {
            return new DeezerBatchRequest<DeezerBatchSearchResult>(queryResult)
                .AddBatchMethod(new DeezerBatchMethod<DeezerApiResponse<DeezerTrack>, DeezerBatchSearchResult>("GET", "search/track",
                        (queryResponse, aggResult) => { aggResult.Tracks = DeezerResult<ICollection<DeezerTrack>>.FromResult(queryResponse.Data); },
                        (apiErrorResponse, aggResult) => { aggResult.Tracks = DeezerResult<ICollection<DeezerTrack>>.Failure(apiErrorResponse); })
                    .AddParameter("q", queryResult.QueryTerm))
                .AddBatchMethod(new DeezerBatchMethod<DeezerApiResponse<DeezerArtist>, DeezerBatchSearchResult>("GET", "search/artist",
                        (queryResponse, aggResult) => { aggResult.Artists = DeezerResult<ICollection<DeezerArtist>>.FromResult(queryResponse.Data); },
                        (errorResponse, aggResult) => { aggResult.Artists = DeezerResult<ICollection<DeezerArtist>>.Failure(errorResponse); })
                    .AddParameter("q", queryResult.QueryTerm))
                .AddBatchMethod(new DeezerBatchMethod<DeezerApiResponse<DeezerAlbum>, DeezerBatchSearchResult>("GET", "search/album",
                        (queryResponse, aggResult) => { aggResult.Albums = DeezerResult<ICollection<DeezerAlbum>>.FromResult(queryResponse.Data); },
                        (errorResponse, aggResult) => { aggResult.Albums = DeezerResult<ICollection<DeezerAlbum>>.Failure(errorResponse); })
                    .AddParameter("q", queryResult.QueryTerm))
                .AddBatchMethod(new DeezerBatchMethod<DeezerApiResponse<DeezerPlaylist>, DeezerBatchSearchResult>("GET", "search/playlist",
                        (queryResponse, aggResult) => { aggResult.Playlists = DeezerResult<ICollection<DeezerPlaylist>>.FromResult(queryResponse.Data); },
                        (errorResponse, aggResult) => { aggResult.Playlists = DeezerResult<ICollection<DeezerPlaylist>>.Failure(errorResponse); })
                    .AddParameter("q", queryResult.QueryTerm))
                .AddBatchMethod(new DeezerBatchMethod<DeezerApiResponse<DeezerRadio>, DeezerBatchSearchResult>("GET", "search/radio",
                        (queryResponse, aggResult) => { aggResult.DeezerRadioStations = DeezerResult<ICollection<DeezerRadio>>.FromResult(queryResponse.Data); },
                        (errorResponse, aggResult) => { aggResult.DeezerRadioStations = DeezerResult<ICollection<DeezerRadio>>.Failure(errorResponse); })
                    .AddParameter("q", queryResult.QueryTerm));
        }
    }
}
