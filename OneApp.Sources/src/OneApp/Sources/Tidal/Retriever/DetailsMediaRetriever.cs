using OneApp.Core.Extensions;
using OneApp.Core.Models.Product.Playback.TrackInfo;
using OneApp.Logging;
using OneApp.Sources.Tidal.Api;
using OneApp.Sources.Tidal.Constants;
using OneApp.Sources.Tidal.Entities;
using OneApp.Sources.Tidal.Models;
using OneApp.Sources.Tidal.Utilities;
using System;
using System.Collections.Generic;
using System.Linq;
using System.Net.Http;
using System.Net.Http.Headers;
using System.Runtime.CompilerServices;
using System.Threading.Tasks;
using Exception = System.Exception;

namespace OneApp.Sources.Tidal.Retriever;

/// <summary>
/// Retrieves details media content.
/// </summary>
public class DetailsMediaRetriever : TidalMediaContentRetrieverBase
{
    /// <summary>
    /// Fetches detail content for artists, playlists, tracks and albums, returning app models.
    /// </summary>
    private static readonly ILogger _logger = LoggerFactory.CreateLogger(nameof(DetailsMediaRetriever));

    public DetailsMediaRetriever(Lazy<ITidalApi> tidalApi) : base(tidalApi)
    {
        
    }
      
    /// <summary>
    /// Gets the artist singles as a collection with track information for these singles.
    /// </summary>
    /// <param name="artistId">The artist identifier.</param>
    /// <param name="useRecursivePaging">Whether to get paged content recursively</param>
    /// <returns>The artist singles.</returns>
    public async Task<IEnumerable<AppAlbum>> GetTidalArtistSinglesAsync(string artistId, bool useRecursivePaging = false)
    {
        if (!string.IsNullOrEmpty(artistId))
        {
            // The limit sets page size; with recursive paging more pages may be fetched.
            var singlesResult = await TidalApi.Details.Artist.GetSinglesByArtistAsync(artistId, offset: 0, limit: TidalApiPageSizeLimits.UnknownMaxItemsToRetrieve, useRecursivePaging);
            // The result is a lazy projection, so albums are built each time it is enumerated.
            return singlesResult.Items.Select(x => new AppTidalAlbum(x));
        }
        else
        {
            _logger.Warn("No tidal artistId to get artist singles");
            return new List<AppAlbum>();
        }       
    }

    /// <summary>
    /// Gets the artist compilations as a collection with track information for these compilations.
    /// </summary>
    /// <param name="artistId">The artist identifier.</param>
    /// <param name="useRecursivePaging">Whether to get paged content recursively</param>
    /// <param name="limit">The limit of items to retrieve</param>
    /// <returns>The artist compilations.</returns>
    public async Task<IEnumerable<AppAlbum>> GetTidalArtistCompilationsAsync(string artistId, bool useRecursivePaging = false, int limit = 10)
    {
        // Unlike the other artist lookups, the caller chooses the page size here.
        if (!string.IsNullOrEmpty(artistId))
        {
            var compilationsResult = await TidalApi.Details.Artist.GetCompilationsByArtistAsync(artistId, offset: 0, limit: limit, useRecursivePaging);
            return compilationsResult.Items.Select(x => new AppTidalAlbum(x));
        }
        else
        {
            _logger.Warn("No tidal artistId to get artist compilations");
            return new List<AppAlbum>();
        }
    }

    /// <summary>
    /// Gets the artist TopTracks as a collection with track information for these TopTracks.
    /// </summary>
    /// <param name="artistId">The artist identifier.</param>
    /// <param name="useRecursivePaging">Whether to get paged content recursively</param>
    /// <returns>The artist top tracks.</returns>
    public async Task<IEnumerable<AppTrack>> GetTidalArtistTopTracksAsync(string artistId, bool useRecursivePaging = false)
    {        
        if (!string.IsNullOrEmpty(artistId))
        {
            var topTracksResult = await TidalApi.Details.Artist.GetTopTracksOfArtistAsync(artistId, offset: 0, limit: TidalApiPageSizeLimits.UnknownMaxItemsToRetrieve, useRecursivePaging);
            return ConvertToAppTidalTracks(topTracksResult);
        }
        else
        {
            _logger.Warn("No tidal artistId to get artist top tracks");
            return new List<AppTidalTrack>();
        }
    }

