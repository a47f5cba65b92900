/*
 * Fetches tracks, albums and related artists for a track list or an artist. Single-response calls
 * use GetCollectionWithRetriesAsync. Artist top tracks, artist albums and paged track lists follow
 * next links to the last page, starting with InitialQueryLimit items per page, and return all
 * pages merged. trackListUrl may be a full URL or a path on the API base, because the base class
 * resolves both.
 */
using OneApp.Core.Interfaces.Http;
using OneApp.Core.Interfaces.Services;
using OneApp.Sources.Deezer.Access;
using OneApp.Sources.Deezer.Entities;
using OneApp.Sources.Deezer.Models.Exceptions;
using OneApp.Sources.Deezer.Utilities;

namespace OneApp.Sources.Deezer.Api.Clients;

public class DeezerMediaApiClient(
    IHttpRequestExecutor requestExecutor,
    IDeezerIdentity accessToken,
    Action<HttpDeezerErrorException> onDeezerError,
    ITinyMessengerHub messenger) : DeezerClientBase(requestExecutor, accessToken, onDeezerError, messenger)
{
    /// <summary>
    /// The page size of the first paged request. Later pages take their query from the server's
    /// next link.
    /// </summary>
    internal int InitialQueryLimit { get; set; } = 100;
    
    public Task<ICollection<DeezerTrack>?> GetListOfTracksAsync(string trackListUrl) =>
        PerformDeezerCallAsync<ICollection<DeezerTrack>>(GetCollectionWithRetriesAsync<DeezerTrack>, trackListUrl);
    
    public Task<ICollection<DeezerTrack>?> GetPagedListOfTracksAsync(string trackListUrl) =>
        PerformDeezerCallWithPagingAsync<DeezerTrack>(GetCollectionAndPagingWithRetriesAsync<DeezerTrack>, trackListUrl, InitialQueryLimit);
    
    public Task<ICollection<DeezerTrack>?> GetPagedListOfArtistTopTracksAsync(string artistId) =>
        PerformDeezerCallWithPagingAsync<DeezerTrack>(GetCollectionAndPagingWithRetriesAsync<DeezerTrack>, $"artist/{artistId}/top", InitialQueryLimit);
    
    public Task<ICollection<DeezerAlbum>?> GetListOfArtistAlbumsAsync(string artistId) =>
        PerformDeezerCallWithPagingAsync<DeezerAlbum>(GetCollectionAndPagingWithRetriesAsync<DeezerAlbum>, $"artist/{artistId}/albums", InitialQueryLimit);
    
    public Task<ICollection<DeezerArtist>?> GetListOfRelatedArtistsAsync(string artistId) =>
        PerformDeezerCallAsync<ICollection<DeezerArtist>>(GetCollectionWithRetriesAsync<DeezerArtist>, $"artist/{artistId}/related");
    
    public Task<ICollection<DeezerTrack>?> GetListOfMixTracksAsync(string artistId) =>
        PerformDeezerCallAsync<ICollection<DeezerTrack>>(GetCollectionWithRetriesAsync<DeezerTrack>, $"artist/{artistId}/radio");

    public Task<DeezerTrack?> GetTrackAsync(string trackId) =>
        PerformDeezerCallAsync<DeezerTrack>(HttpRequestExecutor.GetAsync<DeezerTrack>, $"track/{trackId}", DeezerPolicies.DeezerRetryHttpExceptionPolicy);
}
