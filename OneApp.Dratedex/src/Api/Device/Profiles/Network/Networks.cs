using System.Collections.Generic;
using System.Text.Json.Serialization;
using OneApp.Dratedex.Api.Core;

namespace OneApp.Dratedex.Api.Device.Profiles.Network;

/// <summary>
/// The Wi-Fi networks the product sees.
/// </summary>
public class Networks : IBnrObject
{
    [JsonPropertyName("network")]
    public List<WirelessNetwork> NetworkList { get; set; } = new();

    public void BindBnrContext(BnrProtocolApi protocolApi, string path)
    {
        NetworkList?.ForEach(n => n?.BindBnrContext(protocolApi, path));
    }
}
