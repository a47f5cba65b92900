namespace OneApp.Utilities.Timers;

/// <summary>
/// Calls the callback, with the state, after the due time and then every period. With
/// waitForCallbackBeforeNextPeriod the next period starts only when the callback has returned,
/// so callbacks never overlap.
/// </summary>
public class Timer : IDisposable
{
    private readonly System.Threading.Timer _timer;
    private readonly Action<object> _callback;
    private readonly int _millisecondsPeriod;
    private readonly bool _waitForCallbackBeforeNextPeriod;
    private volatile bool _disposed;

    public Timer(Action<object> callback, object state, int millisecondsDueTime, int millisecondsPeriod,
        bool waitForCallbackBeforeNextPeriod = false)
    {
        _callback = callback;
        _millisecondsPeriod = millisecondsPeriod;
        _waitForCallbackBeforeNextPeriod = waitForCallbackBeforeNextPeriod;
        _timer = new System.Threading.Timer(OnTick, state, millisecondsDueTime,
            waitForCallbackBeforeNextPeriod ? Timeout.Infinite : millisecondsPeriod);
    }

    public void Dispose()
    {
        _disposed = true;
        _timer.Dispose();
    }

    private void OnTick(object? state)
    {
        try
        {
            _callback(state!);
        }
        finally
        {
            if (_waitForCallbackBeforeNextPeriod && !_disposed)
            {
                try
                {
                    _timer.Change(_millisecondsPeriod, Timeout.Infinite);
                }
                catch (ObjectDisposedException)
                {
                    // Disposed while the callback ran.
                }
            }
        }
    }
}
