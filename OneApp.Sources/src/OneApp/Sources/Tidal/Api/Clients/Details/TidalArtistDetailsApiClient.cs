using OneApp.Sources.Tidal.Access;
using OneApp.Sources.Tidal.Entities;
using OneApp.Core.Interfaces.Http;
using OneApp.Sources.Tidal.Utilities;

namespace OneApp.Sources.Tidal.Api.Clients.Details;

/// <summary>
/// Represents a Tidal artist details client with methods for getting Tidal artist data.
/// </summary>
public class TidalArtistDetailsApiClient : TidalApiClientBase
{
	/// <summary>
	/// Constructs a Tidal artist details client with the specified HTTP request executor and identity.
	/// </summary>
	/// <param name="httpRequestExecutor">The HTTP request executor that will handle all HTTP requests and responses.</param>
	/// <param name="identity">The Tidal identity containing authentication information.</param>
	public TidalArtistDetailsApiClient(IHttpRequestExecutor httpRequestExecutor, ITidalIdentity identity)
	: base(httpRequestExecutor, identity)
	{
	}

	/// <summary>
	/// Gets an artist by their ID.
	/// </summary>
	/// <param name="artistId">The ID of the artist to get data for.</param>
	/// <returns>Artist data for a particular artist (<see cref="TidalArtist"/>).</returns>
	public Task<TidalArtist?> GetArtistAsync(string artistId)
	{
		var url = $"artists/{artistId}?countryCode={CountryCode}";

		return PerformRequestAsync<TidalArtist>(url);
	}

	/// <summary>
	/// Gets bio for a particular artist.
	/// </summary>
	/// <param name="artistId">The ID of the artist to get bio for.</param>
	/// <returns>Bio data for a particular artist (<see cref="TidalArtistBio"/>).</returns>
	public Task<TidalArtistBio?> GetArtistBioAsync(string artistId)
	{
		// CountryCode is upper-cased here. The ?. means a null code produces an empty query value
		// instead of throwing.
		var url = $"artists/{artistId}/bio?countryCode={CountryCode?.ToUpper()}";

		return PerformRequestAsync<TidalArtistBio>(url);
	}

	/// <summary>
	/// Gets singles by a particular artist.
	/// </summary>
	/// <param name="artistId">The ID of the artist to get singles for.</param>
	/// <param name="offset">The index of the item to start loading from.</param>
	/// <param name="limit">The amount of items to load at any one time.</param>
	/// <param name="useRecursivePaging">If true, recursive paging will be used to get all of the artist's albums.</param>
	/// <returns>A paging result containing a list of Tidal albums (<see cref="AppPagingResult{T}"/>).</returns>
	public Task<AppPagingResult<TidalAlbum?>> GetSinglesByArtistAsync(string artistId, int offset = 0, int limit = 10, bool useRecursivePaging = false)
	{
		// filter=EPSANDSINGLES narrows the same albums endpoint used by GetAlbumsByArtistAsync.
		// All three album methods share MaxArtistAlbumItemsPageSize for recursive paging.
		var url = $"artists/{artistId}/albums?filter=EPSANDSINGLES&countryCode={CountryCode?.ToUpper()}&offset={offset}&limit={limit}";
		if (useRecursivePaging)
		{
			return PerformRequestWithRecursivePagingAsync<TidalAlbum>(url, TidalApiPageSizeLimits.MaxArtistAlbumItemsPageSize);
		}
		else
		{
			return PerformRequestWithPagingAsync<TidalAlbum>(url);
		}
	}

	/// <summary>
	/// Gets compilations by a particular artist.
	/// </summary>
	/// <param name="artistId">The ID of the artist to get compilations for.</param>
	/// <param name="offset">The index of the item to start loading from.</param>
	/// <param name="limit">The amount of items to load at any one time.</param>
	/// <param name="useRecursivePaging">If true, recursive paging will be used to get all of the artist's albums.</param>
	/// <returns>A paging result containing a list of Tidal albums (<see cref="AppPagingResult{T}"/>).</returns>
	public Task<AppPagingResult<TidalAlbum?>> GetCompilationsByArtistAsync(string artistId, int offset = 0, int limit = 10, bool useRecursivePaging = false)
	{
		// This is the same endpoint as the singles request, narrowed with filter=COMPILATIONS
		// instead.
		var url = $"artists/{artistId}/albums?filter=COMPILATIONS&countryCode={CountryCode?.ToUpper()}&offset={offset}&limit={limit}";
		if (useRecursivePaging)
		{
			return PerformRequestWithRecursivePagingAsync<TidalAlbum>(url, TidalApiPageSizeLimits.MaxArtistAlbumItemsPageSize);
		}
		else
		{
			return PerformRequestWithPagingAsync<TidalAlbum>(url);
		}
	}

