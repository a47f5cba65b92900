/*
 * Compact JSON form of Wi-Fi credentials with single-letter keys, which ToLegacyConfiguration
 * turns into the full-name legacy form.
 */
using System.Text.Json.Serialization;

namespace OneApp.SharedPlatforms.Models.Ble;

public class WifiNetworkConfiguration
{
    [JsonPropertyName("s")]
    public string Ssid { get; set; }

    /// <summary>
    /// Bssid is not written in this form; only the legacy form carries it.
    /// </summary>
    [JsonIgnore]
    public string Bssid { get; set; }

    [JsonPropertyName("p")]
    public string Password { get; set; }

    [JsonIgnore]
    public bool StopAdvertising { get; set; } = true;

    /// <summary>
    /// Written under key "a" as 1 while StopAdvertising keeps its default of true, and as 0
    /// otherwise.
    /// </summary>
    [JsonPropertyName("a")]
    public int StopAdvertisingBit => StopAdvertising ? 1 : 0;

    public LegacyWifiNetworkConfiguration ToLegacyConfiguration()
        => new()
        {
            Bssid = Bssid ?? string.Empty,
            Password = Password,
            Ssid = Ssid
        };
}
