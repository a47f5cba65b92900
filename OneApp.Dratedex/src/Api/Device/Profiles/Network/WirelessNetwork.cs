using System.Text.Json.Serialization;
using OneApp.Core.Interfaces.Product.Wifi;
using OneApp.Dratedex.Api.Common;
using OneApp.Dratedex.Api.Common.Links;
using OneApp.Dratedex.Api.Core;
using OneApp.Dratedex.Api.Security;

namespace OneApp.Dratedex.Api.Device.Profiles.Network;

/// <summary>
/// A Wi-Fi network seen by the product; its modify relation stores the passphrase, encrypted with
/// the security session. The wire names are not in the code; they are derived from the member names.
/// </summary>
public class WirelessNetwork : IWirelessNetwork, IBnrObject
{
    private const string WrapperKey = "network";

    [JsonPropertyName("ssid")]
    public string Ssid { get; set; } = string.Empty;

    [JsonPropertyName("encryption")]
    public string Encryption { get; set; } = string.Empty;

    [JsonPropertyName("rssi")]
    public int? Rssi { get; set; }

    [JsonPropertyName("quality")]
    public string Quality { get; set; } = string.Empty;

    [JsonPropertyName("passphrase")]
    public string? Passphrase { get; set; }

    [JsonPropertyName("sessionId")]
    public string? SessionId { get; set; }

    [JsonPropertyName("_links")]
    public BnrModifyLink<Networks>? ModifyLink { get; set; }

    public void BindBnrContext(BnrProtocolApi protocolApi, string path)
    {
        ModifyLink?.BindParentContext(protocolApi, path);
    }

    /// <summary>
    /// Returns null when the product gave no modify link.
    /// </summary>
    public BnrRequest<Networks>? BuildModifyRequest(string password, IRalvinexSecuritySession security)
    {
        var body = new Wrapper<WirelessNetwork>(new WirelessNetwork
        {
            Ssid = Ssid,
            Encryption = Encryption,
            Passphrase = security.Encrypt(password ?? string.Empty),
            SessionId = security.SessionId
        }, WrapperKey);
        return ModifyLink?.GetRequestBuilder()?.UsePut(body).UnwrapResponse(false).Build();
    }
}
