using OneApp.Logging;
using OneApp.Sources.Tidal.Access;
using OneApp.Sources.Tidal.Entities;
using OneApp.Core.Interfaces.Http;
using OneApp.Sources.Tidal.Utilities;

namespace OneApp.Sources.Tidal.Api.Clients;

/// <summary>
/// Represents a Tidal my collections api client with methods for getting My Collections playlists, albums and tracks and
/// adding and removing items from my collections.
/// </summary>
public class TidalMyCollectionsApiClient : TidalApiClientBase
{
	private static readonly ILogger _logger = LoggerFactory.CreateLogger(nameof(TidalMyCollectionsApiClient));

	/// <summary>
	/// These are the path segments that follow "favorites/" in GetUrl, so each must match the
	/// service's collection name exactly. GetUrl does not check them.
	/// </summary>
	private const string ArtistType = "artists";
	private const string AlbumType = "albums";
	private const string PlaylistType = "playlists";
	private const string TrackType = "tracks";

	/// <summary>
	/// Constructs a Tidal my collections api client with the specified HTTP request executor and identity.
	/// </summary>
	/// <param name="httpRequestExecutor">The HTTP request executor that will handle all HTTP requests and responses.</param>
	/// <param name="identity">The Tidal identity containing authentication information.</param>
	public TidalMyCollectionsApiClient(
		IHttpRequestExecutor httpRequestExecutor,
		ITidalIdentity identity)
		: base(httpRequestExecutor, identity)
	{
	}

	/// <summary>
	/// Gets the playlists in the user's My Collections.
	/// </summary>
	/// <param name="offset">Determines the index where the JSON segment you want to retrieve begins.</param>
	/// <param name="limit">Determines the maximum number of results returned in the response JSON segment.</param>
	/// <param name="useRecursivePaging">If true, recursive paging will be used to get all playlists in the My Collections.</param>
	/// <returns>A paging result containing a list of Tidal favourite playlists (<see cref="AppPagingResult{T}"/>).</returns>
	public async Task<AppPagingResult<TidalFavouriteItem<TidalPlaylist>?>> GetPlaylistsAsync(int offset = 0, int limit = 10, bool useRecursivePaging = false)
	{
		// Without a user ID the URL would have an empty user segment, so an empty paging result is
		// returned and no request is made.
		if (!HasUserId())
		{
			return new AppPagingResult<TidalFavouriteItem<TidalPlaylist>?>();
		}

		// The offset and limit go into the URL. Recursive mode also receives the collection
		// page-size maximum, while the plain request uses only what is in the URL.
		var url = GetUrl(PlaylistType, offset, limit);
		if (useRecursivePaging)
		{
			return await PerformRequestWithRecursivePagingAsync<TidalFavouriteItem<TidalPlaylist>>(url, TidalApiPageSizeLimits.MaxMyCollectionItemsPageSize);
		}

		return await PerformRequestWithPagingAsync<TidalFavouriteItem<TidalPlaylist>>(url);
	}

	/// <summary>
	/// Gets the albums in the user's My Collections.
	/// </summary>
	/// <param name="offset">Determines the index where the JSON segment you want to retrieve begins.</param>
	/// <param name="limit">Determines the maximum number of results returned in the response JSON segment.</param>
	/// <param name="useRecursivePaging">If true, recursive paging will be used to get all albums in the My Collections.</param>
	/// <returns>A paging result containing a list of Tidal favourite albums (<see cref="AppPagingResult{T}"/>).</returns>

	public async Task<AppPagingResult<TidalFavouriteItem<TidalAlbum>?>> GetAlbumsAsync(int offset = 0, int limit = 10, bool useRecursivePaging = false)
	{
		if (!HasUserId())
		{
			return new AppPagingResult<TidalFavouriteItem<TidalAlbum>?>();
		}

		var url = GetUrl(AlbumType, offset, limit);
		// This follows the same pattern as GetPlaylistsAsync; only the collection segment and the
		// item type differ.
		if (useRecursivePaging)
		{
			return await PerformRequestWithRecursivePagingAsync<TidalFavouriteItem<TidalAlbum>>(url, TidalApiPageSizeLimits.MaxMyCollectionItemsPageSize);
		}

		return await PerformRequestWithPagingAsync<TidalFavouriteItem<TidalAlbum>>(url);
	}

