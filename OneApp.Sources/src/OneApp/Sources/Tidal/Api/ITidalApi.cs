/*
 * Groups the Tidal API clients by area, from authentication and editorial content to details,
 * mixes, favourites, playback, search and user playlists, alongside the identity holding sign-in
 * state.
 */
using OneApp.Logging;
using OneApp.Sources.Tidal.Access;
using OneApp.Sources.Tidal.Api.Clients;
using OneApp.Sources.Tidal.Api.Clients.Details;
using OneApp.Sources.Tidal.Api.Clients.Editorial;
using OneApp.Sources.Tidal.Api.Clients.Playback;

namespace OneApp.Sources.Tidal.Api
{
    public interface ITidalApi
    {
        ITidalIdentity Identity { get; }
        TidalAuthenticateApiClient Authentication { get; }
        TidalEditorialClients Editorials { get; }
        TidalDetailClients Details { get; }
        TidalMixesApiClient Mixes { get; }
        TidalMyCollectionsApiClient Favorites { get; }
        TidalPlaybackApiClient Playback { get; }
        TidalSearchApiClient Search { get; }
        TidalUserPlaylistApiClient UserPlaylists { get; }
    }
}
