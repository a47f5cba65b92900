/*
 * Alarm states in value order 0 to 2: disabled, enabled and hidden-deleted.
 */
namespace OneApp.Play.Api.Alarm;

public enum AlarmStatus
{
    Disabled,
    Enabled,
    HiddenDeleted,
}
