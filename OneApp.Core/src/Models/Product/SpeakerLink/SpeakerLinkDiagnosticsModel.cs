/*
 * Wrapper whose single nullable property holds one speaker's diagnostics item.
 */
namespace OneApp.Core.Models.Product.SpeakerLink
{
    public class SpeakerLinkDiagnosticsModel
    {
        public SpeakerLinkDiagnosticsItem? SpeakerLinkDiagnosticsData { get; set; }
    }
}
