/*
 * Support scan result holding the current software version, update mode and update state, reported
 * under the "SoftwareUpdate" section.
 */
using System.Collections.Generic;
using OneApp.Core.Models.SoftwareUpdate;

namespace OneApp.Core.Models.Support;

public class SoftwareUpdateResult : ResultBase
{
    public SoftwareUpdateResult(ScanStatus status) : base(status, "SoftwareUpdate")
    {
    }
    public string? CurrentVersion { get; set; }
    public SoftwareUpdateMode Mode { get; set; }
    public SoftwareUpdateState State { get; set; }

    protected override IEnumerable<ReportValue> GetReportValues()
    {
        // CurrentVersion is passed through as is, so an unset version is reported as null.
        return
        [
            new(nameof(CurrentVersion), CurrentVersion),
            new(nameof(Mode), Mode.ToString()),
            new(nameof(State), State.ToString())
        ];
    }
}
