/*
 * Reasons a portable product can't take a software update yet, covering connection, battery,
 * earbud, case and audio source conditions.
 */
namespace OneApp.Application.SoftwareUpdate.UpdateChecking;

public enum PortableSoftwareUnfullfilledRequirementsEnum
{
    None = 0,
    /// <summary>
    /// None is 0 and the rest are numbered implicitly, so NotConnected is 1 and
    /// InvalidAudioSourceXbox is 12.
    /// </summary>
    NotConnected,
    NoCurrentSoftwareVersion,
    BatteryLevelTooLow,
    IsStereoPaired,
    SoftwareVersionNotMatchingForCombinedOta,
    EarbudsAreNotCharging,
    IsSingleEarbud,
    NoCaseFound,
    CaseBatteryLevelTooLow,
    InvalidAudioSourceUSB,
    InvalidAudioSourceLineIn,
    InvalidAudioSourceXbox
}