	/// <summary>
	/// Gets the tracks in the user's My Collections.
	/// </summary>
	/// <param name="offset">Determines the index where the JSON segment you want to retrieve begins.</param>
	/// <param name="limit">Determines the maximum number of results returned in the response JSON segment.</param>
	/// <param name="useRecursivePaging">If true, recursive paging will be used to get all tracks in the My Collections.</param>
	/// <returns>A paging result containing a list of Tidal favourite tracks (<see cref="AppPagingResult{T}"/>).</returns>
	public async Task<AppPagingResult<TidalFavouriteItem<TidalTrack>?>> GetTracksAsync(int offset = 0, int limit = 10, bool useRecursivePaging = false)
	{
		if (!HasUserId())
		{
			return new AppPagingResult<TidalFavouriteItem<TidalTrack>?>();
		}

		var url = GetUrl(TrackType, offset, limit);
		if (useRecursivePaging)
		{
			return await PerformRequestWithRecursivePagingAsync<TidalFavouriteItem<TidalTrack>>(url, TidalApiPageSizeLimits.MaxMyCollectionItemsPageSize);
		}

		return await PerformRequestWithPagingAsync<TidalFavouriteItem<TidalTrack>>(url);
	}

	/// <summary>
	/// Gets the artists in the user's My Collections.
	/// </summary>
	/// <param name="offset">Determines the index where the JSON segment you want to retrieve begins.</param>
	/// <param name="limit">Determines the maximum number of results returned in the response JSON segment.</param>
	/// <param name="useRecursivePaging">If true, recursive paging will be used to get all artists in the My Collections.</param>
	/// <returns>A paging result containing a list of Tidal favourite artists (<see cref="AppPagingResult{T}"/>).</returns>
	public async Task<AppPagingResult<TidalFavouriteItem<TidalArtist>?>> GetArtistsAsync(int offset = 0, int limit = 10, bool useRecursivePaging = false)
	{
		if (!HasUserId())
		{
			return new AppPagingResult<TidalFavouriteItem<TidalArtist>?>();
		}

		var url = GetUrl(ArtistType, offset, limit);
		if (useRecursivePaging)
		{
			return await PerformRequestWithRecursivePagingAsync<TidalFavouriteItem<TidalArtist>>(url, TidalApiPageSizeLimits.MaxMyCollectionItemsPageSize);
		}

		return await PerformRequestWithPagingAsync<TidalFavouriteItem<TidalArtist>>(url);
	}

	/// <summary>
	/// Gets the user's favourite items.
	/// </summary>
	/// <returns>A favourite items collection containing a list of Tidal favourite items (<see cref="TidalFavouriteItemsCollections"/>).</returns>
	public async Task<TidalFavouriteItemsCollections?> GetFavouriteItemsAsync()
	{
		// An empty collections object is returned rather than null, so callers get no IDs when the
		// user is unknown.
		if (!HasUserId())
		{
			return new TidalFavouriteItemsCollections();
		}

		// This endpoint takes no order, paging or country parameters, so it is a single request
		// with no paging.
		var url = $"users/{UserId}/favorites/ids";

		return await PerformRequestAsync<TidalFavouriteItemsCollections>(url);
	}

	/// <summary>
	/// Add an album to a Tidal user's My Collections folder.
	/// </summary>
	/// <param name="albumId">The ID of the album to add.</param>
	/// <returns>True if the album was added to the playlist, else false.</returns>
	public async Task<bool> AddAlbumToFavoritesAsync(string albumId)
	{
		// The ID goes in the form body, not the URL. Each favourite type uses its own field name:
		// albumIds, artistIds, uuids or trackIds.
		var url = $"users/{UserId}/favorites/albums?countryCode={CountryCode}";
		var postParameterValuePairs = new List<KeyValuePair<string, string>>
		{
			new("albumIds", albumId)
		};

		return await PerformPostRequestAsync(url, postParameterValuePairs);
	}

	/// <summary>
	/// Add an artist to Tidal user's My Collections folder.
	/// </summary>
	/// <param name="artistId">The ID of the artist to add.</param>
	/// <returns>True if the artist was added to the playlist, else false.</returns>
	public async Task<bool> AddArtistToFavoritesAsync(string artistId)
	{
		var url = $"users/{UserId}/favorites/artists?countryCode={CountryCode}";
		var postParameterValuePairs = new List<KeyValuePair<string, string>>
		{
			new("artistIds", artistId)
		};

		return await PerformPostRequestAsync(url, postParameterValuePairs);
	}

