using System.Text.Json.Serialization;

namespace OneApp.Dratedex.Api.Device.Profiles.Network.NetworkInterface;

/// <summary>
/// The Wi-Fi network the product is on, with its signal.
/// </summary>
public class ActiveNetwork
{
    [JsonPropertyName("ssid")]
    public string? Ssid { get; set; }

    [JsonPropertyName("quality")]
    public string? Quality { get; set; }

    [JsonPropertyName("rssi")]
    public int? Rssi { get; set; }

    [JsonPropertyName("ipv4")]
    public Ipv4? Ipv4 { get; set; }
}
