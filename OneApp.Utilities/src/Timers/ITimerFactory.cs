/*
 * Creates one-shot or periodic timers from a callback, a state object, and millisecond due and
 * period times.
 */
namespace OneApp.Utilities.Timers;

public interface ITimerFactory
{
	OneShotTimer CreateOneShotTimer(Action<object> callback, object state, int millisecondsDueTime);

	Timer CreateTimer(Action<object> callback, object state, int millisecondsDueTime, int millisecondsPeriod,
		bool waitForCallbackBeforeNextPeriod = false);
}
