namespace OneApp.Core.Models.Product.AlarmsAndTimers;

/// <summary>
/// A timer on a product: it runs for Duration seconds from TimeOfCreation, in seconds after
/// midnight.
/// </summary>
public class TimerItem
{
    public TimerItem(AlarmAction alarmAction, string timerLabel, TimerStateEnum timerState, int duration, Guid? timerId, int? timeOfCreation)
    {
        AlarmAction = alarmAction;
        TimerLabel = timerLabel;
        TimerState = timerState;
        Duration = duration;
        TimerId = timerId;
        TimeOfCreation = timeOfCreation;
    }

    /// <summary>
    /// The product reports when the timer last started as a point in time; it is kept as the
    /// local time of day in seconds, as the app sets it.
    /// </summary>
    public TimerItem(AlarmAction alarmAction, string timerLabel, TimerStateEnum timerState, int duration, Guid? timerId, DateTimeOffset? lastStateChange)
        : this(alarmAction, timerLabel, timerState, duration, timerId,
            lastStateChange is { } started ? (int)started.ToLocalTime().TimeOfDay.TotalSeconds : null)
    {
    }

    public AlarmAction AlarmAction { get; set; }

    public string TimerLabel { get; set; }

    public TimerStateEnum TimerState { get; set; }

    public int Duration { get; set; }

    public Guid? TimerId { get; set; }

    public int? TimeOfCreation { get; set; }
}
