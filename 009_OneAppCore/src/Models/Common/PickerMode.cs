namespace OneApp.Core.Models.Common;

/// <summary>
/// Date and time picker modes.
/// </summary>
public enum PickerMode
{
  DateAndTime,
  Date,
  Time,
  CountdownTimer,
  Clock,
  CountUp,
  Countdown,
  DayTime
}
