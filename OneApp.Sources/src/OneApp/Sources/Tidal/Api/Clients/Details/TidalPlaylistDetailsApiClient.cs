/*
 * Builds playlist request paths for the Tidal API, each carrying the CountryCode inherited from
 * the base client, and passes them to the base class's request helpers. Track listing uses either
 * plain paging or recursive paging capped by the playlist-items page-size limit. Details come back
 * wrapped in an AppTidalPlaylist, or as null when the request yields no playlist.
 */
using OneApp.Core.Interfaces.Http;
using OneApp.Sources.Tidal.Access;
using OneApp.Sources.Tidal.Api.Payloads.Responses;
using OneApp.Sources.Tidal.Entities;
using OneApp.Sources.Tidal.Models;
using OneApp.Sources.Tidal.Utilities;

namespace OneApp.Sources.Tidal.Api.Clients.Details;

public class TidalPlaylistDetailsApiClient(
	IHttpRequestExecutor httpRequestExecutor,
	ITidalIdentity identity) : TidalApiClientBase(httpRequestExecutor, identity)
{
    public Task<AppPagingResult<TidalTrackItem>> GetPlaylistsTracksAsync(Guid playlistId, int offset = 0, int limit = 10,
        bool useRecursivePaging = false)
    {
        var path = $"playlists/{playlistId}/items?countryCode={CountryCode}&offset={offset}&limit={limit}";

        // Offset and limit sit in the path for both branches; only the recursive variant also
        // receives a page-size cap.
        return useRecursivePaging
            ? PerformRequestWithRecursivePagingAsync<TidalTrackItem>(path, TidalApiPageSizeLimits.MaxPlaylistItemsPageSize)
            : PerformRequestWithPagingAsync<TidalTrackItem>(path);
    }

	public async Task<AppTidalPlaylist?> GetPlaylistsDetailsAsync(Guid playlistId)
	{
		var path = $"playlists/{playlistId}?countryCode={CountryCode}";

		var tidalPlaylist = await PerformRequestAsync<TidalPlaylist>(path);

		return tidalPlaylist == null ? null : new AppTidalPlaylist(tidalPlaylist);
	}
}
