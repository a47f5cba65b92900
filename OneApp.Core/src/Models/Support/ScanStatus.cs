/*
 * Scan statuses, Waiting 0 through Unsupported 8.
 */
namespace OneApp.Core.Models.Support;
public enum ScanStatus
{
    Waiting,
    NotAvailable,
    Error,
    Completed,
    Warning,
    Continuous,
    Failed,
    Pending,
    Unsupported
}
