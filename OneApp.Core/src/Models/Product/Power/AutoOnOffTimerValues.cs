/*
 * Indexes of the auto on/off timer choices, from five seconds to ten minutes, followed by Off and
 * then aliases.
 */
namespace OneApp.Core.Models.Product.Power;

public enum AutoOnOffTimerValues
{
	/// <summary>
	/// Values are indexes, not seconds: Timer5Seconds is 0 and Timer10Minutes is 7.
	/// </summary>
	Timer5Seconds,
	Timer10Seconds,
	Timer15Seconds,
	Timer30Seconds,
	Timer1Minute,
	Timer2Minutes,
	Timer5Minutes,
	Timer10Minutes,
	/// <summary>
	/// Off follows Timer10Minutes, so it is 8, and no alias names it.
	/// </summary>
	Off,
	/// <summary>
	/// Each alias takes its Timer member's index, so TenMinutes and Timeout10min are both 7.
	/// </summary>
	FiveSeconds = Timer5Seconds,
	Timeout5sec = Timer5Seconds,
	TenSeconds = Timer10Seconds,
	Timeout10sec = Timer10Seconds,
	FifteenSeconds = Timer15Seconds,
	Timeout15sec = Timer15Seconds,
	ThirtySeconds = Timer30Seconds,
	Timeout30sec = Timer30Seconds,
	OneMinute = Timer1Minute,
	Timeout1min = Timer1Minute,
	TwoMinutes = Timer2Minutes,
	Timeout2min = Timer2Minutes,
	FiveMinutes = Timer5Minutes,
	Timeout5min = Timer5Minutes,
	TenMinutes = Timer10Minutes,
	Timeout10min = Timer10Minutes
}
