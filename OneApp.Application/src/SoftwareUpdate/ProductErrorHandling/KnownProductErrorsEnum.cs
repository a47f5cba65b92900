/*
 * Known product faults: a right-earbud serial-number issue, plus battery and high-res
 * sampling-rate issues, each with or without a required update.
 */
namespace OneApp.Application.SoftwareUpdate.ProductErrorHandling;

public enum KnownProductErrorsEnum
{
    None = 0,
    EXRightEarbudHaveWrongSerialNumber = 1,
    EXRightEarbudMightHaveWrongSerialNumber = 2,
    /// <summary>
    /// Numbering continues implicitly from 2, so this is 3 and the last member is 6.
    /// </summary>
    BatteryIssueUpdateRequired,
    BatteryIssueNoUpdateRequired,
    HighResSamplingRateIssueUpdateRequired,
    HighResSamplingRateIssueNoUpdateRequired,
}
