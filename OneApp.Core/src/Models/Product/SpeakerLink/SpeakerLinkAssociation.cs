using System.Collections.Generic;

namespace OneApp.Core.Models.Product.SpeakerLink
{
    /// <summary>
    /// Channels and secondary serial for a speaker link.
    /// </summary>
    public class SpeakerLinkAssociation
    {
        public SpeakerLinkType Type { get; set; }
        
        public SpeakerLinkChannel PrimaryChannel { get; set; }

        public SpeakerLinkChannel SecondaryChannel { get; set; }

        public string? SecondaryProductSerial { get; set; }

        /// <summary>
        /// List of secondaries the current speaker has in case it has a role of primary assigned
        /// </summary>
        public List<string>? Secondaries { get; set; }
    }
}
