/*
 * Wireless status of a speaker: an active flag, status text, and optional IP and network details.
 */
namespace OneApp.Core.Models.Product.SpeakerLink
{
    public class SpeakerLinkWirelessstatus
    {
        public Ipinfo? IpInfo { get; set; }

        public bool IsActive { get; set; }

        public Networkinfo? NetworkInfo { get; set; }
        
        public string? Status { get; set; }
    }
}