    /// <summary>
    /// Gets the artist albums as a collection with track information for these albums.
    /// </summary>
    /// <param name="artistId">The artist identifier.</param>
    /// <param name="useRecursivePaging">Whether to get paged content recursively</param>
    /// <returns>The artist albums.</returns>
    public async Task<IEnumerable<AppAlbum>> GetTidalArtistAlbumsAsync(string artistId, bool useRecursivePaging = false)
    {
        if (!string.IsNullOrEmpty(artistId))
        {
            var albumsResult = await TidalApi.Details.Artist.GetAlbumsByArtistAsync(artistId, offset: 0, limit: TidalApiPageSizeLimits.UnknownMaxItemsToRetrieve, useRecursivePaging);
            return albumsResult.Items.Select(x => new AppTidalAlbum(x));
        }
        else
        {
            _logger.Warn("No tidal artistId to get artist albums");
            return new List<AppAlbum>();
        }
    }

    /// <summary>
    /// Gets the playlist tracks as a collection with track information for these tracks.
    /// </summary>
    /// <param name="tidalPlaylistId">The tidal playlist identifier.</param>
    /// <param name="useRecursivePaging">Whether to get paged content recursively</param>
    /// <returns>The playlist tracks.</returns>
    public async Task<IEnumerable<AppTrack>> GetTidalPlaylistTracksAsync(string tidalPlaylistId, bool useRecursivePaging = false)
    {
        if (!string.IsNullOrEmpty(tidalPlaylistId))
        {
            // Throws FormatException if the id is not a GUID; it is not caught here.
            var guidPlaylistId = new Guid(tidalPlaylistId);
            var playlistItemsResult = await TidalApi.Details.Playlist.GetPlaylistsTracksAsync(guidPlaylistId, offset: 0, limit: TidalApiPageSizeLimits.UnknownMaxItemsToRetrieve, useRecursivePaging);
            // Only track items are kept; the index is counted after filtering, so positions skip
            // removed non-track items.
            return playlistItemsResult.Items
                .Where(x => x.MediaType.Equals(TidalMediaTypeEnum.Track))
                .Select((x, index) => new AppTidalTrack(x.Item)
                {
                    PlaylistIndexIfAny = index
                })
                .ToList();
        }
        else
        {
            _logger.Warn("No tidal playlistId");
            return new List<AppTidalTrack>();
        }
    }
    /// <summary>
    /// Gets the track radio as a collection with track information.
    /// </summary>
    /// <param name="tidalTrackId">The tidal track identifier.</param>
    /// <param name="useRecursivePaging">Whether to get paged content recursively</param>
    /// <returns>The track radio tracks.</returns>
    public async Task<IEnumerable<AppTrack>> GetTidalTrackRadioAsync(string tidalTrackId, bool useRecursivePaging = false)
    {
        if (!string.IsNullOrEmpty(tidalTrackId))
        {
            var radioResult = await TidalApi.Details.Track.GetRadioFromTrackAsync(tidalTrackId, offset: 0, limit: TidalApiPageSizeLimits.UnknownMaxItemsToRetrieve, useRecursivePaging);
            return radioResult.Items
                .Select(x => new AppTidalTrack(x))
                .ToList();
        }
        else
        {
            _logger.Warn("No tidal radio found for track with ID " + tidalTrackId);
            return new List<AppTidalTrack>();
        }
    }
    /// <summary>
    /// Gets the track info for a track id.
    /// </summary>
    /// <param name="tidalTrackId">The tidal track identifier.</param>
    /// <returns>The track.</returns>
    public async Task<AppTrack> GetTidalTrackAsync(string tidalTrackId)
    {
        if (!string.IsNullOrEmpty(tidalTrackId))
        {
            var trackResult = await TidalApi.Details.Track.GetTrackAsync(tidalTrackId);
            return new AppTidalTrack(trackResult);
        }
        else
        {
            _logger.Warn("No tidal playlistId");
            return new AppTidalTrack();
        }
    }

