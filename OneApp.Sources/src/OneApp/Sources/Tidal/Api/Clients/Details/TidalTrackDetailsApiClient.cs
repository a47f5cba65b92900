/*
 * Wraps three Tidal track endpoints: a single-track lookup, a radio list seeded from a track, and
 * track recommendations. Each builds a path with the inherited CountryCode and delegates to a base
 * class helper; only the radio call offers recursive paging, capped by the track-radio page-size
 * limit.
 */
using OneApp.Core.Interfaces.Http;
using OneApp.Sources.Tidal.Access;
using OneApp.Sources.Tidal.Entities;
using OneApp.Sources.Tidal.Utilities;

namespace OneApp.Sources.Tidal.Api.Clients.Details;

public class TidalTrackDetailsApiClient(
	IHttpRequestExecutor httpRequestExecutor,
	ITidalIdentity identity) : TidalApiClientBase(httpRequestExecutor, identity)
{
	public Task<TidalTrack?> GetTrackAsync(string trackId)
	{
		var path = "tracks/" + trackId + "?countryCode=" + CountryCode;

		return PerformRequestAsync<TidalTrack>(path);
	}

	public Task<AppPagingResult<TidalTrack>?> GetRadioFromTrackAsync(string trackId, int offset = 0, int limit = 10,
		bool useRecursivePaging = false)
	{
        var path = $"tracks/{trackId}/radio?countryCode={CountryCode}&offset={offset}&limit={limit}";

        return useRecursivePaging
            ? PerformRequestWithRecursivePagingAsync<TidalTrack>(path, TidalApiPageSizeLimits.MaxTrackRadioItemsPageSize)
            : PerformRequestWithPagingAsync<TidalTrack>(path);
    }

	/// <summary>
	/// Always fetches a single page through plain paging; for example offset 10 with limit 10 asks
	/// for the items starting at position 10.
	/// </summary>
	public Task<AppPagingResult<TidalTrack>?> GetTrackRecommendationsAsync(string trackId, int offset = 0, int limit = 10)
    {
        var path = $"tracks/{trackId}/recommendations?countryCode={CountryCode}&offset={offset}&limit={limit}";

        return PerformRequestWithPagingAsync<TidalTrack>(path);
    }
}
