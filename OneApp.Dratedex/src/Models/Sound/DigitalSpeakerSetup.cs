/*
 * Mutable holder for a digital speaker scan state and the speakers found, starting with an empty
 * list.
 */
using OneApp.Dratedex.Api.Zone.Resources.Sound.SpeakerWired;
using OneApp.Dratedex.Api.Zone.Resources.Sound.Volume;

namespace OneApp.Dratedex.Models.Sound;

public class DigitalSpeakerSetup
{
    public SpeakerScanType ScanState { get; set; }

    public List<SpeakerInfo> Speakers { get; set; } = [];
}
