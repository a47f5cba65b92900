/*
 * Fills the alarm and timer interface for a product without those features, and holds no state.
 * Every method returns the task from DebugTask.ShouldNotBeCalledAsync. It passes false for
 * operations that report success, -1 for the two maximum-count queries, and no value for queries
 * that return items, lists or tones.
 */
using OneApp.Core.Interfaces.Product;
using OneApp.Core.Models.Product.AlarmsAndTimers;
using OneApp.Utilities;

namespace OneApp.SharedPlatforms.Managers.Unavailable;

public class UnavailableAlarmManager : IProductAlarmManager
{
    /// <summary>
    /// The null! default only silences nullable warnings, so callers may omit alarmAction; this
    /// method never reads it.
    /// </summary>
    public Task<bool> AddAlarmAsync(AlarmItem newAlarm, AlarmInfo alarmAction = null!)
    {
        return DebugTask.ShouldNotBeCalledAsync(false);
    }

    public Task<bool> DeleteAlarmAsync(Guid alarmId, string alarmIdAsString = null!)
    {
        return DebugTask.ShouldNotBeCalledAsync(false);
    }

    public Task<AlarmItem> GetAlarmAsync(Guid alarmId)

    {
        // The type argument is written out because, with no fallback argument, the compiler has
        // nothing to infer it from.
        return DebugTask.ShouldNotBeCalledAsync<AlarmItem>();
    }

    public Task<bool> ModifyAlarmAsync(Guid alarmId, AlarmItem alarmToModify, AlarmInfo alarmAction = null!)
    {
        return DebugTask.ShouldNotBeCalledAsync(false);
    }

    public Task<bool> DisableAlarmAsync(Guid alarmId)
    {
        return DebugTask.ShouldNotBeCalledAsync(false);
    }

    public Task<bool> EnableAlarmAsync(Guid alarmId)
    {
        return DebugTask.ShouldNotBeCalledAsync(false);
    }

    public Task<List<AlarmItem>> GetAllAlarmsAsync()
    {
        return DebugTask.ShouldNotBeCalledAsync<List<AlarmItem>>();
    }

    public Task<int?> GetMaximumAllowedAlarmsAsync()
    {
        // Passes -1 rather than null, even though int? would allow null; the explicit <int?>
        // converts the -1 to the nullable return type.
        return DebugTask.ShouldNotBeCalledAsync<int?>(-1);
    }

    public Task<List<AlarmTone>> GetAllAlarmTonesAsync()
    {
        return DebugTask.ShouldNotBeCalledAsync<List<AlarmTone>>();
    }

    public Task<bool> PreviewAlarmToneAsync(PreviewAlarmTone previewAlarmTone)
    {
        return DebugTask.ShouldNotBeCalledAsync(false);
    }

    public Task<bool> AddTimerAsync(TimerItem newTimer)
    {
        return DebugTask.ShouldNotBeCalledAsync(false);
    }

    public Task<TimerItem> GetTimerAsync(Guid timerId)
    {
        return DebugTask.ShouldNotBeCalledAsync<TimerItem>();
    }

    public Task<bool> CancelTimerAsync(Guid timerId)
    {
        return DebugTask.ShouldNotBeCalledAsync(false);
    }

    public Task<bool> PauseTimerAsync(Guid timerId)
    {
        return DebugTask.ShouldNotBeCalledAsync(false);
    }

    public Task<bool> ResumeTimerAsync(Guid timerId)
    {
        return DebugTask.ShouldNotBeCalledAsync(false);
    }

    public Task<List<TimerItem>> GetAllTimersAsync()
    {
        return DebugTask.ShouldNotBeCalledAsync<List<TimerItem>>();
    }

    public Task<int?> GetMaximumAllowedTimersAsync()
    {
        // Uses the same -1 fallback as GetMaximumAllowedAlarmsAsync, so the two limit queries stay
        // consistent.
        return DebugTask.ShouldNotBeCalledAsync<int?>(-1);
    }
}
