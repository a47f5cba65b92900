/*
 * Wireless network details held by SpeakerLinkWirelessstatus. Bandwidth, channel and frequency are
 * integers, while quality, encryption and identifiers stay as text.
 */
namespace OneApp.Core.Models.Product.SpeakerLink
{
    /// <summary>
    /// Speaker Link: Network info
    /// </summary>
    public class Networkinfo
    {
        public int Bandwidth { get; set; }

        public string? Bssid { get; set; }

        public int Channel { get; set; }

        public string? Encryption { get; set; }
       
        public int Frequency { get; set; }

        public string? Quality { get; set; }
        
        /// <summary>
        /// Kept as a string, so callers must parse it before comparing signal levels.
        /// </summary>
        public string? Rssi { get; set; }
        
        public string? Ssid { get; set; }
    }
}
