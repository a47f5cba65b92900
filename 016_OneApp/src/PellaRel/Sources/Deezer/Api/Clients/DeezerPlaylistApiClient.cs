using PellaRel.Core.Interfaces.Http;
using PellaRel.Core.Interfaces.Services;
using PellaRel.Sources.Deezer.Access;
using PellaRel.Sources.Deezer.Models.Exceptions;

namespace PellaRel.Sources.Deezer.Api.Clients;


/// <summary>
/// Adds no calls of its own; it exposes only the members inherited from DeezerClientBase.
/// </summary>
public class DeezerPlaylistApiClient(
    IHttpRequestExecutor requestExecutor,
    IDeezerIdentity accessToken,
    Action<HttpDeezerErrorException> onDeezerError,
    ITinyMessengerHub messenger) : DeezerClientBase(requestExecutor, accessToken, onDeezerError, messenger);
