/*
 * Maps each OTA status reported by the product to the trigger fired on the firmware update state
 * machine: NotInitialized and ReceivePackage both become Idle, Unknown is treated as failure, and
 * any status not listed becomes None.
 */
using OneApp.SharedPortableAudio.Ble.DFU.Read;
using OneApp.SharedPortableAudio.Models.SoftwareUpdate;

namespace OneApp.Play.Managers.DFU;

public static class FirmwareUpdateTriggerExtensions
{
    public static SoftwareUpdateTrigger ToFirmwareUpdateTrigger(this OtaStatus state)
    {
        return state switch
        {
            OtaStatus.NotInitialized or OtaStatus.ReceivePackage => SoftwareUpdateTrigger.Idle,
            OtaStatus.ReceiveImage => SoftwareUpdateTrigger.Preparing,
            OtaStatus.Hanging => SoftwareUpdateTrigger.Downloading,
            OtaStatus.TransferCompleteAndValidated => SoftwareUpdateTrigger.HasCompletedSuccessfully,
            OtaStatus.TransferTimeout => SoftwareUpdateTrigger.TransferTimedOut,
            OtaStatus.Unknown => SoftwareUpdateTrigger.HasFailed,
            _ => SoftwareUpdateTrigger.None,
        };
    }
}
