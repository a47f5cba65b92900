/*
 * Timer states. Running is an alias that shares the value of Started, which is 0.
 */
namespace OneApp.Core.Models.Product.AlarmsAndTimers;

public enum TimerStateEnum
{
	Started,
	Paused,
	Active,
	Inactive,
	Running = Started
}