	/// <summary>
	/// Add a playlist to Tidal user's My Collections folder.
	/// </summary>
	/// <param name="playlistId">The ID of the playlist to add.</param>
	/// <returns>True if the playlist was added to the playlist, else false.</returns>

	public async Task<bool> AddPlaylistToFavoritesAsync(string playlistId)
	{
		// Playlists are identified by UUID, so the form field is "uuids" rather than a name ending
		// in "Ids".
		var url = $"users/{UserId}/favorites/playlists?countryCode={CountryCode}";
		var postParameterValuePairs = new List<KeyValuePair<string, string>>
		{
			new("uuids", playlistId)
		};

		return await PerformPostRequestAsync(url, postParameterValuePairs);
	}

	/// <summary>
	/// Add a track to Tidal user's My Collections folder.
	/// </summary>
	/// <param name="trackId">The ID of the track to add.</param>
	/// <returns>True if the track was added to the playlist, else false.</returns>
	public async Task<bool> AddTrackToFavoritesAsync(string trackId)
	{
		var url = $"users/{UserId}/favorites/tracks?countryCode={CountryCode}";
		var postParameterValuePairs = new List<KeyValuePair<string, string>>
		{
			new("trackIds", trackId)
		};

		return await PerformPostRequestAsync(url, postParameterValuePairs);
	}

	/// <summary>
	/// Remove an album from Tidal user's My Collections folder.
	/// </summary>
	/// <param name="albumId">The ID of the album to remove.</param>
	/// <returns>True if the album was removed from the playlist, else false.</returns>
	public async Task<bool> RemoveAlbumFromFavoritesAsync(string albumId)
	{
		// Removal puts the ID in the path and, unlike the add methods, sends no country code.
		var url = $"users/{UserId}/favorites/albums/{albumId}";

		return await PerformDeleteRequestAsync(url);
	}

	/// <summary>
	/// Remove a playlist from Tidal user's My Collections folder.
	/// </summary>
	/// <param name="playlistId">The ID of the playlist to remove.</param>
	/// <returns>True if the playlist was removed from the playlist, else false.</returns>
	public async Task<bool> RemovePlaylistFromFavoriteAsync(string playlistId)
	{
		var url = $"users/{UserId}/favorites/playlists/{playlistId}";

		return await PerformDeleteRequestAsync(url);
	}

	/// <summary>
	/// Remove a track from Tidal user's My Collections folder.
	/// </summary>
	/// <param name="trackId">The ID of the track to remove.</param>
	/// <returns>True if the track was removed from the playlist, else false.</returns>
	public async Task<bool> RemoveTracksFromFavoritesAsync(string trackId)
	{
		var url = $"users/{UserId}/favorites/tracks/{trackId}";

		return await PerformDeleteRequestAsync(url);
	}

	/// <summary>
	/// Remove an artist from Tidal user's My Collections folder.
	/// </summary>
	/// <param name="artistId">The ID of the artist to remove.</param>
	/// <returns>True if the artist was removed from the playlist, else false.</returns>
	public async Task<bool> RemoveArtistsFromFavoritesAsync(string artistId)
	{
		var url = $"users/{UserId}/favorites/artists/{artistId}";

		return await PerformDeleteRequestAsync(url);
	}

	/// <summary>
	/// Example: GetUrl("tracks", 20, 10) gives
	/// users/{UserId}/favorites/tracks?order=NAME&amp;countryCode=...&amp;offset=20&amp;limit=10.
	/// Because order=NAME is sent on every page, consecutive offsets share one sort order.
	/// </summary>
	private string GetUrl(string myCollectionType, int offset = 0, int limit = 10)
	{
		return $"users/{UserId}/favorites/{myCollectionType}?order=NAME&countryCode={CountryCode}&offset={offset}&limit={limit}";
	}

	/// <summary>
	/// Returns false for a null or empty UserId. When a debugger is attached it also breaks here so
	/// a missing user ID is noticed; otherwise it only returns false.
	/// </summary>
	private bool HasUserId()
	{
		bool result = !string.IsNullOrEmpty(UserId);
		if (!result)
		{
			if (System.Diagnostics.Debugger.IsAttached)
			{
				System.Diagnostics.Debugger.Break();
			}
		}

		return result;
	}
}
