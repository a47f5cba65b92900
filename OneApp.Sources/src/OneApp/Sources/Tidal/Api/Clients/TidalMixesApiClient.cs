/*
 * Fetches the current user's daily track mixes and the items of a single mix, building relative
 * URLs that carry the country code and passing them to the base class's request helpers. The mix
 * list is returned as an empty list rather than null.
 */
using OneApp.Core.Interfaces.Http;
using OneApp.Sources.Tidal.Access;
using OneApp.Sources.Tidal.Entities;

namespace OneApp.Sources.Tidal.Api.Clients;

public class TidalMixesApiClient : TidalApiClientBase
{
    public TidalMixesApiClient(IHttpRequestExecutor httpRequestExecutor, ITidalIdentity identity) 
        : base(httpRequestExecutor, identity)
    {
    }

    public async Task<List<TidalMix>> GetMyMixesAsync()
    {
        var relativeUrl = $"mixes/daily/track?countryCode={CountryCode}";
        var result = await PerformRequestAsync<List<TidalMix>>(relativeUrl);
        // A null result becomes an empty list, so callers can enumerate without checking.
        return result ?? new List<TidalMix>();
    }

    public Task<AppPagingResult<TidalMixItem>> GetMixItemsAsync(string mixId, int offset = 0, int limit = 50, bool useRecursivePaging = false)
    {
        var relativeUrl = $"mixes/{mixId}/items?countryCode={CountryCode}&limit={limit}&offset={offset}";
        // Both branches start from the same URL, with offset and limit already set; the flag only
        // chooses which paging helper the base class runs.
        if (useRecursivePaging)
        {
            return PerformRequestWithRecursivePagingAsync<TidalMixItem>(relativeUrl, 50, "");
        }
        return PerformRequestWithPagingAsync<TidalMixItem>(relativeUrl, "");
    }
}
