using System.Collections.Generic;

namespace OneApp.Core.Models.Product.AlarmsAndTimers;

/// <summary>
/// The days an alarm repeats on and the time of day it fires, in seconds after midnight.
/// </summary>
public class AlarmSchedule
{
    public AlarmSchedule(List<DayOfWeek> days, int timeOfTheDayInSeconds)
    {
        Days = days;
        TimeOfTheDayInSeconds = timeOfTheDayInSeconds;
    }

    public List<DayOfWeek> Days { get; set; }

    public int TimeOfTheDayInSeconds { get; set; }
}
