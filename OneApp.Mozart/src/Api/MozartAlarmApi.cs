using System.Net.WebSockets;
using System.Collections.Concurrent;
using System.Runtime.CompilerServices;
using System.Text.Json;
using System.Text.Json.Serialization;
using Polly;
using Polly.Retry;
using System.Net.Http.Headers;

namespace OneApp.Mozart.Api;
#nullable enable
/// <summary>
/// Thin wrapper over the alarm and timer endpoints; every call goes through the shared executor, so
/// any retry or error mapping it applies also covers these calls.
/// </summary>
internal class MozartAlarmApi
{
    /// <summary>
    /// Supplied by the owner through the internal constructor; this class never creates or disposes
    /// it.
    /// </summary>
    private readonly MozartRequestExecutor _executor;

    internal MozartAlarmApi(MozartRequestExecutor executor) 
    {
        _executor = executor;
    }

    /// <summary>
    /// Add a new alarm
    /// </summary>
    /// <param name="mozartAlarm">Alarm instance to add</param>
    public Task<MozartResponse<MozartAlarmInstance>> AddAlarm(MozartAlarmInstance mozartAlarm)
    {
        // Returns the created alarm, so callers should take the id from this response rather than
        // from the instance they passed in.
        return _executor.Execute(api => api.AddAlarmAsync(mozartAlarm));
    }

    /// <summary>
    /// Delete a alarm
    /// </summary>
    /// <param name="alarmId">Alarm id</param>
    public Task<MozartEmptyResponse> DeleteAlarm(Guid alarmId)
    {
        return _executor.Execute(api => api.DeleteAlarmAsync(alarmId));
    }

    /// <summary>
    /// Retrieve a alarm
    /// </summary>
    /// <param name="alarmId">Alarm id</param>
    public Task<MozartResponse<MozartAlarmInstance>> GetAlarm(Guid alarmId)
    {
        return _executor.Execute(api => api.GetAlarmAsync(alarmId));
    }

    /// <summary>
    /// Modify a alarm
    /// </summary>
    /// <param name="alarmId">Alarm id</param>
    /// <param name="mozartAlarm">Alarm instance to save</param>
    public Task<MozartEmptyResponse> ModifyAlarm(Guid alarmId, MozartAlarmInstance mozartAlarm)
    {
        // Maps to the edit endpoint; per the note on EnableAlarm, this is the way to reschedule an
        // alarm before enabling it again.
        return _executor.Execute(api => api.EditAlarmAsync(alarmId, mozartAlarm));
    }

    /// <summary>
    /// Disable an enabled alarm
    /// </summary>
    /// <param name="alarmId">Alarm id to disable</param>
    public Task<MozartEmptyResponse> DisableAlarm(Guid alarmId)
    {
        return _executor.Execute(api => api.DisableAlarmAsync(alarmId));
    }

    /// <summary>
    /// Enable a disabled alarm.
    /// **Note:** Only enable the alarm if it is not already expired as such expired alarms will fire right away
    /// Use the 'Edit alarm' API to (re)schedule an alarm.
    /// </summary>
    /// <param name="alarmId">Alarm id to enable</param>
    public Task<MozartEmptyResponse> EnableAlarm(Guid alarmId)
    {
        // The device does not check expiry here, so callers must check the alarm's time first or
        // it fires immediately.
        return _executor.Execute(api => api.EnableAlarmAsync(alarmId));
    }

    /// <summary>
    /// Retrieve a list of alarms
    /// </summary>
    public Task<MozartResponse<MozartAlarmsList>> GetAllAlarms()
    {
        return _executor.Execute(api => api.GetAllAlarmsAsync());
    }

    /// <summary>
    /// Maximum number of allowed alarms that can be created on the device
    /// </summary>
    public Task<MozartResponse<MozartNumberOfAllowedAlarms>> GetMaximumAllowedAlarms()
    {
        // Useful before AddAlarm, since the device enforces this limit on its own side.
        return _executor.Execute(api => api.GetMaximumAllowedAsync());
    }

    public Task<MozartResponse<MozartAlarmToneList>> GetAvailableAlarmTonesAsync()
    {
        return _executor.Execute(api => api.GetAvailableTonesAsync());
    }

    public Task<MozartEmptyResponse> PreviewAlarmToneAsync(MozartAlarmTonePreviewConfig previewConfig)
    {
        // Plays a tone on the device without creating an alarm, and returns no body.
        return _executor.Execute(api => api.PostTonePreviewAsync(previewConfig));
    }
   

    /// <summary>
    /// Create a new timer.. Timers are short duration kitchen-style timers i.e. the ones you set when cooking eggs.
    /// </summary>
    /// <param name="mozartTimer">Timer instance containing the duration&#x2F;message for the timer</param>
    public Task<MozartResponse<MozartTimer>> AddTimer(MozartTimer mozartTimer)
    {
        // Returns the created timer, which holds the id needed by the pause, resume and cancel
        // calls.
        return _executor.Execute(api => api.AddTimerAsync(mozartTimer));
    }

    /// <summary>
    /// Get Timer...
    /// </summary>
    /// <param name="timerId">Timer identifier</param>
    public Task<MozartResponse<MozartTimer>> GetTimer(Guid timerId)
    {
        return _executor.Execute(api => api.GetTimerAsync(timerId));
    }

    /// <summary>
    /// Cancel&#x2F;delete a &#x27;timer&#x27;.. Timers are short duration kitchen-style timers i.e. the ones you set when cooking eggs. This api deletes the timer.
    /// </summary>
    /// <param name="timerId">Timer identifier</param>
    public Task<MozartEmptyResponse> CancelTimer(Guid timerId)
    {
        // Cancelling deletes the timer, so its id is invalid afterwards; use PauseTimer to keep
        // it.
        return _executor.Execute(api => api.CancelTimerAsync(timerId));
    }

    /// <summary>
    /// Pause/stop a timer.. Timers are short duration kitchen-style timers i.e. the ones you set when cooking eggs.
    /// </summary>
    /// <param name="timerId">Timer identifier</param>
    public Task<MozartEmptyResponse> PauseTimer(Guid timerId)
    {
        return _executor.Execute(api => api.PauseTimerAsync(timerId));
    }

    /// <summary>
    /// Resume a paused timer.. Timers are short duration kitchen-style timers i.e. the ones you set when cooking eggs.
    /// </summary>
    /// <param name="timerId">Timer identifier</param>
    public Task<MozartEmptyResponse> ResumeTimer(Guid timerId)
    {
        return _executor.Execute(api => api.ResumeTimerAsync(timerId));
    }

    /// <summary>
    /// This call returns an array of all timers on the device
    /// </summary>
    public Task<MozartResponse<MozartTimerList>> GetAllTimers()
    {
        return _executor.Execute(api => api.GetAllTimersAsync());
    }

    /// <summary>
    /// Maximum number of allowed timers that can be created on the device
    /// </summary>
    public Task<MozartResponse<MozartNumberOfAllowedAlarms>> GetMaximumAllowedTimers()
    {
        // Reuses the alarm-limit response type for the timer limit.
        return _executor.Execute(api => api.GetMaximumAllowedTimersAsync());
    }
}
#nullable restore
