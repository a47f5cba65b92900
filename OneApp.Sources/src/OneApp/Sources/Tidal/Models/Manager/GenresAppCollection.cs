/*
 * Binds AppCollection to a Tidal genre, and only its playlists are fetched. LoadPlaylistsAsync
 * asks ContentRetriever.Editorial for genre playlists by the collection's Path. The album, artist
 * and track loaders return an already completed empty sequence without calling the service. The
 * data-type properties still name a genre category for all four kinds.
 */
using OneApp.Sources.Shared.Models;
using OneApp.Sources.Tidal.Api;
using OneApp.Sources.Tidal.Entities;
using System;
using System.Collections.Generic;
using System.Linq;
using System.Threading.Tasks;

namespace OneApp.Sources.Tidal.Models.Manager;

public class GenresAppCollection : AppCollection
{
    public GenresAppCollection(Lazy<ITidalApi> tidalApi, TidalCollection genre) : base(tidalApi, genre)
    {

    }
    public override MediaDataTypesEnum PlaylistDataType => MediaDataTypesEnum.TidalEditorialGenrePlaylists;

    public override MediaDataTypesEnum ArtistDataType => MediaDataTypesEnum.TidalEditorialGenreArtists;

    public override MediaDataTypesEnum AlbumDataType => MediaDataTypesEnum.TidalEditorialGenreAlbums;

    public override MediaDataTypesEnum TrackDataType => MediaDataTypesEnum.TidalEditorialGenreTracks;
    /// <summary>
    /// Task.FromResult yields a finished task, so awaiting it does no I/O and the caller sees zero
    /// albums.
    /// </summary>
    protected override Task<IEnumerable<AppTidalAlbum>> LoadAlbumsAsync()
    {
        return Task.FromResult(Enumerable.Empty<AppTidalAlbum>());
    }

    protected override Task<IEnumerable<AppTidalArtist>> LoadArtistsAsync()
    {
        return Task.FromResult(Enumerable.Empty<AppTidalArtist>());
    }

    protected override Task<IEnumerable<AppTidalPlaylist>> LoadPlaylistsAsync()
    {
        return ContentRetriever.Editorial.GetTidalGenrePlaylistsAsync(Collection.Path, false);
    }

    protected override Task<IEnumerable<AppTidalTrack>> LoadTracksAsync()
    {
        return Task.FromResult(Enumerable.Empty<AppTidalTrack>());
    }
}
