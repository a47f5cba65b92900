/*
 * Time display formats: Short 0, Long 1, Minimal 2, Hour 3.
 */
namespace OneApp.Core.Models.Support;

public enum TimeDisplay
{
    Short,
    Long,
    Minimal,
    Hour
}
