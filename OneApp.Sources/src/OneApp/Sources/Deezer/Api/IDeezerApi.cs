/*
 * Groups the Deezer API clients by area, from playlists and search to charts and editorial
 * content. It also holds the identity that keeps the access token and offers an authentication
 * check.
 */
using OneApp.Sources.Deezer.Access;
using OneApp.Sources.Deezer.Api.Clients;
using System.Threading.Tasks;
using OneApp.Logging;

namespace OneApp.Sources.Deezer.Api
{
    public interface IDeezerApi
    {
        IDeezerIdentity AccessToken { get; }

        DeezerPlaylistApiClient Playlist { get; }

        DeezerSearchApiClient Search { get; }

        DeezerUserApiClient User { get; }

        DeezerMediaApiClient Media { get; }

        DeezerChartApiClient Chart { get; }

        DeezerEditorialApiClient Editorial { get; }

        Task<bool> IsAuthenticatedAsync();
    }
}
