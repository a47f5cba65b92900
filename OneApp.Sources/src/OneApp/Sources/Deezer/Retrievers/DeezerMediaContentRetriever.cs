/*
 * Groups the per-area Deezer retrievers and also fetches the tracks behind a Deezer tracks URL.
 * Every sub-retriever gets the same Lazy API handle, so the client is resolved at most once and
 * only when some method first uses it.
 */
using OneApp.Core.Models.Product.Playback.TrackInfo;
using OneApp.Logging;
using OneApp.Sources.Deezer.Api;
using OneApp.Sources.Deezer.Models;

namespace OneApp.Sources.Deezer.Retrievers;

public class DeezerMediaContentRetriever
{
    private static readonly ILogger _logger = LoggerFactory.CreateLogger(nameof(DeezerMediaContentRetriever));
    private readonly Lazy<IDeezerApi> _deezerApi;

    public DeezerMediaContentRetriever(Lazy<IDeezerApi> deezerApi)
    {
        _deezerApi = deezerApi;
        // Passing the Lazy itself instead of its Value keeps the API client unresolved when these
        // retrievers are constructed.
        Favorites = new DeezerFavoritesMediaContentRetriever(deezerApi);
        Details = new DeezerDetailsMediaRetriever(deezerApi);
        Artists = new DeezerArtistMediaContentRetriever(deezerApi);
        Editorials = new EditorialsMediaRetriever(deezerApi);
    }

    public DeezerArtistMediaContentRetriever Artists { get; }
    public DeezerFavoritesMediaContentRetriever Favorites { get; }
    public DeezerDetailsMediaRetriever Details { get; }
    public EditorialsMediaRetriever Editorials { get; }
    protected IDeezerApi DeezerApi => _deezerApi.Value;

    public async Task<IEnumerable<AppTrack>> GetDeezerTracksAsync(string deezerTracksUrl)
    {
        if (!string.IsNullOrEmpty(deezerTracksUrl))
        {
            var deezerTracks = await DeezerApi.Media.GetPagedListOfTracksAsync(deezerTracksUrl);

            // A null result falls through to the same error log and empty list as a missing URL.
            if (deezerTracks != null)
            {

                return deezerTracks.Select(x => new AppDeezerTrack(x)).ToList();
            }
        }

        _logger.Error($"No deezer tracks url or fetching failed");
        return new List<AppDeezerTrack>();
    }

    /// <summary>
    /// Playlist tracks use the same URL-based fetch with no extra handling.
    /// </summary>
    public async Task<IEnumerable<AppTrack>> GetPlaylistTracksAsync(string deezerTracksUrl)
    {
        return await GetDeezerTracksAsync(deezerTracksUrl);
    }
}
