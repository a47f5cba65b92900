/*
 * Link type plus a health state for each product serial; Products may be null.
 */
using System.Collections.Generic;
using System.Text.Json.Serialization;

namespace OneApp.Core.Models.Product.SpeakerLink
{
    public class SpeakerLinkStatus
    {
        public List<SpeakerLinkStatusItem>? Products { get; set; }

        public SpeakerLinkType Type { get; set; }
    }
}
