/*
 * Manages a product's alarms by reading and writing the timer list inside the home API's trigger
 * profile. Each working operation first fetches that list through GetTimerListAsync, which
 * requests the trigger profile and then follows it to the timer list. It then finds a timer by its
 * string id, or asks the list itself, to build a create, modify or delete request, and it reports
 * that request's success flag. Alarm data is translated in both directions: seconds of the day to
 * and from "HH:mm", DayOfWeek lists to and from Day lists, and alarm types to and from trigger
 * action values.
 */
using System;
using System.Collections.Generic;
using System.Globalization;
using System.Linq;
using System.Threading.Tasks;
using OneApp.Dratedex.Api.Common;
using OneApp.Dratedex.Api.Content.Models.Stations;
using OneApp.Dratedex.Api.Device.Profiles.Power;
using OneApp.Dratedex.Api.Home;
using OneApp.Dratedex.Api.Home.Trigger;
using OneApp.Dratedex.Api.Zone.Resources.Playqueue;
using OneApp.Core.Interfaces;
using OneApp.Core.Interfaces.Managers;
using OneApp.Core.Interfaces.Product;
using OneApp.Core.Models.Product.AlarmsAndTimers;
using OneApp.Logging;

namespace OneApp.Dratedex.Managers.Alarm
{
    /// <summary>
    ///     Provides methods for managing alarms and timers.
    /// </summary>
    public class DratedexAlarmManager : IProductAlarmManager
    {
        private HomeApi _homeApi;

        /// <summary>
        /// Taken once from the product manager in the constructor, so a product selected later is
        /// not seen here; it supplies the JabberId for buzzer alarms.
        /// </summary>
        private IProduct _product;

        private static readonly ILogger _logger = LoggerFactory.CreateLogger("DratedexAlarmManager");

        public DratedexAlarmManager(HomeApi homeApi, IProductManager productManager)
        {
            // A null API is tolerated: GetTimerListAsync then returns an empty TimerList and no
            // request is sent.
            _homeApi = homeApi;
            _product = productManager.SelectedProduct;
        }

        /// <inheritdoc />
        public async Task<bool> AddAlarmAsync(AlarmItem newAlarm, AlarmInfo alarmAction = null)
        {
            var timerList = await GetTimerListAsync();

            if (timerList != null)
            {
                // The alarm name comes only from the optional AlarmInfo; without it the timer is
                // created with an empty name.
                var name = alarmAction?.Name ?? string.Empty;
                // Seconds of the day become a 24-hour string, for example 27000 becomes "07:30".
                var time = DetermineTimeString(newAlarm.AlarmSchedule.TimeOfTheDayInSeconds);
                var days = ConvertDayOfWeekListToDay(newAlarm.AlarmSchedule.Days);
                var actionValue = Convert(newAlarm.AlarmAction, alarmAction);
                var createRequest = timerList.BuildCreateRequest(name, time, days, actionValue);

                // When the list cannot build a request, nothing is sent to the device and the
                // method returns false.
                if (createRequest != null)
                {
                    return (await createRequest.ExecuteAsync()).IsSuccessful;
                }
            }

            return false;
        }

        /// <inheritdoc />
        public Task<bool> AddTimerAsync(TimerItem newTimer)
        {
            throw new NotImplementedException();
        }

        /// <inheritdoc />
        public Task<bool> CancelTimerAsync(Guid timerId)
        {
            throw new NotImplementedException();
        }

        /// <inheritdoc />
        public async Task<bool> DeleteAlarmAsync(Guid alarmId, string alarmIdAsString = null)
        {
            try
            {
                var timerList = await GetTimerListAsync();

                // Timers are looked up by alarmIdAsString, so a null or unmatched string leaves
                // the request null and the result false.
                var timerToDelete = timerList.Timers?.FirstOrDefault(x => x.Id == alarmIdAsString);

                var request = timerToDelete?.BuildDeleteRequest();

                if (request != null)
                {
                    return (await request.ExecuteAsync()).IsSuccessful;
                }
            }
            catch (Exception e)
            {
                // Any exception, including one thrown while executing the request, is logged and
                // turned into a false result.
                _logger.Error($"Could not delete alarm: {e}");
            }

            return false;
        }

