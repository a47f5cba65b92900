/*
 * Loads the album list for one artist and wraps each album as AppDeezerAlbum. A null or empty id
 * is logged as a warning and returns an empty list without calling the API.
 */
using OneApp.Core.Models.Product.Playback.TrackInfo;
using OneApp.Logging;
using OneApp.Sources.Deezer.Api;
using OneApp.Sources.Deezer.Entities;
using OneApp.Sources.Deezer.Models;

namespace OneApp.Sources.Deezer.Retrievers;

public class DeezerDetailsMediaRetriever : DeezerMediaContentRetrieverBase
{
    private static readonly ILogger _logger = LoggerFactory.CreateLogger(nameof(DeezerDetailsMediaRetriever));

    public DeezerDetailsMediaRetriever(Lazy<IDeezerApi> deezerApi) : base(deezerApi) { }


    public async Task<IEnumerable<AppAlbum>> GetArtistAlbumsAsync(string artistId)
    {
        // Artist albums
        if (!string.IsNullOrEmpty(artistId))
        {
            var albums = await DeezerApi.Media.GetListOfArtistAlbumsAsync(artistId);

            return albums.Select(x => new AppDeezerAlbum(x)).ToList();
        }

        // This is logged as a warning, while the artist retriever logs the same case as an error.
        _logger.Warn("No artist id");
        return new List<AppAlbum>();
    }
}
