namespace OneApp.Utilities.Timers;

/// <summary>
/// Makes the real timers.
/// </summary>
public class DefaultTimerFactory : ITimerFactory
{
    public OneShotTimer CreateOneShotTimer(Action<object> callback, object state, int millisecondsDueTime)
    {
        return new OneShotTimer(callback, state, millisecondsDueTime);
    }

    public Timer CreateTimer(Action<object> callback, object state, int millisecondsDueTime, int millisecondsPeriod,
        bool waitForCallbackBeforeNextPeriod = false)
    {
        return new Timer(callback, state, millisecondsDueTime, millisecondsPeriod, waitForCallbackBeforeNextPeriod);
    }
}
