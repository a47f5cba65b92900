using OneApp.Sources.Tidal.Access;
using OneApp.Sources.Tidal.Entities;
using OneApp.Core.Interfaces.Http;
using OneApp.Sources.Tidal.Utilities;

namespace OneApp.Sources.Tidal.Api.Clients.Details;

/// <summary>
/// Represents a Tidal album details api client with methods for getting Tidal albums.
/// </summary>
public class TidalAlbumDetailsApiClient : TidalApiClientBase
{
	/// <summary>
	/// Constructs a Tidal album details api client with the specified HTTP request executor and identity.
	/// </summary>
	/// <param name="httpRequestExecutor">The HTTP request executor that will handle all HTTP requests and responses.</param>
	/// <param name="identity">The Tidal identity containing authentication information.</param>
	public TidalAlbumDetailsApiClient(IHttpRequestExecutor httpRequestExecutor, ITidalIdentity identity)
	: base(httpRequestExecutor, identity)
	{
	}

	/// <summary>
	/// Gets details for an album.
	/// </summary>
	/// <param name="albumId">The ID of the album to get details for.</param>
	/// <returns>The details for an album (<see cref="TidalAlbum"/>).</returns>
	public Task<TidalAlbum?> GetAlbumAsync(string albumId)
	{
		// The country code is sent unchanged here, while the artist bio and artist album requests
		// upper-case it.
		var url = $"albums/{albumId}?countryCode={CountryCode}";

		return PerformRequestAsync<TidalAlbum>(url);
	}

	/// <summary>
	/// Gets all tracks for an album.
	/// </summary>
	/// <param name="albumId">The ID of the album to get details for.</param>
	/// <param name="offset">The index of the item to start loading from.</param>
	/// <param name="limit">The amount of items to load at any one time.</param>
	/// <param name="useRecursivePaging">If true, recursive paging will be used to get each of the album items.</param>
	/// <returns>A paging result containing a list of Tidal track items (<see cref="AppPagingResult{T}"/>).</returns>
	public Task<AppPagingResult<TidalTrackItem?>> GetAlbumItemsAsync(string albumId, int offset = 0, int limit = 10, bool useRecursivePaging = false)
	{
		// Offset and limit go into the URL. Recursive mode also gets the album page-size maximum
		// from TidalApiPageSizeLimits.
		var url = $"albums/{albumId}/items?countryCode={CountryCode}&offset={offset}&limit={limit}";
		if (useRecursivePaging)
		{
			return PerformRequestWithRecursivePagingAsync<TidalTrackItem>(url, TidalApiPageSizeLimits.MaxAlbumItemsPageSize);
		}
		else
		{
			return PerformRequestWithPagingAsync<TidalTrackItem>(url);
		}
	}

	/// <summary>
	/// Gets similar albums to a particular album.
	/// </summary>
	/// <param name="albumId">The ID of the album to get similar albums for.</param>
	/// <param name="offset">The index of the item to start loading from.</param>
	/// <param name="limit">The amount of items to load at any one time.</param>
	/// <returns>A paging result containing a list of Tidal albums (<see cref="AppPagingResult{T}"/>).</returns>
	public Task<AppPagingResult<TidalAlbum?>> GetSimilarAlbumsAsync(string albumId, int offset = 0, int limit = 10)
	{
		// Similar albums has no recursive option; callers page by changing the offset.
		var url = $"albums/{albumId}/similar?countryCode={CountryCode}&offset={offset}&limit={limit}";

		return PerformRequestWithPagingAsync<TidalAlbum>(url);
	}
}