        /// <inheritdoc />
        public Task<bool> DisableAlarmAsync(Guid alarmId)
        {
            throw new NotImplementedException();
        }

        /// <inheritdoc />
        public Task<bool> EnableAlarmAsync(Guid alarmId)
        {
            throw new NotImplementedException();
        }

        /// <inheritdoc />
        public Task<AlarmItem> GetAlarmAsync(Guid alarmId)
        {
            throw new NotImplementedException();
        }

        /// <inheritdoc />
        public async Task<List<AlarmItem>> GetAllAlarmsAsync()
        {
            var timers = new List<AlarmItem>();
            try
            {
                var currentTriggers = await GetTimerListAsync();

                // A null list or a null Timers collection returns null, not an empty list, so
                // callers must handle both null and empty results.
                if (currentTriggers?.Timers == null)
                {
                    return null;
                }

                foreach (var trigger in currentTriggers.Timers)
                {
                    // The device time string is parsed as a TimeSpan and turned into seconds, for
                    // example "07:30" gives 7*3600 + 30*60 = 27000; any day part is ignored and
                    // unparsable text gives 0, which is midnight.
                    var time = TimeSpan.TryParse(trigger.Time, out var timeSpan) ? timeSpan.Hours *60*60 + timeSpan.Minutes*60 + timeSpan.Seconds : 0;
                    // The timer's Persistent state becomes a boolean, and its recurring Day list
                    // is mapped back to DayOfWeek values for the schedule.
                    var alarmItem = new AlarmItem(CreateAlarmAction(trigger.ActionValue), trigger.Persistent == PersistentState.Yes, id: trigger.Id, friendlyName: trigger.FriendlyName, alarmSchedule: new AlarmSchedule(ConvertDayToDayOfWeekList(trigger.Recurring), time));

                    // Only alarms that queue a station get a label, taken from the station's name;
                    // every other alarm keeps the label AlarmItem gives it.
                    if (trigger.ActionValue is AddToPlayQueueActionValue { PlayQueueItem: PlayQueueItemStation station })
                    {
                        alarmItem.AlarmLabel = station.Station?.Name;
                    }

                    timers.Add(alarmItem);
                }
            }
            catch (Exception e)
            {
                // If an exception occurs partway through the loop, the alarms built before it are
                // still returned.
                _logger.Error(e, "Could not retrieve trigger list");
            }

            return timers;
        }

        /// <inheritdoc />
        public Task<List<AlarmTone>> GetAllAlarmTonesAsync()
        {
            throw new NotImplementedException();
        }

        /// <inheritdoc />
        public async Task<List<TimerItem>> GetAllTimersAsync()
        {
            // Timers are not read from the device; the result is always an empty list.
            return await Task.FromResult(new List<TimerItem>());
        }

        /// <inheritdoc />
        public async Task<int?> GetMaximumAllowedAlarmsAsync()
        {
            // Fixed limit of 32, not queried from the device.
            return await Task.FromResult(32);
        }

        /// <inheritdoc />
        public async Task<int?> GetMaximumAllowedTimersAsync()
        {
            // Fixed limit of 32, as for alarms.
            return await Task.FromResult(32);
        }

        /// <inheritdoc />
        public Task<TimerItem> GetTimerAsync(Guid timerId)
        {
            throw new NotImplementedException();
        }

        /// <inheritdoc />
        public async Task<bool> ModifyAlarmAsync(Guid alarmId, AlarmItem alarmToModify, AlarmInfo alarmAction = null)
        {
            try
            {
                var currentTriggers = await GetTimerListAsync();

                // The match uses the alarm's AlarmIdAsString, the same string id that
                // GetAllAlarmsAsync copies from each timer.
                var existingTimer = currentTriggers.Timers?.FirstOrDefault(x => x.Id == alarmToModify.AlarmIdAsString);

                if (existingTimer != null)
                {
                    // When the new action converts to null, for example a NetRadio alarm with no
                    // AlarmInfo, the timer keeps its current action value; the timer's name is not
                    // part of the modify request.
                    var modifyRequest = existingTimer.BuildModifyRequest(DetermineTimeString(alarmToModify.AlarmSchedule.TimeOfTheDayInSeconds), ConvertDayOfWeekListToDay(alarmToModify.AlarmSchedule.Days), Convert(alarmToModify.AlarmAction, alarmAction) ?? existingTimer.ActionValue);

                    if (modifyRequest != null)
                    {
                        return (await modifyRequest.ExecuteAsync()).IsSuccessful;
                    }
                }
            }
            catch (Exception e)
            {
                _logger.Error($"Could not edit alarm {alarmToModify}. Exception: {e}");
            }

            return false;
        }

