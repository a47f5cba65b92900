/*
 * Groups the album, artist, track and playlist detail API clients. All four are built together
 * from the same request executor and identity, so they share them and are reached through one
 * object.
 */
using OneApp.Core.Interfaces.Http;
using OneApp.Sources.Tidal.Access;

namespace OneApp.Sources.Tidal.Api.Clients.Details;

public class TidalDetailClients
{
    public TidalDetailClients(IHttpRequestExecutor httpRequestExecutor, ITidalIdentity identity)
    {
        Album = new TidalAlbumDetailsApiClient(httpRequestExecutor, identity);
        Artist = new TidalArtistDetailsApiClient(httpRequestExecutor, identity);
        Track = new TidalTrackDetailsApiClient(httpRequestExecutor, identity);
        Playlist = new TidalPlaylistDetailsApiClient(httpRequestExecutor, identity);
    }
        
    public TidalAlbumDetailsApiClient Album { get; }
    public TidalArtistDetailsApiClient Artist { get; }
    public TidalTrackDetailsApiClient Track { get; }
    public TidalPlaylistDetailsApiClient Playlist { get; }
}
