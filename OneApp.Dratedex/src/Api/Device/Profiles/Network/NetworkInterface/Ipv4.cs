using System.Text.Json.Serialization;

namespace OneApp.Dratedex.Api.Device.Profiles.Network.NetworkInterface;

public class Ipv4
{
    [JsonPropertyName("address")]
    public string? Address { get; set; }
}
