/*
 * Binds AppCollection to the featured editorial lists of a Tidal collection. The four data-type
 * properties name the featured category for each kind of media. Each loader returns, without
 * awaiting, the task from the matching featured query on ContentRetriever.Editorial, passing the
 * collection's Path and false.
 */
using OneApp.Sources.Shared.Models;
using OneApp.Sources.Tidal.Api;
using OneApp.Sources.Tidal.Entities;
using System;
using System.Collections.Generic;
using System.Threading.Tasks;

namespace OneApp.Sources.Tidal.Models.Manager;

public class FeaturedAppCollection : AppCollection
{
    public FeaturedAppCollection(Lazy<ITidalApi> tidalApi, TidalCollection collection) : base(tidalApi, collection)
    {

    }

    /// <summary>
    /// Each kind of media has its own featured data type, which matches the loader below that fills
    /// it.
    /// </summary>
    public override MediaDataTypesEnum PlaylistDataType => MediaDataTypesEnum.TidalEditorialFeaturedPlaylists;

    public override MediaDataTypesEnum ArtistDataType => MediaDataTypesEnum.TidalEditorialFeaturedArtists;

    public override MediaDataTypesEnum AlbumDataType => MediaDataTypesEnum.TidalEditorialFeaturedAlbums;

    public override MediaDataTypesEnum TrackDataType => MediaDataTypesEnum.TidalEditorialFeaturedTracks;



    /// <summary>
    /// Returning the task directly lets any failure surface to whoever awaits it, not inside this
    /// method.
    /// </summary>
    protected override Task<IEnumerable<AppTidalAlbum>> LoadAlbumsAsync()
    {
        return ContentRetriever.Editorial.GetTidalFeaturedAlbumsAsync(Collection.Path, false);
    }


    protected override Task<IEnumerable<AppTidalArtist>> LoadArtistsAsync()
    {
        return ContentRetriever.Editorial.GetTidalFeaturedArtistsAsync(Collection.Path, false);
    }

    protected override Task<IEnumerable<AppTidalPlaylist>> LoadPlaylistsAsync()
    {
        return ContentRetriever.Editorial.GetTidalFeaturedPlaylistsAsync(Collection.Path, false);
    }

    protected override Task<IEnumerable<AppTidalTrack>> LoadTracksAsync()
    {
        return ContentRetriever.Editorial.GetTidalFeaturedTracksAsync(Collection.Path, false);
    }
}
