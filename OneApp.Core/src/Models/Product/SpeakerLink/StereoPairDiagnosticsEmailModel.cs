namespace OneApp.Core.Models.Product.SpeakerLink
{
    /// <summary>
    /// This model holds data to be e-mailed by the diagnostics view.
    /// </summary>
    public class StereoPairDiagnosticsEmailModel
    {
        /// <summary>
        /// Text fields gathered for the diagnostics e-mail.
        /// </summary>
        public string? PrimarySpeakerDiagnostics { get; set; }
        public string? SecondarySpeakerDiagnostics { get; set; }
        public string? SpeakerLinkAudioFormat { get; set; }
        public string? SpeakerLinkWifiChannel { get; set; }
        public bool SpeakerLinkChannelLocked { get; set; }
    }
}
