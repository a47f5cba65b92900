/*
 * Wraps Tidal API results in the app's models: the user's mixes become AppTidalMix and a mix's
 * items become AppTidalTrack.
 */
using OneApp.Core.Extensions;
using OneApp.Sources.Tidal.Api;
using OneApp.Sources.Tidal.Models;
using OneApp.Core.Models.Product.Playback.TrackInfo;
using OneApp.Sources.Tidal.Entities;
using OneApp.Logging;

namespace OneApp.Sources.Tidal.Retriever;

public class MixesMediaRetriever(
    Lazy<ITidalApi> tidalApi
) : TidalMediaContentRetrieverBase(tidalApi)
{
    public async Task<IEnumerable<AppTidalMix>> GetTidalMyMixesAsync()
    {
        // If the API returns null, an empty list is returned instead of null.
        return (await TidalApi.Mixes.GetMyMixesAsync())?.Select(x => new AppTidalMix(x))?.ToList() ?? new List<AppTidalMix>();
    }

    public async Task<IEnumerable<AppTrack>> GetTidalMixTracksAsync(string tidalMixId, bool useRecursivePaging = false)
    {
        if (!string.IsNullOrEmpty(tidalMixId))
        {
            // Starts at offset 0 with 50 items and passes useRecursivePaging through to the API.
            var tidalMixData = await TidalApi.Mixes.GetMixItemsAsync(tidalMixId, 0, 50, useRecursivePaging);

            return tidalMixData.Items.Select(x => new AppTidalTrack(x.Item)).ToList();
        }
        else
        {
            // A null or empty id skips the API call and yields an empty list.
            _logger.Warn("No tidal mixes");
            return new List<AppTidalTrack>();
        }
    }

    private static readonly ILogger _logger = LoggerFactory.CreateLogger("MixesMediaRetriever");
}
