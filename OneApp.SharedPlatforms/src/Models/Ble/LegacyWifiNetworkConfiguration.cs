/*
 * JSON form of Wi-Fi credentials with full key names ssid, bssid and password.
 */
using System.Text.Json.Serialization;

namespace OneApp.SharedPlatforms.Models.Ble;

public class LegacyWifiNetworkConfiguration
{

    [JsonPropertyName("ssid")]
    public string Ssid { get; set; }

    [JsonPropertyName("bssid")]
    public string Bssid { get; set; }

    [JsonPropertyName("password")]
    public string Password { get; set; }
}
