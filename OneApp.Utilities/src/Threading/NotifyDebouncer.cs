namespace OneApp.Utilities.Threading;

/// <summary>
/// A class that debounces a notify-method calls using a minimal delay
/// </summary>
/// <typeparam name="TValue">Callback setter</typeparam>
public class NotifyDebouncer<TValue>
{
    /// <summary>
    /// Time window that must pass since the last Extend before Notify calls the callback directly
    /// instead of deferring it.
    /// </summary>
    private readonly TimeSpan _minDelay;

    // noticed ugly unit tests due to constructor UtcNow calls
    protected virtual DateTime UtcNow => DateTime.UtcNow;

    /// <summary>
    /// Holds only the newest value, so a deferred notification always delivers the last value
    /// passed to Notify and drops earlier ones.
    /// </summary>
    private TValue? _latestValue = default;
    private DateTime _lastExtend = DateTime.UtcNow;
    /// <summary>
    /// True while one background wait is pending; guarded by _lock so that a burst of Notify calls
    /// starts at most one wait.
    /// </summary>
    private bool _waiting = false;

    private readonly Action<TValue> _notifyMethod;
    private readonly Lock _lock = new();

    /// <summary>
    /// Constructor
    /// </summary>
    /// <param name="minDelay">Minimal delay before notification happens</param>
    /// <param name="notifyMethod">Callback setter</param>
    public NotifyDebouncer(Action<TValue> notifyMethod, TimeSpan? minDelay = default)
    {
        // With no delay given, the default is one second.
        _minDelay = minDelay ?? TimeSpan.FromSeconds(1);
        _notifyMethod = notifyMethod;
    }

    /// <summary>
    /// Renews the DateTime of the last event
    /// </summary>
    public void Extend()
    {
        _lastExtend = UtcNow;
    }

    /// <summary>
    /// Notify the controlled property with a value
    /// </summary>
    public void Notify(TValue value)
    {
        // Stored before the time check so that a wait already pending picks up this value when it
        // fires.
        _latestValue = value;
        // Example: with a 1 s delay and the last Extend 1.2 s ago, the callback runs at once on
        // the calling thread.
        if (UtcNow - _lastExtend > _minDelay)
        {
            _notifyMethod(value);
        }
        else
        {
            // Make sure there is only 1 thread waiting
            lock (_lock)
            {
                if (_waiting)
                {
                    return;
                }

                _waiting = true;
            }
            // The wait runs in the background so Notify returns without blocking the caller.
            BackgroundTask.RunNonBlocking(NotifyWhenReadyAsync(), true);
        }
    }

    protected virtual async Task DelayAsync(int delay)
    {
        await Task.Delay(delay);
    }

    private async Task NotifyWhenReadyAsync()
    {
        // Extend may be called again while this loop waits, so the gap is measured again after
        // every delay and the wait keeps going.
        var difference = UtcNow - _lastExtend;
        while (difference < _minDelay)
        {
            // Waits the elapsed time plus 1 ms, then checks again; the loop ends only once the gap
            // exceeds _minDelay.
            await DelayAsync((int)difference.TotalMilliseconds + 1);
            difference = UtcNow - _lastExtend;
        }

        // Cleared before the callback runs, so a Notify that arrives during the callback can start
        // a new wait.
        _waiting = false;
        // If the stored value is null, no notification is sent.
        if (_latestValue != null)
        {
            _notifyMethod(_latestValue);
        }
    }

}