    /// <summary>
    /// Gets the artist radio as a collection with track information.
    /// </summary>
    /// <param name="tidalArtistId">The tidal artist identifier.</param>
    /// <param name="useRecursivePaging">Whether to get paged content recursively</param>
    /// <returns>The artist radio tracks.</returns>
    public async Task<IEnumerable<AppTrack>> GetTidalArtistRadioAsync(string tidalArtistId, bool useRecursivePaging = false)
    {
        if (!string.IsNullOrEmpty(tidalArtistId))
        {
            var radioResult = await TidalApi.Details.Artist.GetArtistRadioAsync(tidalArtistId, offset: 0, limit: TidalApiPageSizeLimits.UnknownMaxItemsToRetrieve, useRecursivePaging);
            return radioResult.Items
                .Select(x => new AppTidalTrack(x))
                .ToList();
        }
        else
        {
            _logger.Warn("No tidal radio found for artist with ID " + tidalArtistId);
            return new List<AppTidalTrack>();
        }
    }

    /// <summary>
    /// Gets the artist info for an artist id.
    /// </summary>
    /// <param name="artistId">The tidal artist identifier.</param>
    /// <returns>The artist.</returns>
    public async Task<AppTidalArtist> GetTidalArtistAsync(string artistId)
    {
        if (!string.IsNullOrEmpty(artistId))
        {
            var artistResult = await TidalApi.Details.Artist.GetArtistAsync(artistId);
            return new AppTidalArtist(artistResult);
        }
        else
        {
            _logger.Warn("No tidal artist");
            return new AppTidalArtist();
        }
    }

    /// <summary>
    /// Gets the artist bio info for an artist id.
    /// </summary>
    /// <param name="artistId">The tidal artist identifier.</param>
    /// <returns>The artist bio.</returns>
    public async Task<AppArtistBio> GetTidalArtistBioAsync(string artistId)
    {
        if (!string.IsNullOrEmpty(artistId))
        {
            var artistBioResult = await TidalApi.Details.Artist.GetArtistBioAsync(artistId);
            return new AppArtistBio(artistBioResult);
        }
        else
        {
            _logger.Warn("No tidal mixes");
            return new AppArtistBio();
        }
    }

    /// <summary>
    /// Gets the album info for an album id.
    /// </summary>
    /// <param name="albumId">The tidal album identifier.</param>
    /// <returns>The album.</returns>
    public async Task<AppTidalAlbum> GetTidalAlbumAsync(string albumId)
    {
        if (string.IsNullOrEmpty(albumId))
        {
            _logger.Warn("No tidal album");
            return new AppTidalAlbum();
        }

        var albumResult = await TidalApi.Details.Album.GetAlbumAsync(albumId);
        return new AppTidalAlbum(albumResult);
    }

    /// <summary>
    /// Gets the album tracks as a collection with track information for these tracks.
    /// </summary>
    /// <param name="tidalAlbumId">The tidal album identifier.</param>
    /// <returns>The album tracks.</returns>
    public async Task<IEnumerable<AppTrack>> GetTidalAlbumTracksAsync(string tidalAlbumId)
    {
        // Empty or null ids return an empty list after a warning.
        if (!string.IsNullOrEmpty(tidalAlbumId))
        {
            var albumItemsResult = await TidalApi.Details.Album.GetAlbumItemsAsync(tidalAlbumId, offset: 0, limit: TidalApiPageSizeLimits.UnknownMaxItemsToRetrieve, useRecursivePaging: true);

            return albumItemsResult.Items
                .Select(x => new AppTidalTrack(x.Item))
                .ToList();
        }
        else
        {
            _logger.Warn("No tidal albumId");
            return new List<AppTidalTrack>();
        }
    }
}
