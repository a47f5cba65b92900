/*
 * IP settings held by a wireless status. Addresses are kept as text, and IsDhcp is nullable so it
 * may be missing.
 */
namespace OneApp.Core.Models.Product.SpeakerLink
{
    public class Ipinfo
    {
        public string? AlternativeDns { get; set; }
        public string? DefaultGateway { get; set; }
        public string? IpAddress { get; set; }        
        public bool? IsDhcp { get; set; }
        public string? PreferredDns { get; set; }
        public string? SubnetMask { get; set; }
    }
}
