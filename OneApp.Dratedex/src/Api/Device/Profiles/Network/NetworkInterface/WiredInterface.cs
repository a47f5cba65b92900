using System.Text.Json.Serialization;
using OneApp.Converters;

namespace OneApp.Dratedex.Api.Device.Profiles.Network.NetworkInterface;

public class WiredInterface
{
    [JsonPropertyName("status")]
    [JsonConverter(typeof(EnumAsStringWithDefaultConverter<NetworkStatusEnum>))]
    public NetworkStatusEnum Status { get; set; }

    [JsonPropertyName("ipv4")]
    public Ipv4? Ipv4 { get; set; }
}
