using System.Text.Json.Serialization;

namespace OneApp.Core.Models.ProductSetup
{
    /// <summary>
    /// Represents the current WiFi Status of the product (Connected, connecting, etc.).
    /// </summary>
    public class WifiConnectionStatusWrapper
    {
        /// <summary>
        /// The wifi status state of the speaker (ReadyToConnect, Error, SettingUp, Connecting or
        /// Connected).
        /// </summary>
        [JsonPropertyName("id")]
        [JsonConverter(typeof(JsonStringEnumConverter))]
        public WifiConnectionStatus Id { get; set; }

        /// <summary>
        /// A message of the current status of the WiFi connection process. Gives more info, e.g. why
        /// the speaker can't be found.
        /// </summary>
        [JsonPropertyName("msg")]
        public string Message { get; set; }

        /// <summary>
        /// The IP-address of the product once the product is connected.
        /// </summary>
        [JsonPropertyName("ip")]
        public string Ip { get; set; }
    }
}
