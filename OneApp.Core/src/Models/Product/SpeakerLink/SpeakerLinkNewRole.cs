/*
 * Describes a role change for the speaker with SerialNumber. It holds both Role and Desired, plus
 * the channel and the Primary identifier.
 */
namespace OneApp.Core.Models.Product.SpeakerLink
{
    public class SpeakerLinkNewRole
    {
        public SpeakerLinkChannel Channel { get; set; } 

        public SpeakerLinkRole Desired { get; set; }

        public string? Primary { get; set; }

        public SpeakerLinkRole Role { get; set; }

        public string? SerialNumber { get; set; }
    }
}