        /// <inheritdoc />
        public Task<bool> PauseTimerAsync(Guid timerId)
        {
            throw new NotImplementedException();
        }

        /// <inheritdoc />
        public Task<bool> PreviewAlarmToneAsync(PreviewAlarmTone previewAlarmTone)
        {
            throw new NotImplementedException();
        }

        /// <inheritdoc />
        public Task<bool> ResumeTimerAsync(Guid timerId)
        {
            throw new NotImplementedException();
        }

        /// <summary>
        /// Every failure path returns an empty TimerList instead of null, and failed responses are
        /// logged as warnings, so callers get an object whose Timers may be null.
        /// </summary>
        private async Task<TimerList> GetTimerListAsync()
        {
            var profileRequest = _homeApi?.GetTriggerProfile();

            if (profileRequest == null)
            {
                return new TimerList();
            }

            var profileResponse = await profileRequest.ExecuteAsync();

            if (!profileResponse.IsSuccessful)
            {
                _logger.Warn($"Unable to obtain the trigger profile from {_homeApi}. Error message: {profileResponse.Error?.ToLogString()}");
                return new TimerList();
            }

            // The timer list is reached through the profile body; when the body has no trigger or
            // no timer list, the null-conditional chain yields no request.
            var timerListRequest = profileResponse.Body().Trigger?.TimerList?.BuildGetRequest();

            if (timerListRequest == null)
            {
                return new TimerList();
            }

            var timerListResponse = await timerListRequest.ExecuteAsync();

            if (!timerListResponse.IsSuccessful)
            {
                _logger.Warn("Unable to obtain the timer list. Error message: " + timerListResponse.Error?.ToLogString());
                return new TimerList();
            }

            return timerListResponse.Body();
        }

        /// <summary>
        /// Values other than Active and Inactive throw.
        /// </summary>
        private TimerStateEnum Convert(ActiveState active)
        {
            switch (active)
            {
                case ActiveState.Active:
                    return TimerStateEnum.Active;
                case ActiveState.Inactive:
                    return TimerStateEnum.Inactive;
                default:
                    throw new NotImplementedException();
            }
        }

        /// <summary>
        /// Reverses Convert(AlarmAction, AlarmInfo): a null action value, or an action type with no
        /// case here, returns an AlarmAction whose type is left at its default.
        /// </summary>
        private AlarmAction CreateAlarmAction(IActionValue actionValue)
        {
            var alarmAction = new AlarmAction();

            if (actionValue == null)
            {
                return alarmAction;
            }

            switch (actionValue.ActionType)
            {
                case ActionType.SetActiveSource:
                    alarmAction.AlarmType = AlarmTypeEnum.Buzzer; // because we can NOT differentiate between opening a source and Buzzer
                    break;
                case ActionType.SetPowerState:
                    if (actionValue is SetPowerStateActionValue setPowerStateActionValue)
                    {
                        // Standby maps to ZoneStandby, and any other power state maps to
                        // AllStandby.
                        alarmAction.AlarmType = setPowerStateActionValue.PowerState == PowerState.Standby ? AlarmTypeEnum.ZoneStandby : AlarmTypeEnum.AllStandby;
                    }

                    break;
                case ActionType.AddToPlayQueue:
                    alarmAction.AlarmType = AlarmTypeEnum.NetRadio;
                    if (actionValue is AddToPlayQueueActionValue addToPlayQueueActionValue)
                    {
                        // The play queue item's id becomes the alarm action id, or an empty string
                        // when the item is missing.
                        alarmAction.AlarmActionId = addToPlayQueueActionValue.PlayQueueItem?.Id ?? string.Empty;
                    }

                    break;
            }

            return alarmAction;
        }

