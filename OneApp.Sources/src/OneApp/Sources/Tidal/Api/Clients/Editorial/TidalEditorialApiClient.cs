/*
 * Builds request URLs for one editorial section of the Tidal API and passes them to the base
 * client's request helpers. The section name given to the constructor becomes the first URL
 * segment, so each instance serves one section. The four item methods follow one pattern. Each
 * appends the sub-path and item kind, adds the country code and paging values, then picks
 * recursive or single-page paging. An empty path skips the request and returns a result flagged as
 * failed.
 */
using OneApp.Core.Interfaces.Http;
using OneApp.Core.Models.Http;
using OneApp.Logging;
using OneApp.Sources.Tidal.Access;
using OneApp.Sources.Tidal.Api.Clients;
using OneApp.Sources.Tidal.Entities;
using OneApp.Sources.Tidal.Entities.Playback;
using OneApp.Sources.Tidal.Utilities;

namespace OneApp.Sources.Tidal.Api.Clients.Editorial;

public class TidalEditorialApiClient : TidalApiClientBase
{
    /// <summary>
    /// Section segment that starts every URL this instance builds; set once in the constructor.
    /// </summary>
    private readonly string _editorialPath;
    private static readonly ILogger _logger = LoggerFactory.CreateLogger("TidalEditorialApiClient");

    public TidalEditorialApiClient(IHttpRequestExecutor httpRequestExecutor, ITidalIdentity identity,
        string editorialPath) : base(httpRequestExecutor, identity)
    {
        _editorialPath = editorialPath;
    }

    public Task<List<TidalCollection>?> GetEditorialCollectionsAsync()
    {
        // Only this call upper-cases the country code. If CountryCode is null, the ?. gives null,
        // which concatenates as nothing, leaving a bare countryCode= parameter.
        var url = _editorialPath + "?countryCode=" + CountryCode?.ToUpper();
        return PerformRequestAsync<List<TidalCollection>?>(url);
    }

    /// <summary>
    /// Example: with section "genres", offset 20 and limit 10, this builds
    /// genres/{path}/artists?countryCode=..&amp;offset=20&amp;limit=10. The playlist, album and
    /// track methods below differ only in the item segment and result type.
    /// </summary>
    public Task<AppPagingResult<TidalArtist>> GetArtistsForEditorialAsync(string path, int offset = 0, int limit = 10,
        bool useRecursivePaging = false)
    {
        if (!string.IsNullOrEmpty(path))
        {
            var url = $"{_editorialPath}/{path}/artists?countryCode={CountryCode}&offset={offset}&limit={limit}";
            // Recursive paging also gets the page-size cap
            // TidalApiPageSizeLimits.MaxMoodsAndGenresItemsPageSize; otherwise a single page is
            // requested with the URL's own offset and limit.
            if (useRecursivePaging)
                return PerformRequestWithRecursivePagingAsync<TidalArtist>(url,
                    TidalApiPageSizeLimits.MaxMoodsAndGenresItemsPageSize);

            return PerformRequestWithPagingAsync<TidalArtist>(url);
        }

        // On a null or empty path no request is made, and the caller gets a completed task whose
        // result has FailedGettingContent set instead of an exception.
        _logger.Warn("No path, no artists. editorial=" + _editorialPath);
        return Task.FromResult(new AppPagingResult<TidalArtist> { FailedGettingContent = true });
    }

    public Task<AppPagingResult<TidalPlaylist>> GetPlaylistsForEditorialAsync(string path, int offset = 0,
        int limit = 10, bool useRecursivePaging = false)
    {
        if (!string.IsNullOrEmpty(path))
        {
            var url = $"{_editorialPath}/{path}/playlists?countryCode={CountryCode}&offset={offset}&limit={limit}";
            if (useRecursivePaging)
                return PerformRequestWithRecursivePagingAsync<TidalPlaylist>(url,
                    TidalApiPageSizeLimits.MaxMoodsAndGenresItemsPageSize);

            return PerformRequestWithPagingAsync<TidalPlaylist>(url);
        }

        _logger.Warn("No path, no playlists. editorial=" + _editorialPath);
        return Task.FromResult(new AppPagingResult<TidalPlaylist> { FailedGettingContent = true });
    }

    public Task<AppPagingResult<TidalAlbum>> GetAlbumsForEditorialAsync(string path, int offset = 0, int limit = 10,
        bool useRecursivePaging = false)
    {
        if (!string.IsNullOrEmpty(path))
        {
            var url = $"{_editorialPath}/{path}/albums?countryCode={CountryCode}&offset={offset}&limit={limit}";
            if (useRecursivePaging)
                return PerformRequestWithRecursivePagingAsync<TidalAlbum>(url,
                    TidalApiPageSizeLimits.MaxMoodsAndGenresItemsPageSize);

            return PerformRequestWithPagingAsync<TidalAlbum>(url);
        }

        _logger.Warn("No path, no albums. editorial=" + _editorialPath);
        return Task.FromResult(new AppPagingResult<TidalAlbum> { FailedGettingContent = true });
    }

    public Task<AppPagingResult<TidalTrack>> GetTracksForEditorialAsync(string path, int offset = 0, int limit = 10,
        bool useRecursivePaging = false)
    {
        if (!string.IsNullOrEmpty(path))
        {
            var url = $"{_editorialPath}/{path}/tracks?countryCode={CountryCode}&offset={offset}&limit={limit}";
            if (useRecursivePaging)
                return PerformRequestWithRecursivePagingAsync<TidalTrack>(url,
                    TidalApiPageSizeLimits.MaxMoodsAndGenresItemsPageSize);

            return PerformRequestWithPagingAsync<TidalTrack>(url);
        }

        _logger.Warn("No path, no tracks. editorial=" + _editorialPath);
        return Task.FromResult(new AppPagingResult<TidalTrack> { FailedGettingContent = true });
    }
}
