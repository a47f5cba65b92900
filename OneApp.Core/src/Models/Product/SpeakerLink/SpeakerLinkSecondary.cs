namespace OneApp.Core.Models.Product.SpeakerLink
{
    /// <summary>
    /// Holds serialNumber of a currently known secondary, and the baseUrl of OW to access to
    /// </summary>
    public class SpeakerLinkSecondary(string serialNumber, string baseUrl, SpeakerLinkHealth? health = null)
    {
        public string SerialNumber { get; } = serialNumber;

        public string BaseUrl { get; } = baseUrl.Replace("http://", string.Empty);

        public SpeakerLinkHealth? Health { get; } = health;
    }
}
