using System.Text.Json.Serialization;
using OneApp.Dratedex.Api.Common;
using OneApp.Dratedex.Api.Common.Links;
using OneApp.Dratedex.Api.Core;
using OneApp.Dratedex.Api.Security;

namespace OneApp.Dratedex.Api.Device.Profiles.Credential;

/// <summary>
/// One account of a credential platform. The passphrase and token travel encrypted with the
/// security session, whose id goes along. The wire names are not in the code; they are derived from
/// the member names.
/// </summary>
public class BnrAccount : IBnrObject
{
    internal const string WrapperKey = "account";

    [JsonPropertyName("username")]
    public string? Username { get; set; }

    [JsonPropertyName("passphrase")]
    public string? Passphrase { get; set; }

    [JsonPropertyName("token")]
    public string? Token { get; set; }

    [JsonPropertyName("sessionId")]
    public string? SessionId { get; set; }

    [JsonPropertyName("_links")]
    public BnrModifyLink<BnrAccount>? ModifyLink { get; set; }

    public void BindBnrContext(BnrProtocolApi protocolApi, string path)
    {
        ModifyLink?.BindParentContext(protocolApi, path);
    }

    public BnrRequest<BnrAccount>? BuildModifyRequest(IRalvinexSecuritySession security, string? username, string? passphrase)
    {
        return BuildModifyTokenRequest(security, username, passphrase, null);
    }

    /// <summary>
    /// Returns null when the product gave no modify link.
    /// </summary>
    public BnrRequest<BnrAccount>? BuildModifyTokenRequest(IRalvinexSecuritySession security, string? username, string? passphrase, string? token)
    {
        var body = new Wrapper<BnrAccount>(CreateEncrypted(security, username, passphrase, token), WrapperKey);
        return ModifyLink?.GetRequestBuilder()?.UsePut(body).Build();
    }

    internal static BnrAccount CreateEncrypted(IRalvinexSecuritySession security, string? username, string? passphrase, string? token)
    {
        return new BnrAccount
        {
            Username = username,
            Passphrase = passphrase == null ? null : security.Encrypt(passphrase),
            Token = token == null ? null : security.Encrypt(token),
            SessionId = security.SessionId
        };
    }
}
