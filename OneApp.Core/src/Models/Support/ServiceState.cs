/*
 * Service states, Unknown 0 through Failure 5.
 */
namespace OneApp.Core.Models.Support;

public enum ServiceState
{
    Unknown,
    Available,
    NotAvailable,
    NotEnabled,
    Enabled,
    Failure
}