        /// <summary>
        /// Adds the seconds to today's midnight and formats hours and minutes in the invariant
        /// culture, so seconds are dropped (27045 becomes "07:30") and values of a day or more wrap
        /// around (90000 becomes "01:00").
        /// </summary>
        private string DetermineTimeString(int timeOfDayInSeconds)
        {
            var timeSpan = TimeSpan.FromSeconds(timeOfDayInSeconds);
            var dateTime = DateTime.Today.Add(timeSpan);

            return dateTime.ToString("HH:mm", CultureInfo.InvariantCulture.DateTimeFormat);
        }

        /// <summary>
        /// Builds the trigger action value for an alarm type; any type without a case here, and
        /// NetRadio without AlarmInfo, returns null, which callers handle in different ways.
        /// </summary>
        private IActionValue Convert(AlarmAction alarmAction, AlarmInfo radioActionItem)
        {
            switch (alarmAction.AlarmType)
            {
                case AlarmTypeEnum.Buzzer:
                    // With no product or product info, the source id is just "alarm:".
                    return new SetActiveSourceActionValue("alarm:" + _product?.ProductInfo?.JabberId);
                case AlarmTypeEnum.ZoneStandby:
                    return new SetPowerStateActionValue(PowerState.Standby);
                case AlarmTypeEnum.AllStandby:
                    return new SetPowerStateActionValue(PowerState.AllStandby);
                case AlarmTypeEnum.NetRadio:
                    if (radioActionItem != null)
                    {
                        var imageInfo = new BnrImage
                        {
                            new ImageInfo(radioActionItem.ImageUrl, "medium", "image/jpg")
                        };

                        // The AlarmInfo id is passed as the station's first and fourth constructor
                        // arguments and again as the play queue item id.
                        var netRadioStation = new NetRadioStation(radioActionItem.Id, radioActionItem.Name, imageInfo, radioActionItem.Id);

                        return new AddToPlayQueueActionValue(new PlayQueueItemStation(radioActionItem.Id, Behaviour.Planned, new PlayQueueItemLinks(), netRadioStation));
                    }

                    return null;
            }

            return null;
        }

        /// <summary>
        /// A null list stays null; otherwise each entry is mapped one for one, so order and
        /// duplicates are kept.
        /// </summary>
        private static List<Day> ConvertDayOfWeekListToDay(List<DayOfWeek> days)
        {
            if (days == null)
            {
                return null;
            }

            return days.Select(day =>
            {
                switch (day)
                {
                    case DayOfWeek.Sunday:
                        return Day.Sunday;
                    case DayOfWeek.Monday:
                        return Day.Monday;
                    case DayOfWeek.Tuesday:
                        return Day.Tuesday;
                    case DayOfWeek.Wednesday:
                        return Day.Wednesday;
                    case DayOfWeek.Thursday:
                        return Day.Thursday;
                    case DayOfWeek.Friday:
                        return Day.Friday;
                    case DayOfWeek.Saturday:
                        return Day.Saturday;
                    default:
                        return Day.Monday;
                }
            }).ToList();
        }

        /// <summary>
        /// Mirror of ConvertDayOfWeekListToDay: null stays null, and order and duplicates are kept.
        /// </summary>
        private static List<DayOfWeek> ConvertDayToDayOfWeekList(List<Day> days)
        {
            if (days == null)
            {
                return null;
            }

            return days.Select(day =>
            {
                switch (day)
                {
                    case Day.Sunday:
                        return DayOfWeek.Sunday;
                    case Day.Monday:
                        return DayOfWeek.Monday;
                    case Day.Tuesday:
                        return DayOfWeek.Tuesday;
                    case Day.Wednesday:
                        return DayOfWeek.Wednesday;
                    case Day.Thursday:
                        return DayOfWeek.Thursday;
                    case Day.Friday:
                        return DayOfWeek.Friday;
                    case Day.Saturday:
                        return DayOfWeek.Saturday;
                    default:
                        return DayOfWeek.Monday;
                }
            }).ToList();
        }
    }
}
