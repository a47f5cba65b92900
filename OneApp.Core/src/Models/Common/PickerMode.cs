/*
 * Picker modes; Clock and DayTime are aliases of Time, and Countdown and CountUp are aliases of
 * CountdownTimer.
 */
namespace OneApp.Core.Models.Common;

public enum PickerMode
{
  DateAndTime,
  Date,
  Time,
  CountdownTimer,
  Clock = Time,
  DayTime = Time,
  Countdown = CountdownTimer,
  CountUp = CountdownTimer
}
