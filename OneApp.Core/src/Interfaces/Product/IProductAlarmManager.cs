using System;
using System.Collections.Generic;
using System.Threading.Tasks;
using OneApp.Core.Models.Product.AlarmsAndTimers;

namespace OneApp.Core.Interfaces.Product
{
    /// <summary>
    /// Alarms, reminders and timers on a product. Alarm tones with contextInfo 0 are the ones
    /// usable as reminders, and a null maximum count means the read failed.
    /// </summary>
    public interface IProductAlarmManager
    {
        /// <summary>
        /// Adds a reminder/alarm in a beolit
        /// </summary>
        /// <param name="newAlarm">Alarm object</param>
        /// <param name="alarmAction">optional, used when there is an adhoc reminder</param>
        Task<bool> AddAlarmAsync(AlarmItem newAlarm, AlarmInfo alarmAction = null);

        /// <summary>
        /// Deletes a reminder/alarm from a beolit
        /// </summary>
        /// <param name="alarmId">Alarm Guid</param>
        /// <param name="alarmIdAsString">Optional, when the id of the alarm is not a guid. This occurred on V15x4 products</param>
        Task<bool> DeleteAlarmAsync(Guid alarmId, string alarmIdAsString = null);

        /// <summary>
        /// Returns the alarm information from a beolit
        /// </summary>
        /// <param name="alarmId">Alarm Guid</param>
        Task<AlarmItem> GetAlarmAsync(Guid alarmId);

        /// <summary>
        /// Modifies/replaces an existing alarm
        /// </summary>
        /// <param name="alarmId">Guid of the alarm to modify</param>
        /// <param name="alarmToModify">Alarm with the set values</param>
        /// <param name="alarmAction">optional, used when there is an adhoc reminder</param>
        Task<bool> ModifyAlarmAsync(Guid alarmId, AlarmItem alarmToModify, AlarmInfo alarmAction = null);

        /// <summary>
        /// Disables an alarm that was marked as enabled
        /// </summary>
        Task<bool> DisableAlarmAsync(Guid alarmId);

        /// <summary>
        /// Enables an alarm that was marked as disabled (not active)
        /// </summary>
        Task<bool> EnableAlarmAsync(Guid alarmId);

        /// <summary>
        /// Gets a list of alarm items from the Beolit.
        /// </summary>
        Task<List<AlarmItem>> GetAllAlarmsAsync();

        /// <summary>
        /// Gets the maximum amount of alarms the Beolit supports.
        /// Returns null if an error happened.
        /// </summary>
        Task<int?> GetMaximumAllowedAlarmsAsync();

        /// <summary>
        /// Gets a list of alarm tones that can be set on an alarm.
        /// Typically the alarm tones that a user can use as reminders are those
        /// that have contextInfo = 0
        /// </summary>
        Task<List<AlarmTone>> GetAllAlarmTonesAsync();

        /// <summary>
        /// Previews a specified alarm tone before adding/modifying the alarm to use it.
        /// </summary>
        /// <param name="previewAlarmTone">The alarm tone to preview and the source where it will play</param>
        Task<bool> PreviewAlarmToneAsync(PreviewAlarmTone previewAlarmTone);

        /// <summary>
        /// Adds a new timer on the product
        /// </summary>
        Task<bool> AddTimerAsync(TimerItem newTimer);

        /// <summary>
        /// Returns the timer with the given id.
        /// </summary>
        Task<TimerItem> GetTimerAsync(Guid timerId);

        /// <summary>
        /// Cancels the timer and returns whether that succeeded.
        /// </summary>
        Task<bool> CancelTimerAsync(Guid timerId);

        /// <summary>
        /// Pauses a running timer and returns whether that succeeded.
        /// </summary>
        Task<bool> PauseTimerAsync(Guid timerId);

        /// <summary>
        /// Resumes a paused timer and returns whether that succeeded.
        /// </summary>
        Task<bool> ResumeTimerAsync(Guid timerId);

        /// <summary>
        /// Lists every timer on the product.
        /// </summary>
        Task<List<TimerItem>> GetAllTimersAsync();

        /// <summary>
        /// Returns null when the read fails, like GetMaximumAllowedAlarmsAsync.
        /// </summary>
        Task<int?> GetMaximumAllowedTimersAsync();
    }
}
