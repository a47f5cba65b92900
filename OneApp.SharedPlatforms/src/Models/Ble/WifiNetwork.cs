/*
 * One Wi-Fi network read from JSON, exposed to shared code through IWirelessNetwork.
 */
using OneApp.Core.Interfaces.Product.Wifi;
using OneApp.SharedPlatforms.Converters;
using System.Text.Json.Serialization;

namespace OneApp.SharedPlatforms.Models.Ble;

public class WifiNetwork : IWirelessNetwork
{
    /// <summary>
    /// Shows the network by its SSID wherever it is turned into text.
    /// </summary>
    public override string ToString()
    {
        return Ssid;
    }

    [JsonPropertyName("ssid")]
    public string Ssid { get; set; }

    [JsonPropertyName("bssid")]
    public string Bssid { get; set; }

    [JsonPropertyName("rssi")]
    [JsonConverter(typeof(StringToIntConverter))]
    public int? Rssi { get; set; }

    [JsonPropertyName("encryption")]
    public string Encryption { get; set; }

    /// <summary>
    /// Quality is always empty and is left out of JSON.
    /// </summary>
    [JsonIgnore]
    public string Quality => string.Empty;
}
