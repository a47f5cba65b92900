using OneApp.Sources.Tidal.Api;
using OneApp.Sources.Tidal.Models;
using OneApp.Sources.Tidal.Utilities;
using System;
using System.Collections.Generic;
using System.Threading.Tasks;

namespace OneApp.Sources.Tidal.Retriever;

/// <summary>
/// Retrieves editorials media content.
/// </summary>
public class EditorialsMediaRetriever : TidalMediaContentRetrieverBase
{
    /// <summary>
    /// Fetches editorial lists for moods, genres, featured and rising; none check their id or path
    /// before calling the API.
    /// </summary>
    public EditorialsMediaRetriever(Lazy<ITidalApi> tidalApi) : base(tidalApi)
    {

    }

    #region Moods

    /// <summary>
    /// Gets the Tidal editorial content playlists for specified mood id.
    /// </summary>
    /// <param name="mood">The mood.</param>
    /// <param name="useRecursivePaging">Whether to get paged content recursively</param>
    /// <returns>The playlists.</returns>
    public async Task<IEnumerable<AppTidalPlaylist>> GetTidalMoodPlaylistsAsync(string mood, bool useRecursivePaging = false)
    {
        var editorialItems = await TidalApi.Editorials.Moods.GetPlaylistsForEditorialAsync(mood, offset: 0, limit: TidalApiPageSizeLimits.UnknownMaxItemsToRetrieve, useRecursivePaging);
        return ConvertToAppTidalPlaylists(editorialItems);
    }

    /// <summary>
    /// Gets the Tidal editorial content artists for specified mood id.
    /// </summary>
    /// <param name="mood">The mood.</param>
    /// <param name="useRecursivePaging">Whether to get paged content recursively</param>
    /// <returns>The artists.</returns>
    public async Task<IEnumerable<AppTidalArtist>> GetTidalMoodArtistsAsync(string mood, bool useRecursivePaging = false)
    {
        var editorialItems = await TidalApi.Editorials.Moods.GetArtistsForEditorialAsync(mood, offset: 0, limit: TidalApiPageSizeLimits.UnknownMaxItemsToRetrieve, useRecursivePaging);
        return ConvertToAppTidalArtists(editorialItems);
    }

    /// <summary>
    /// Gets the Tidal editorial content albums for specified mood id.
    /// </summary>
    /// <param name="mood">The mood.</param>
    /// <param name="useRecursivePaging">Whether to get paged content recursively</param>
    /// <returns>The albums.</returns>
    public async Task<IEnumerable<AppTidalAlbum>> GetTidalMoodAlbumsAsync(string mood, bool useRecursivePaging = false)
    {
        var editorialItems = await TidalApi.Editorials.Moods.GetAlbumsForEditorialAsync(mood, offset: 0, limit: TidalApiPageSizeLimits.UnknownMaxItemsToRetrieve, useRecursivePaging);
        return ConvertToAppTidalAlbums(editorialItems);
    }

    /// <summary>
    /// Gets the Tidal editorial content tracks for specified mood id.
    /// </summary>
    /// <param name="mood">The mood.</param>
    /// <param name="useRecursivePaging">Whether to get paged content recursively</param>
    /// <returns>The tracks.</returns>
    public async Task<IEnumerable<AppTidalTrack>> GetTidalMoodTracksAsync(string mood, bool useRecursivePaging = false)
    {
        var editorialItems = await TidalApi.Editorials.Moods.GetTracksForEditorialAsync(mood, offset: 0, limit: TidalApiPageSizeLimits.UnknownMaxItemsToRetrieve, useRecursivePaging);
        return ConvertToAppTidalTracks(editorialItems);
    }

    #endregion

    #region Genres

    /// <summary>
    /// Gets the Tidal editorial content playlists for specified genre id.
    /// </summary>
    /// <param name="genre">The genre.</param>
    /// <param name="useRecursivePaging">Whether to get paged content recursively</param>
    /// <returns>The playlists.</returns>
    public async Task<IEnumerable<AppTidalPlaylist>> GetTidalGenrePlaylistsAsync(string genre, bool useRecursivePaging = false)
    {
        var editorialItems = await TidalApi.Editorials.Genres.GetPlaylistsForEditorialAsync(genre, offset: 0, limit: TidalApiPageSizeLimits.UnknownMaxItemsToRetrieve, useRecursivePaging);
        return ConvertToAppTidalPlaylists(editorialItems);
    }

