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
	FifteenSeconds,
	FiveMinutes,
	FiveSeconds,
	Off,
	OneMinute,
	TenMinutes,
	TenSeconds,
	ThirtySeconds,
	Timeout10min,
	Timeout10sec,
	Timeout15sec,
	Timeout1min,
	Timeout2min,
	Timeout30sec,
	Timeout5min,
	Timeout5sec,
	TwoMinutes
}
