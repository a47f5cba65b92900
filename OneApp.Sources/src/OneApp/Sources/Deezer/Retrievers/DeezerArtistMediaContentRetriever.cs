/*
 * Fetches an artist's top tracks, related artists and albums through the Deezer API client from
 * the base class, and wraps each returned item in the app's Deezer model type. Each method checks
 * the artist id first. A null or empty id logs an error and returns an empty list without calling
 * the API.
 */
using OneApp.Core.Models.Product.Playback.TrackInfo;
using OneApp.Logging;
using OneApp.Sources.Deezer.Api;
using OneApp.Sources.Deezer.Entities;
using OneApp.Sources.Deezer.Models;

namespace OneApp.Sources.Deezer.Retrievers;

public class DeezerArtistMediaContentRetriever: DeezerMediaContentRetrieverBase
{
    /// <summary>
    /// A single static logger is shared by all instances of this retriever.
    /// </summary>
    private static readonly ILogger _logger = LoggerFactory.CreateLogger(nameof(DeezerArtistMediaContentRetriever));

    public DeezerArtistMediaContentRetriever(Lazy<IDeezerApi> deezerApi) : base(deezerApi)
    {
    }

    public async Task<IEnumerable<AppTrack>> GetDeezerArtistTopTracksAsync(string deezerArtistId)
    {
        if (!string.IsNullOrEmpty(deezerArtistId))
        {
            var deezerTracks = await DeezerApi.Media.GetPagedListOfArtistTopTracksAsync(deezerArtistId);

            // ToList builds every wrapper now, so enumerating the result more than once does not
            // create new AppDeezerTrack objects each time.
            return deezerTracks.Select(x => new AppDeezerTrack(x)).ToList();
        }

        _logger.Error("Deezer artist top tracks - No artist id");
        return new List<AppTrack>();
    }

    public async Task<IEnumerable<AppArtist>> GetDeezerRelatedArtistsAsync(string deezerArtistId)
    {
        if (!string.IsNullOrEmpty(deezerArtistId))
        {
            var deezerArtists = await DeezerApi.Media.GetListOfRelatedArtistsAsync(deezerArtistId);

            return deezerArtists.Select(x => new AppDeezerArtist(x)).ToList();
        }

        _logger.Error("Deezer related artists - No artist id");
        // A List<AppDeezerArtist> can be returned as IEnumerable<AppArtist> because IEnumerable is
        // covariant.
        return new List<AppDeezerArtist>();
    }

    public async Task<IEnumerable<AppAlbum>> GetDeezerArtistAlbumsAsync(string deezerArtistId)
    {
        if (!string.IsNullOrEmpty(deezerArtistId))
        {
            var deezerAlbums = await DeezerApi.Media.GetListOfArtistAlbumsAsync(deezerArtistId);

            return deezerAlbums.Select(x => new AppDeezerAlbum(x)).ToList();
        }

        _logger.Error("Deezer artist albums - No artist id");
        return new List<AppDeezerAlbum>();
    }
}
