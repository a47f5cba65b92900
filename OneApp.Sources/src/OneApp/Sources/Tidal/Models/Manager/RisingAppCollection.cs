/*
 * Binds AppCollection to the rising editorial lists of a Tidal collection. All four loaders call
 * the service, and each returns the task from the matching rising method on
 * ContentRetriever.Editorial, passing the collection's Path and false. The four data-type
 * properties name the rising category for each kind of media.
 */
using OneApp.Sources.Shared.Models;
using OneApp.Sources.Tidal.Api;
using OneApp.Sources.Tidal.Entities;
using System;
using System.Collections.Generic;
using System.Threading.Tasks;

namespace OneApp.Sources.Tidal.Models.Manager;

public class RisingAppCollection : AppCollection
{
    public RisingAppCollection(Lazy<ITidalApi> tidalApi, TidalCollection collection) : base(tidalApi, collection)
    {

    }

    public override MediaDataTypesEnum PlaylistDataType => MediaDataTypesEnum.TidalEditorialRisingPlaylists;

    public override MediaDataTypesEnum ArtistDataType => MediaDataTypesEnum.TidalEditorialRisingArtists;

    public override MediaDataTypesEnum AlbumDataType => MediaDataTypesEnum.TidalEditorialRisingAlbums;

    public override MediaDataTypesEnum TrackDataType => MediaDataTypesEnum.TidalEditorialRisingTracks;

    /// <summary>
    /// Unlike the genre and mood collections, albums, artists and tracks here also come from the
    /// service, so any of them may be non-empty.
    /// </summary>
    protected override Task<IEnumerable<AppTidalAlbum>> LoadAlbumsAsync()
    {
        return ContentRetriever.Editorial.GetTidalRisingAlbumsAsync(Collection.Path, false);
    }


    protected override Task<IEnumerable<AppTidalArtist>> LoadArtistsAsync()
    {
        return ContentRetriever.Editorial.GetTidalRisingArtistsAsync(Collection.Path, false);
    }

    protected override Task<IEnumerable<AppTidalPlaylist>> LoadPlaylistsAsync()
    {
        return ContentRetriever.Editorial.GetTidalRisingPlaylistsAsync(Collection.Path, false);
    }

    protected override Task<IEnumerable<AppTidalTrack>> LoadTracksAsync()
    {
        return ContentRetriever.Editorial.GetTidalRisingTracksAsync(Collection.Path, false);
    }
}