	/// <summary>
	/// Gets albums by a particular artist.
	/// </summary>
	/// <param name="artistId">The ID of the artist to get albums for.</param>
	/// <param name="offset">The index of the item to start loading from.</param>
	/// <param name="limit">The amount of items to load at any one time.</param>
	/// <param name="useRecursivePaging">If true, recursive paging will be used to get all of the artist's albums.</param>
	/// <returns>A paging result containing a list of Tidal albums (<see cref="AppPagingResult{T}"/>).</returns>
	public Task<AppPagingResult<TidalAlbum?>> GetAlbumsByArtistAsync(string artistId, int offset = 0, int limit = 10, bool useRecursivePaging = false)
	{
		// With no filter parameter, the service's default album set is returned.
		var url = $"artists/{artistId}/albums?countryCode={CountryCode?.ToUpper()}&offset={offset}&limit={limit}";
		if (useRecursivePaging)
		{
			return PerformRequestWithRecursivePagingAsync<TidalAlbum>(url, TidalApiPageSizeLimits.MaxArtistAlbumItemsPageSize);
		}
		else
		{
			return PerformRequestWithPagingAsync<TidalAlbum>(url);
		}
	}

	/// <summary>
	/// Gets popular tracks by a particular artist.
	/// </summary>
	/// <param name="artistId">The ID of the artist to get tracks for</param>
	/// <param name="offset">The index of the item to start loading from.</param>
	/// <param name="limit">The amount of items to load at any one time.</param>
	/// <param name="useRecursivePaging">If true, recursive paging will be used to get all of the artist's top tracks.</param>
	/// <returns>A paging result containing a list of Tidal tracks (<see cref="AppPagingResult{T}"/>).</returns>
	public Task<AppPagingResult<TidalTrack?>> GetTopTracksOfArtistAsync(string artistId, int offset = 0, int limit = 10, bool useRecursivePaging = false)
	{
		// The country code is not upper-cased for top tracks, related artists or radio, unlike the
		// bio and album requests.
		var url = $"artists/{artistId}/toptracks?countryCode={CountryCode}&offset={offset}&limit={limit}";
		if (useRecursivePaging)
		{
			// Maximum page size (limit) is 50 for top track results.
			return PerformRequestWithRecursivePagingAsync<TidalTrack>(url, 50);
		}
		else
		{
			return PerformRequestWithPagingAsync<TidalTrack>(url);
		}
	}

	/// <summary>
	/// Gets related artists to a particular artist.
	/// </summary>
	/// <param name="artistId">The ID of the artist to get related artists for</param>
	/// <param name="offset">The index of the item to start loading from.</param>
	/// <param name="limit">The amount of items to load at any one time.</param>
	/// <returns>A paging result containing a list of Tidal artists (<see cref="AppPagingResult{T}"/>).</returns>
	public Task<AppPagingResult<TidalArtist?>> GetRelatedArtistsAsync(string artistId, int offset = 0, int limit = 10)
	{
		// There is no recursive option here; only the given offset and limit decide the page.
		var url = $"artists/{artistId}/related?countryCode={CountryCode}&offset={offset}&limit={limit}";

		return PerformRequestWithPagingAsync<TidalArtist>(url);
	}

	/// <summary>
	/// Gets artist radio to a particular artist.
	/// </summary>
	/// <param name="artistId">The ID of the artist to get related tracks for</param>
	/// <param name="offset">The index of the item to start loading from.</param>
	/// <param name="limit">The amount of items to load at any one time.</param>
	/// <param name="useRecursivePaging">If true, recursive paging will be used to get all of the artists radio tracks.</param>
	/// <returns>A paging result containing a list of Tidal tracks (<see cref="AppPagingResult{T}"/>).</returns>
	public Task<AppPagingResult<TidalTrack?>> GetArtistRadioAsync(string artistId, int offset = 0, int limit = 10, bool useRecursivePaging = false)
	{
		// Radio uses its own page-size constant rather than the fixed 50 used for top tracks.
		var url = $"artists/{artistId}/radio?countryCode={CountryCode}&offset={offset}&limit={limit}";
		if (useRecursivePaging)
		{
			return PerformRequestWithRecursivePagingAsync<TidalTrack>(url, TidalApiPageSizeLimits.MaxArtistRadioItemsPageSize);
		}
		else
		{
			return PerformRequestWithPagingAsync<TidalTrack>(url);
		}
	}
}
