namespace OneApp.Utilities.Timers;

/// <summary>
/// Calls the callback once, with the state, after the due time. Disposing before then cancels it.
/// </summary>
public class OneShotTimer : IDisposable
{
    private readonly System.Threading.Timer _timer;

    public OneShotTimer(Action<object> callback, object state, int millisecondsDueTime)
    {
        _timer = new System.Threading.Timer(s => callback(s!), state, millisecondsDueTime, Timeout.Infinite);
    }

    public void Dispose()
    {
        _timer.Dispose();
    }
}
