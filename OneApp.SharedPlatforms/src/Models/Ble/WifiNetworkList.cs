/*
 * Matches a JSON object whose WifiList array holds the networks.
 */
using System.Text.Json.Serialization;

namespace OneApp.SharedPlatforms.Models.Ble;

public class WifiNetworkList
{
    [JsonPropertyName("WifiList")]
    public ICollection<WifiNetwork> WifiList { get; set; }
}
