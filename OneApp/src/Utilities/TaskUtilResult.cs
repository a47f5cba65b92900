/*
 * Outcome of a task helper: success, or timed out.
 */
namespace OneApp.Utilities;

public enum TaskUtilResult
{
    Success,
    Timeout
}
