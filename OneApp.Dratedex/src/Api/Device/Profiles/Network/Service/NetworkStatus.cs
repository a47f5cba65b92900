using System.Text.Json.Serialization;

namespace OneApp.Dratedex.Api.Device.Profiles.Network.Service;

/// <summary>
/// The services the product reaches; the wire names are derived from the member names.
/// </summary>
public class NetworkStatus
{
    [JsonPropertyName("ralvinexPortal")]
    public NetworkService? RalvinexPortal { get; set; }

    [JsonPropertyName("tuneIn")]
    public NetworkService? TuneIn { get; set; }

    [JsonPropertyName("deezer")]
    public NetworkService? Deezer { get; set; }
}
