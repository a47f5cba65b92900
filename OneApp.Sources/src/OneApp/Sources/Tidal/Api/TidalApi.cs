/*
 * Single entry point to the Tidal API. The constructor builds one client per feature area from the
 * same HTTP executor and identity, and exposes each as a read-only property. Because all clients
 * share that identity instance, a token or country change on it reaches every client.
 */
using OneApp.Core.Interfaces;
using OneApp.Core.Interfaces.Http;
using OneApp.Sources.Tidal.Access;
using OneApp.Sources.Tidal.Api.Clients;
using OneApp.Sources.Tidal.Api.Clients.Details;
using OneApp.Sources.Tidal.Api.Clients.Editorial;
using OneApp.Sources.Tidal.Api.Clients.Playback;

namespace OneApp.Sources.Tidal.Api;

public class TidalApi : ITidalApi
{
    public TidalApi(IHttpRequestExecutor httpRequestExecutor, ITidalIdentity identity, IAppConfiguration appConfiguration)
    {
        Identity = identity;

        // Only the authentication client receives the app configuration.
        Authentication = new TidalAuthenticateApiClient(httpRequestExecutor, identity, appConfiguration);
        Editorials = new TidalEditorialClients(httpRequestExecutor, identity);
        Details = new TidalDetailClients(httpRequestExecutor, identity);
        Mixes = new TidalMixesApiClient(httpRequestExecutor, identity);
        Favorites = new TidalMyCollectionsApiClient(httpRequestExecutor, identity);
        Playback = new TidalPlaybackApiClient(httpRequestExecutor, identity);
        Search = new TidalSearchApiClient(httpRequestExecutor, identity);
        UserPlaylists = new TidalUserPlaylistApiClient(httpRequestExecutor, identity);
    }

    public ITidalIdentity Identity { get;  }

    public TidalAuthenticateApiClient Authentication { get; }

    public TidalEditorialClients Editorials { get; }

    public TidalDetailClients Details { get; }

    public TidalMixesApiClient Mixes { get; }

    /// <summary>
    /// Favorites is served by the my-collections client.
    /// </summary>
    public TidalMyCollectionsApiClient Favorites { get; }

    public TidalPlaybackApiClient Playback { get; }

    public TidalSearchApiClient Search { get; }

    public TidalUserPlaylistApiClient UserPlaylists { get; }
}
