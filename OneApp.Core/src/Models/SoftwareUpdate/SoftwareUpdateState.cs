/*
 * Update states valued 0 to 15 in order, Unknown first; names that look alike, such as Failed and
 * Error, are separate values.
 */
namespace OneApp.Core.Models.SoftwareUpdate;

public enum SoftwareUpdateState
{
    Unknown,
    CheckingForUpdates,
    UpdateAvailable,
    Downloading,
    Downloaded,
    Installing,
    Failed,
    Idle,
    Rebooting,
    InstallationDonePendingReboot,
    Checking,
    Available,
    Error,
    InstallationDoneReboot,
    ContentPlatformMismatch,
    Empty
}
