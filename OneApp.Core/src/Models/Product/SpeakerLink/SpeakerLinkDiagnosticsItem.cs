/*
 * Diagnostics for one speaker identified by Serial, giving its channel, network mode and role. It
 * also holds its counters and wireless status, and those two are nullable and may be absent.
 */
using System.Collections.Generic;
using System.Text.Json.Serialization;

namespace OneApp.Core.Models.Product.SpeakerLink
{
    public class SpeakerLinkDiagnosticsItem
    {
        public string? Serial { get; set; }

        public SpeakerLinkChannel SpeakerLinkChannel { get; set; }

        public SpeakerLinkNetworkMode SpeakerLinkNetworkMode { get; set; }

        public SpeakerLinkRole SpeakerLinkRole { get; set; }

        public List<SpeakerLinkDiagnosticCounter>? Counters { get; set; }

        public SpeakerLinkWirelessstatus? SpeakerLinkWirelessstatus { get; set; }
    }
}
