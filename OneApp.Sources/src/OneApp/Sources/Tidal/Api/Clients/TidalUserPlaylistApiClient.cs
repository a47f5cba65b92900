using OneApp.Logging;
using OneApp.Sources.Tidal.Access;
using OneApp.Sources.Tidal.Entities;
using OneApp.Core.Interfaces.Http;
using OneApp.Sources.Tidal.Utilities;

namespace OneApp.Sources.Tidal.Api.Clients;

/// <summary>
/// Represents a Tidal user playlists api client with methods for getting user playlists and methods for adding/removing tracks
/// from/to a playlist.
/// </summary>
public class TidalUserPlaylistApiClient : TidalApiClientBase
{
	private static readonly ILogger _logger = LoggerFactory.CreateLogger(nameof(TidalUserPlaylistApiClient));

	/// <summary>
	/// Constructs a Tidal user playlists api client with the specified HTTP request executor and identity.
	/// </summary>
	/// <param name="httpRequestExecutor">The HTTP request executor that will handle all HTTP requests and responses.</param>
	/// <param name="identity">The Tidal identity containing authentication information.</param>
	public TidalUserPlaylistApiClient(
		IHttpRequestExecutor httpRequestExecutor,
		ITidalIdentity identity)
		: base(httpRequestExecutor, identity)
	{
	}

	/// <summary>
	/// Gets a particular user's playlists.
	/// </summary>
	/// <param name="offset">Determines the index where the JSON segment you want to retrieve begins.</param>
	/// <param name="limit">Determines the maximum number of results returned in the response JSON segment.</param>
	/// <param name="useRecursivePaging">If true, recursive paging will be used to get all of the user's playlists.</param>
	/// <returns>A paging result containing a list of Tidal playlists for a particular user (<see cref="AppPagingResult{T}"/>).</returns>
	public Task<AppPagingResult<TidalPlaylist?>> GetUserPlaylistsAsync(int offset = 0, int limit = 10, bool useRecursivePaging = false)
	{
		// This returns only the user's own playlists; GetAllPlaylistsForUserAsync also includes
		// favourited ones.
		var url = $"users/{UserId}/playlists?countryCode={CountryCode}&offset={offset}&limit={limit}";
		if (useRecursivePaging)
		{
			// These methods return the task without awaiting it, so no async state machine is
			// added here.
			return PerformRequestWithRecursivePagingAsync<TidalPlaylist>(url, TidalApiPageSizeLimits.MaxUserPlaylistItemsPageSize);
		}

		return PerformRequestWithPagingAsync<TidalPlaylist>(url);
	}

	/// <summary>
	/// Gets both user playlists and favourite playlists for a particular user.
	/// </summary>
	/// <param name="offset">Determines the index where the JSON segment you want to retrieve begins.</param>
	/// <param name="limit">Determines the maximum number of results returned in the response JSON segment.</param>
	/// <param name="useRecursivePaging">If true, recursive paging will be used to get all of the user's playlists.</param>
	/// <returns>A paging result containing a list of Tidal playlists for a particular user (<see cref="AppPagingResult{T}"/>).</returns>
	public Task<AppPagingResult<TidalGenericPlaylist?>> GetAllPlaylistsForUserAsync(int offset = 0, int limit = 10, bool useRecursivePaging = false)
	{
		// Owned and favourited playlists come back together, hence the TidalGenericPlaylist item
		// type.
		var url = $"users/{UserId}/playlistsAndFavoritePlaylists?offset={offset}&limit={limit}&countryCode={CountryCode}";
		if (useRecursivePaging)
		{
			return PerformRequestWithRecursivePagingAsync<TidalGenericPlaylist>(url, TidalApiPageSizeLimits.MaxUserPlaylistItemsPageSize);
		}

		return PerformRequestWithPagingAsync<TidalGenericPlaylist>(url);
	}

	/// <summary>
	/// Add a track to a particular Tidal user's playlist.
	/// </summary>
	/// <param name="trackId">The ID of the track to add to the playlist.</param>
	/// <param name="playlistId">The ID of the playlist containing the track to add.</param>
	/// <returns>True if the track was added to the playlist, else false.</returns>
	public async Task<bool> AddTrackToUserPlaylistAsync(string trackId, string playlistId)
	{
		// The etag is fetched before the request is built and is passed with the post. Each add
		// therefore costs two requests: a metadata read, then the change.
		var etag = await GetEtagFromPlaylistMetadataAsync(playlistId);
		// toIndex=0 asks for the track at the start of the playlist. onArtifactNotFound=SKIP is
		// sent on every add.
		var url = $"playlists/{playlistId}/items?countryCode={CountryCode}&toIndex=0&onArtifactNotFound=SKIP";
		var postParameterValuePairs = new List<KeyValuePair<string, string>>
		{
			new("trackIds", trackId)
		};

		return await PerformPostRequestAsync(url, postParameterValuePairs, etag);
	}

