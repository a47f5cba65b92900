/*
 * Binds AppCollection to a Tidal mood, using the primary-constructor form to pass the API and the
 * collection to the base. Only LoadPlaylistsAsync calls the service, asking
 * ContentRetriever.Editorial for mood playlists by the collection's Path. The other three loaders
 * return completed empty sequences, so those kinds always load as empty.
 */
using OneApp.Sources.Shared.Models;
using OneApp.Sources.Tidal.Api;
using OneApp.Sources.Tidal.Entities;
using System;
using System.Collections.Generic;
using System.Linq;
using System.Threading.Tasks;

namespace OneApp.Sources.Tidal.Models.Manager;

public class MoodsAppCollection(Lazy<ITidalApi> tidalApi, TidalCollection genre) : AppCollection(tidalApi,genre)
{
    public override MediaDataTypesEnum PlaylistDataType => MediaDataTypesEnum.TidalEditorialMoodPlaylists;

    public override MediaDataTypesEnum ArtistDataType => MediaDataTypesEnum.TidalEditorialMoodArtists;

    public override MediaDataTypesEnum AlbumDataType => MediaDataTypesEnum.TidalEditorialMoodAlbums;

    public override MediaDataTypesEnum TrackDataType => MediaDataTypesEnum.TidalEditorialMoodTracks;

    /// <summary>
    /// Mood data types are still declared for albums, artists and tracks, even though these loaders
    /// never return any items.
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
        return ContentRetriever.Editorial.GetTidalMoodPlaylistsAsync(Collection.Path, false);
    }

    protected override Task<IEnumerable<AppTidalTrack>> LoadTracksAsync()
    {
        return Task.FromResult(Enumerable.Empty<AppTidalTrack>());
    }
}
