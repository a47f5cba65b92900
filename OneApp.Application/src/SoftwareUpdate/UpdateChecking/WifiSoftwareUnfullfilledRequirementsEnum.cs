/*
 * Reasons a Wi-Fi product can't update; BatteryLevelTooLow is implicitly 2.
 */
namespace OneApp.Application.SoftwareUpdate.UpdateChecking;

public enum WifiSoftwareUnfullfilledRequirementsEnum
{
    None = 0,
    IsNotReachable = 1,
    BatteryLevelTooLow
}
