/*
 * Cooldown options; four have explicit second counts and the rest number onward from them.
 */
namespace OneApp.Core.Models.Messaging 
{
	public enum CooldownDuration
	{
		None,
		//IMPORTANT: This value can't be less than 3 seconds.
		AvoidSpamThreeSecondsInSec = 3,
		TenSecondsInSec = 10,
		TwoMinutesInSec = 120,
		/// <summary>
		/// Actionable follows TwoMinutesInSec, so it is 121, Default is 122, and so on.
		/// </summary>
		Actionable,
		Default,
		Disable,
		HalfMinute,
		Long,
		LongMessage,
		Medium,
		NoCooldown,
		NotificationCooldown,
		Set10s,
		Short,
		ShortCooldown,
		ShortMessage,
		SuperShort,
		TenSeconds,
		ThirtySeconds,
		Transient,
		TwoMinutes,
		VeryLongMessage,
		VeryShort
	}
}
