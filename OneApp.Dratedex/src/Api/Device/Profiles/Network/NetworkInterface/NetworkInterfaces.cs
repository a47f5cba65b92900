using System.Text.Json.Serialization;

namespace OneApp.Dratedex.Api.Device.Profiles.Network.NetworkInterface;

public class NetworkInterfaces
{
    [JsonPropertyName("wired")]
    public WiredInterface? Wired { get; set; }

    [JsonPropertyName("wireless")]
    public WirelessInterface? Wireless { get; set; }
}
