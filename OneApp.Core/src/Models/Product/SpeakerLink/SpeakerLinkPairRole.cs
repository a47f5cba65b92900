namespace OneApp.Core.Models.Product.SpeakerLink
{
    /// <summary>
    /// Holds occupation, channel and primary status of a speaker
    /// </summary>
    public class SpeakerLinkPairRole(SpeakerLinkRole role = SpeakerLinkRole.None, SpeakerLinkChannel channel = SpeakerLinkChannel.All, string? primary = null)
    {
        /// <summary>
        /// Each call returns a new object with no role, on all channels, and no primary.
        /// </summary>
        public static SpeakerLinkPairRole Default => new(SpeakerLinkRole.None, SpeakerLinkChannel.All);

        public SpeakerLinkRole Role { get; } = role;

        public SpeakerLinkChannel Channel { get; } = channel;

        public string? Primary { get; } = primary;
    }
}
