namespace OneApp.Core.Models.Product.SpeakerLink
{
    /// <summary>
    /// Serial number is required; the IP address may be null.
    /// </summary>
    public class SpeakerLinkPeer(string? ipAddress, string serialNumber, bool notAvailable = false)
    {
        public string? IpAddress { get; } = ipAddress;

        public string SerialNumber { get; } = serialNumber;

        /// <summary>
        /// Indicates whether the peer is unavailable on the network.
        /// Default value is "false".
        /// </summary>
        public bool NotAvailable { get; } = notAvailable;
    }
}