    /// <summary>
    /// Gets the Tidal editorial content artists for specified genre id.
    /// </summary>
    /// <param name="genre">The genre.</param>
    /// <param name="useRecursivePaging">Whether to get paged content recursively</param>
    /// <returns>The artists.</returns>
    public async Task<IEnumerable<AppTidalArtist>> GetTidalGenreArtistsAsync(string genre, bool useRecursivePaging = false)
    {
        var editorialItems = await TidalApi.Editorials.Genres.GetArtistsForEditorialAsync(genre, offset: 0, limit: TidalApiPageSizeLimits.UnknownMaxItemsToRetrieve, useRecursivePaging);
        return ConvertToAppTidalArtists(editorialItems);
    }

    /// <summary>
    /// Gets the Tidal editorial content albums for specified genre id.
    /// </summary>
    /// <param name="genre">The genre.</param>
    /// <param name="useRecursivePaging">Whether to get paged content recursively</param>
    /// <returns>The albums.</returns>
    public async Task<IEnumerable<AppTidalAlbum>> GetTidalGenreAlbumsAsync(string genre, bool useRecursivePaging = false)
    {
        var editorialItems = await TidalApi.Editorials.Genres.GetAlbumsForEditorialAsync(genre, offset: 0, limit: TidalApiPageSizeLimits.UnknownMaxItemsToRetrieve, useRecursivePaging);
        return ConvertToAppTidalAlbums(editorialItems);
    }

    /// <summary>
    /// Gets the Tidal editorial content tracks for specified genre id.
    /// </summary>
    /// <param name="genre">The genre.</param>
    /// <param name="useRecursivePaging">Whether to get paged content recursively</param>
    /// <returns>The tracks.</returns>
    public async Task<IEnumerable<AppTidalTrack>> GetTidalGenreTracksAsync(string genre, bool useRecursivePaging = false)
    {
        var editorialItems = await TidalApi.Editorials.Genres.GetTracksForEditorialAsync(genre, offset: 0, limit: TidalApiPageSizeLimits.UnknownMaxItemsToRetrieve, useRecursivePaging);
        return ConvertToAppTidalTracks(editorialItems);
    }

    #endregion

    #region Featured

    /// <summary>
    /// Gets the Tidal editorial content playlists for featured for specified path.
    /// </summary>
    /// <param name="path">The path.</param>
    /// <param name="useRecursivePaging">Whether to get paged content recursively</param>
    /// <returns>The playlists.</returns>
    public async Task<IEnumerable<AppTidalPlaylist>> GetTidalFeaturedPlaylistsAsync(string path, bool useRecursivePaging = false)
    {
        var editorialItems = await TidalApi.Editorials.Featured.GetPlaylistsForEditorialAsync(path, offset: 0, limit: TidalApiPageSizeLimits.UnknownMaxItemsToRetrieve, useRecursivePaging);
        return ConvertToAppTidalPlaylists(editorialItems);
    }

    /// <summary>
    /// Gets the Tidal editorial content artists for featured for specified path.
    /// </summary>
    /// <param name="path">The path.</param>
    /// <param name="useRecursivePaging">Whether to get paged content recursively</param>
    /// <returns>The artists.</returns>
    public async Task<IEnumerable<AppTidalArtist>> GetTidalFeaturedArtistsAsync(string path, bool useRecursivePaging = false)
    {
        var editorialItems = await TidalApi.Editorials.Featured.GetArtistsForEditorialAsync(path, offset: 0, limit: TidalApiPageSizeLimits.UnknownMaxItemsToRetrieve, useRecursivePaging);
        return ConvertToAppTidalArtists(editorialItems);
    }

