/*
 * Holds one Wi-Fi network read from a product's list, with SSID and encryption text only; the
 * signal values are fixed.
 */
using OneApp.Core.Interfaces.Product.Wifi;

namespace OneApp.SettingsOnly.Models
{
    public class SettingsOnlyWifiNetwork : IWirelessNetwork
    {
        public SettingsOnlyWifiNetwork(string ssid, string encryption)
        {
            Ssid = ssid;
            Encryption = encryption;
        }

        public string Ssid { get; }
        public string Encryption { get; }
        public int? Rssi => 0;
        public string Quality => string.Empty;

        /// <summary>
        /// Requires both the SSID and the encryption to be non-blank.
        /// </summary>
        public bool IsValid() => !string.IsNullOrWhiteSpace(Ssid) && !string.IsNullOrWhiteSpace(Encryption);

        public override string ToString() => Ssid;
    }
}
