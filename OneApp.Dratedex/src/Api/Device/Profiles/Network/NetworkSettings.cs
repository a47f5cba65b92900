using System.Text.Json.Serialization;
using OneApp.Converters;
using OneApp.Dratedex.Api.Core;
using OneApp.Dratedex.Api.Device.Profiles.Network.NetworkInterface;

namespace OneApp.Dratedex.Api.Device.Profiles.Network;

/// <summary>
/// Which interface is in use, and the interfaces themselves.
/// </summary>
public class NetworkSettings : IBnrObject
{
    [JsonPropertyName("activeInterface")]
    [JsonConverter(typeof(EnumAsStringWithDefaultConverter<ActiveInterface>))]
    public ActiveInterface ActiveInterface { get; set; }

    [JsonPropertyName("interfaces")]
    public NetworkInterfaces? Interfaces { get; set; }

    public void BindBnrContext(BnrProtocolApi protocolApi, string path)
    {
        Interfaces?.Wireless?.BindBnrContext(protocolApi, path);
    }
}
