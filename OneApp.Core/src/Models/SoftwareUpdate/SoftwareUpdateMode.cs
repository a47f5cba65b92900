/*
 * Software update modes, Unknown 0 through SynchronisedAutomatic 4.
 */
namespace OneApp.Core.Models.SoftwareUpdate;

public enum SoftwareUpdateMode
{
    Unknown,
    Manual,
    Automatic,
    SynchronisedManual,
    SynchronisedAutomatic
}
