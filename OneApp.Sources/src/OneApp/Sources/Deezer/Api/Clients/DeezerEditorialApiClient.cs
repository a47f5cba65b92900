/*
 * Reads Deezer editorial data: the list of sections, and one section's album selection, releases
 * and charts. The list and selection calls fetch one response with retries. Releases follow next
 * links page by page, starting with InitialQueryLimit items per page. Charts are read as a single
 * object.
 */
using OneApp.Core.Interfaces.Http;
using OneApp.Core.Interfaces.Services;
using OneApp.Sources.Deezer.Access;
using OneApp.Sources.Deezer.Entities;
using OneApp.Sources.Deezer.Models.Exceptions;
using OneApp.Sources.Deezer.Utilities;

namespace OneApp.Sources.Deezer.Api.Clients;

public class DeezerEditorialApiClient(
    IHttpRequestExecutor requestExecutor,
    IDeezerIdentity accessToken,
    Action<HttpDeezerErrorException> onDeezerException,
    ITinyMessengerHub messenger) : DeezerClientBase(requestExecutor, accessToken, onDeezerException, messenger)
{
    /// <summary>
    /// The page size sent as limit on the first releases request. It can be changed within the
    /// assembly.
    /// </summary>
    internal int InitialQueryLimit { get; set; } = 10;

    public Task<ICollection<DeezerEditorial>?> GetEditorialsAsync() =>
        PerformDeezerCallAsync<ICollection<DeezerEditorial>>(GetCollectionWithRetriesAsync<DeezerEditorial>, "editorial");
    
    public Task<ICollection<DeezerAlbum>?> GetEditorialAsync(string id) =>
        PerformDeezerCallAsync<ICollection<DeezerAlbum>>(GetCollectionWithRetriesAsync<DeezerAlbum>, $"editorial/{id}/selection");
    
    public Task<ICollection<DeezerAlbum>?> GetReleasesAsync(string id) =>
        PerformDeezerCallWithPagingAsync<DeezerAlbum>(GetCollectionAndPagingWithRetriesAsync<DeezerAlbum>, $"editorial/{id}/releases", InitialQueryLimit);

    /// <summary>
    /// The charts of one editorial section; index and limit page every list alike.
    /// </summary>
    public Task<DeezerEditorialCharts?> GetEditorialChartsAsync(string id, int index, int limit) =>
        PerformDeezerCallAsync<DeezerEditorialCharts>(HttpRequestExecutor.GetAsync<DeezerEditorialCharts>, $"editorial/{id}/charts?index={index}&limit={limit}", DeezerPolicies.DeezerRetryHttpExceptionPolicy);
}
