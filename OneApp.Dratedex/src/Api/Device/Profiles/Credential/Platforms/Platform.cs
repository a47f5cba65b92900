using System.Collections.Generic;
using System.Linq;
using System.Text.Json.Serialization;
using OneApp.Dratedex.Api.Common;
using OneApp.Dratedex.Api.Core;
using OneApp.Dratedex.Api.Security;

namespace OneApp.Dratedex.Api.Device.Profiles.Credential.Platforms;

/// <summary>
/// A service's accounts on the product and the relation that creates one. The wire names are not in
/// the code; they are derived from the member names.
/// </summary>
public abstract class Platform : IBnrObject
{
    [JsonPropertyName("account")]
    public List<BnrAccount>? Accounts { get; set; }

    [JsonPropertyName("_links")]
    public PlatformLinks? Links { get; set; }

    public BnrAccount? FirstAccount() => Accounts?.FirstOrDefault();

    public void BindBnrContext(BnrProtocolApi protocolApi, string path)
    {
        Accounts?.ForEach(a => a?.BindBnrContext(protocolApi, path));
        Links?.CreateLink?.BindParentContext(protocolApi, path);
    }

    public BnrRequest<BnrAccount>? BuildCreateRequest(IRalvinexSecuritySession security, string? username, string? passphrase)
    {
        return BuildCreateTokenRequest(security, username, passphrase, null);
    }

    /// <summary>
    /// Returns null when the product gave no create link.
    /// </summary>
    public BnrRequest<BnrAccount>? BuildCreateTokenRequest(IRalvinexSecuritySession security, string? username, string? passphrase, string? token)
    {
        var body = new Wrapper<BnrAccount>(BnrAccount.CreateEncrypted(security, username, passphrase, token), BnrAccount.WrapperKey);
        return Links?.CreateLink?.GetRequestBuilder().UsePost(body).Build();
    }
}
