/*
 * Log filter choices, from all entries through severity levels to none.
 */
namespace OneApp.PageModels;

public enum LogFilterType
{
    All,
    Fatal,
    Error,
    Warning,
    None
}