	/// <summary>
	/// Remove a track at a specified index from a user's playlist.
	/// </summary>
	/// <param name="playlistId">The ID of the playlist containing the track to remove.</param>
	/// <param name="index">The index of the track to remove.</param>
	/// <returns>True if the track was removed from the playlist, else false.</returns>
	public async Task<bool> RemoveTrackWithIndexFromUserPlaylistAsync(string playlistId, string index)
	{
		// This uses the same etag-first order as adding. The index is the track's position in the
		// playlist, not a track ID.
		var etag = await GetEtagFromPlaylistMetadataAsync(playlistId);
		var url = $"playlists/{playlistId}/items/{index}?countryCode={CountryCode}";

		return await PerformDeleteRequestAsync(url, etag);
	}

	/// <summary>
	/// Creates a particular Tidal user a playlist.
	/// </summary>
	/// <param name="title">The Title that will be used for the created playlist.</param>
	/// <param name="description">The description that will be used for the created playlist.</param>
	/// <returns>The playlist details of the newly created playlist.</returns>
	public async Task<TidalPlaylist?> CreateUserPlaylistAsync(string title, string description)
	{
		var url = $"users/{UserId}/playlists?countryCode={CountryCode}";
		var postParameterValuePairs = new List<KeyValuePair<string, string>>
		{
			new("title", title),
			new("description", description)
		};

		// The request is built and posted directly, rather than through PerformPostRequestAsync,
		// so the response body comes back as the created playlist instead of a bool.
		var request = await CreatePostRequestAsync(url, postParameterValuePairs);

		return await HttpRequestExecutor.PostAsync<TidalPlaylist?>(request);
	}

	/// <summary>
	/// Saves the changes to a particular Tidal user's playlist.
	/// </summary>
	/// <param name="title">The Title to be used for the playlist.</param>
	/// <param name="description">The description to be used for the playlist.</param>
	/// <param name="playlistId">The ID of the playlist to save changes for.</param>
	/// <returns>True if the playlist was saved, else false.</returns>
	public async Task<bool> SaveUserPlaylistChangesAsync(string title, string description, string playlistId)
	{
		// Saving a playlist doesn't require the etag
		var url = $"playlists/{playlistId}";
		var postParameterValuePairs = new List<KeyValuePair<string, string>>
		{
			new("title", title),
			new("description", description)
		};

		// Title and description are always sent together in one form body.
		return await PerformPostRequestAsync(url, postParameterValuePairs);
	}

	/// <summary>
	/// Deletes a particular Tidal user's playlist.
	/// </summary>
	/// <param name="playlistId">The ID of the playlist to delete.</param>
	/// <returns>True if the playlist was deleted, else false.</returns>
	public async Task<bool> DeletePlaylistAsync(string playlistId)
	{
		// Deleting a playlist doesn't require the etag
		var url = $"playlists/{playlistId}?countryCode={CountryCode}";

		return await PerformDeleteRequestAsync(url);
	}

	/// <summary>
	/// Returns the etag captured from the metadata response, or an empty string if none was
	/// captured.
	/// </summary>
	private async Task<string> GetEtagFromPlaylistMetadataAsync(string playlistId)
	{
		// Getting playlist metadata - required to retrieve etag
		var newEtag = string.Empty;
		var url = $"playlists/{playlistId}?countryCode={CountryCode}";
		var request = await CreateRequestAsync(url);
		// The callback writes into the local newEtag while the request runs, so newEtag is only
		// meaningful after the await below.
		request.PostRequestExecutionStrategy = new TidalPostRequestExecutionStrategy(etag => newEtag = etag);
		var result = await HttpRequestExecutor.GetAsync<TidalPlaylist>(request);
		var errorMsg = "Failed to retrieve etag for playlist with Id - " + playlistId;
		// A null result is logged, not thrown. The method still returns whatever etag was
		// captured.
		if (result == null)
		{
			_logger.Error(errorMsg);
		}

		return newEtag;
	}
}
