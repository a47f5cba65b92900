using System;
using System.Threading.Tasks;
using OneApp.Core.Interfaces.Http;
using OneApp.Core.Interfaces.Services;
using OneApp.Logging;
using OneApp.Sources.Deezer.Access;
using OneApp.Sources.Deezer.Api.Clients;
using OneApp.Sources.Deezer.Models.Exceptions;
using OneApp.Sources.Deezer.Models.Message;

namespace OneApp.Sources.Deezer.Api
{
    /// <summary>
    /// The API clients, all sharing one request executor and one identity. An API error that says
    /// the token is no longer valid asks the identity for a new one (DeezerRefreshTokenMessage).
    /// </summary>
    public class DeezerApi : IDeezerApi
    {
        private const string OAuthErrorType = "OAuthException";
        private static readonly ILogger _logger = LoggerFactory.CreateLogger(nameof(DeezerApi));
        private readonly ITinyMessengerHub _messenger;

        public DeezerApi(IHttpRequestExecutor httpRequestExecutor, IDeezerIdentity identity, ITinyMessengerHub messenger)
        {
            _messenger = messenger;
            AccessToken = identity;

            Playlist = new DeezerPlaylistApiClient(httpRequestExecutor, identity, OnDeezerError, messenger);
            Search = new DeezerSearchApiClient(httpRequestExecutor, identity, OnDeezerError, messenger);
            User = new DeezerUserApiClient(httpRequestExecutor, identity, OnDeezerError, messenger);
            Media = new DeezerMediaApiClient(httpRequestExecutor, identity, OnDeezerError, messenger);
            Chart = new DeezerChartApiClient(httpRequestExecutor, identity, OnDeezerError, messenger);
            Editorial = new DeezerEditorialApiClient(httpRequestExecutor, identity, OnDeezerError, messenger);
        }

        public IDeezerIdentity AccessToken { get; }

        public DeezerPlaylistApiClient Playlist { get; }

        public DeezerSearchApiClient Search { get; }

        public DeezerUserApiClient User { get; }

        public DeezerMediaApiClient Media { get; }

        public DeezerChartApiClient Chart { get; }

        public DeezerEditorialApiClient Editorial { get; }

        public Task<bool> IsAuthenticatedAsync() => AccessToken.IsAuthenticatedAsync();

        private void OnDeezerError(HttpDeezerErrorException exception)
        {
            _logger.Warn($"Deezer API error {exception.Type} {exception.Code}: {exception.Message}");

            if (exception.Type == OAuthErrorType)
            {
                _messenger.Publish(new DeezerRefreshTokenMessage());
            }
        }
    }
}
