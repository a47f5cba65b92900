/*
 * A Deezer client with no calls of its own. It only hands its dependencies to DeezerClientBase.
 */
using OneApp.Core.Interfaces.Http;
using OneApp.Core.Interfaces.Services;
using OneApp.Sources.Deezer.Access;
using OneApp.Sources.Deezer.Models.Exceptions;

namespace OneApp.Sources.Deezer.Api.Clients;


public class DeezerPlaylistApiClient(
    IHttpRequestExecutor requestExecutor,
    IDeezerIdentity accessToken,
    Action<HttpDeezerErrorException> onDeezerError,
    ITinyMessengerHub messenger) : DeezerClientBase(requestExecutor, accessToken, onDeezerError, messenger);
