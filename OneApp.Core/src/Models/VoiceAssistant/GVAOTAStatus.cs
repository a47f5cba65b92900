/*
 * OTA statuses: InProgress aliases OTARunning; NoChange and None alias OTANotInProgress.
 */
namespace OneApp.Core.Models.VoiceAssistant;

public enum GVAOTAStatus
{
    OTANotInProgress,
    OTARunning,
    InProgress = OTARunning,
    NoChange = OTANotInProgress,
    None = OTANotInProgress
}
