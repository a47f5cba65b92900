using System.Text.Json.Serialization;

namespace OneApp.Dratedex.Api.Device.Info;

/// <summary>
/// The product's hardware identity; the wire names of the members other than the MAC address are
/// derived from the member names.
/// </summary>
public class Hardware
{
    [JsonPropertyName("mac")]
    public string? Mac { get; set; }

    [JsonPropertyName("serial")]
    public string? Serial { get; set; }

    [JsonPropertyName("type")]
    public string? Type { get; set; }

    [JsonPropertyName("item")]
    public string? Item { get; set; }

    [JsonPropertyName("version")]
    public string? Version { get; set; }
}
