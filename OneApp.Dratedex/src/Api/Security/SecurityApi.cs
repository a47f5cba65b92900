/*
 * Sets up an encrypted session with the device. A fresh RSA key is created locally and its public
 * part is posted as PEM to the sessions endpoint. The reply's base64 session key and IV are then
 * decrypted with the private key to build a RalvinexSecuritySession. A test hook can replace the
 * whole exchange with a supplied factory.
 */
using System.Text.Json.Serialization;
using OneApp.Dratedex.Api.Core;
using OneApp.Logging;
using OneApp.Utilities.Cryptography;

namespace OneApp.Dratedex.Api.Security;

public class SecurityApi
{
    public const string ServiceName = "RalvinexSecurity";
    public const string ServicePath = ServiceName + "/";
    /// <summary>
    /// Passed to the RsaKey constructor as its size argument.
    /// </summary>
    private const int KeyLength = 1024;

    private static readonly ILogger _logger = LoggerFactory.CreateLogger("SecurityApi");

    private readonly BnrLink<SessionDataDto> _sessionsLink;
    private Func<IRalvinexSecuritySession> _securitySesssionFunc;

    public SecurityApi(BnrProtocolApi protocolApi)
    {
        _sessionsLink = new BnrLink<SessionDataDto>(ServicePath + "Sessions").BindParentContext(protocolApi, "/");
    }

    public async Task<IRalvinexSecuritySession> CreateSecuritySessionAsync()
    {
        // Once the test hook is set, no key is generated and no request is sent.
        if (_securitySesssionFunc != null)
        {
            return _securitySesssionFunc.Invoke();
        }

        // A new key pair is made on every call, so no two sessions share a local key.
        var localKey = new RsaKey(KeyLength);

        var publicKeyPem = localKey.ExportPublicKeyPem();

        var bnrRequest = _sessionsLink
            ?.GetRequestBuilder()
            ?.UsePost(new PublicKeyDto { PublicKey = publicKeyPem })
            .UnwrapResponse(true)
            .Build();

        if (bnrRequest is null)
        {
            return null;
        }

        var response = await bnrRequest.ExecuteAsync();

        // A failed request throws with the protocol error as the inner exception. A successful
        // reply that lacks either field returns null instead.
        if (response?.IsSuccessful != true)
        {
            throw new InvalidOperationException("Could not obtain security session", response?.Error?.AsBnrException());
        }

        var sessionData = response.Body();

        if (sessionData?.SessionKeyAndIv is null || sessionData?.SessionId is null)
        {
            return null;
        }

        _logger.Debug(() => $"Established session {sessionData?.SessionId} with encrypted key {sessionData?.SessionKeyAndIv}");

        // Base64-decoded, then RSA-decrypted with the private key. The result must be exactly 32
        // bytes, or the RalvinexSecuritySession constructor throws ArgumentException.
        var encodedKey = Convert.FromBase64String(sessionData.SessionKeyAndIv);
        var sharedKey = localKey.Decrypt(encodedKey);

        return new RalvinexSecuritySession(sessionData.SessionId, sharedKey);
    }

    internal void SetSecuritySessionFuncForTesting(Func<IRalvinexSecuritySession> ralvinexSecuritySessionFunc)
    {
        _securitySesssionFunc = ralvinexSecuritySessionFunc;
    }
}

internal class PublicKeyDto
{
    [JsonPropertyName("publicKey")]
    public string PublicKey { get; set; }
}

internal class SessionDataDto : IBnrObject
{
    [JsonPropertyName("sessionId")]
    public string SessionId { get; set; }

    [JsonPropertyName("sessionKeyAndIv")]
    public string SessionKeyAndIv { get; set; }

    /// <summary>
    /// Empty: the DTO holds only plain strings and has no links to bind.
    /// </summary>
    public void BindBnrContext(BnrProtocolApi protocolApi, string path)
    {
    }
}
