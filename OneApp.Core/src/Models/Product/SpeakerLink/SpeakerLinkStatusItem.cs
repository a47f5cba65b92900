/*
 * Health state of one product in a speaker link status, keyed by serial.
 */
using System.Text.Json.Serialization;

namespace OneApp.Core.Models.Product.SpeakerLink
{
    public class SpeakerLinkStatusItem
    {
        public string? Serial { get; set; }

        public SpeakerLinkHealth State { get; set; }
    }
}