    /// <summary>
    /// Gets the Tidal editorial content albums for featured for specified path.
    /// </summary>
    /// <param name="path">The path.</param>
    /// <param name="useRecursivePaging">Whether to get paged content recursively</param>
    /// <returns>The albums.</returns>
    public async Task<IEnumerable<AppTidalAlbum>> GetTidalFeaturedAlbumsAsync(string path, bool useRecursivePaging = false)
    {
        var editorialItems = await TidalApi.Editorials.Featured.GetAlbumsForEditorialAsync(path, offset: 0, limit: TidalApiPageSizeLimits.UnknownMaxItemsToRetrieve, useRecursivePaging);
        return ConvertToAppTidalAlbums(editorialItems);
    }

    /// <summary>
    /// Gets the Tidal editorial content tracks for featured for specified path.
    /// </summary>
    /// <param name="path">The path.</param>
    /// <param name="useRecursivePaging">Whether to get paged content recursively</param>
    /// <returns>The tracks.</returns>
    public async Task<IEnumerable<AppTidalTrack>> GetTidalFeaturedTracksAsync(string path, bool useRecursivePaging = false)
    {
        var editorialItems = await TidalApi.Editorials.Featured.GetTracksForEditorialAsync(path, offset: 0, limit: TidalApiPageSizeLimits.UnknownMaxItemsToRetrieve, useRecursivePaging);
        return ConvertToAppTidalTracks(editorialItems);
    }

    #endregion

    #region Rising

    /// <summary>
    /// Gets the Tidal editorial content playlists for rising for specified path.
    /// </summary>
    /// <param name="path">The path.</param>
    /// <param name="useRecursivePaging">Whether to get paged content recursively</param>
    /// <returns>The playlists.</returns>
    public async Task<IEnumerable<AppTidalPlaylist>> GetTidalRisingPlaylistsAsync(string path, bool useRecursivePaging = false)
    {
        var editorialItems = await TidalApi.Editorials.Rising.GetPlaylistsForEditorialAsync(path, offset: 0, limit: TidalApiPageSizeLimits.UnknownMaxItemsToRetrieve, useRecursivePaging);
        return ConvertToAppTidalPlaylists(editorialItems);
    }

    /// <summary>
    /// Gets the Tidal editorial content artists for rising for specified path.
    /// </summary>
    /// <param name="path">The path.</param>
    /// <param name="useRecursivePaging">Whether to get paged content recursively</param>
    /// <returns>The artists.</returns>
    public async Task<IEnumerable<AppTidalArtist>> GetTidalRisingArtistsAsync(string path, bool useRecursivePaging = false)
    {
        var editorialItems = await TidalApi.Editorials.Rising.GetArtistsForEditorialAsync(path, offset: 0, limit: TidalApiPageSizeLimits.UnknownMaxItemsToRetrieve, useRecursivePaging);
        return ConvertToAppTidalArtists(editorialItems);
    }

    /// <summary>
    /// Gets the Tidal editorial content albums for rising for specified path.
    /// </summary>
    /// <param name="path">The path.</param>
    /// <param name="useRecursivePaging">Whether to get paged content recursively</param>
    /// <returns>The albums.</returns>
    public async Task<IEnumerable<AppTidalAlbum>> GetTidalRisingAlbumsAsync(string path, bool useRecursivePaging = false)
    {
        var editorialItems = await TidalApi.Editorials.Rising.GetAlbumsForEditorialAsync(path, offset: 0, limit: TidalApiPageSizeLimits.UnknownMaxItemsToRetrieve, useRecursivePaging);
        return ConvertToAppTidalAlbums(editorialItems);
    }

    /// <summary>
    /// Gets the Tidal editorial content tracks for rising for specified path.
    /// </summary>
    /// <param name="path">The path.</param>
    /// <param name="useRecursivePaging">Whether to get paged content recursively</param>
    /// <returns>The tracks.</returns>
    public async Task<IEnumerable<AppTidalTrack>> GetTidalRisingTracksAsync(string path, bool useRecursivePaging = false)
    {
        var editorialItems = await TidalApi.Editorials.Rising.GetTracksForEditorialAsync(path, offset: 0, limit: TidalApiPageSizeLimits.UnknownMaxItemsToRetrieve, useRecursivePaging);
        return ConvertToAppTidalTracks(editorialItems);
    }

    #endregion
}
