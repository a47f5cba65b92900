using System.Text.Json.Serialization;
using OneApp.Converters;
using OneApp.Dratedex.Api.Common;
using OneApp.Dratedex.Api.Core;

namespace OneApp.Dratedex.Api.Device.Profiles.Network.NetworkInterface;

/// <summary>
/// The Wi-Fi interface: its state, the network in use, the scanned networks and the relation that
/// selects the active network. The wire names are not in the code; they are derived from the member
/// names.
/// </summary>
public class WirelessInterface : IBnrObject
{
    private const string WrapperKey = "activeNetwork";

    [JsonPropertyName("status")]
    [JsonConverter(typeof(EnumAsStringWithDefaultConverter<NetworkStatusEnum>))]
    public NetworkStatusEnum Status { get; set; }

    [JsonPropertyName("activeNetwork")]
    public ActiveNetwork? ActiveNetWork { get; set; }

    [JsonPropertyName("_links")]
    public WirelessInterfaceLinks? Links { get; set; }

    public void BindBnrContext(BnrProtocolApi protocolApi, string path)
    {
        Links?.NetworksLink?.BindParentContext(protocolApi, path);
        Links?.ModifyLink?.BindParentContext(protocolApi, path);
    }

    /// <summary>
    /// Returns null when the product gave no networks link.
    /// </summary>
    public BnrRequest<Networks>? BuildGetNetworksRequest()
    {
        return Links?.NetworksLink?.GetRequestBuilder().UseGet().UnwrapResponse(false).Build();
    }

    /// <summary>
    /// Returns null when the product gave no modify link; the answer is the whole profile.
    /// </summary>
    public BnrRequest<NetworkSettingsProfile>? BuildModifyActiveNetworkRequest(string ssid)
    {
        var body = new Wrapper<ActiveNetwork>(new ActiveNetwork { Ssid = ssid }, WrapperKey);
        return Links?.ModifyLink?.GetRequestBuilder().UsePut(body).UnwrapResponse(false).Build();
    }
}
