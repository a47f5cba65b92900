using OneApp.Logging;

namespace OneApp.Utilities.Timers;

/// <summary>
/// Passes changing values on to an action at most once per interval; values given within an
/// interval are merged into the latest one, which is passed on when the interval ends. With
/// executeFirstValueImmediately the value that opens an interval is passed on at once, otherwise
/// at the interval's end. With skipUnchangedValue a value equal to the one last passed on is not
/// passed on again.
/// </summary>
/// <typeparam name="T">The value type</typeparam>
public class ThrottlingExecutor<T>
{
    private static readonly ILogger _logger = LoggerFactory.CreateLogger(nameof(ThrottlingExecutor<T>));
    private readonly Func<T, Task> _action;
    private readonly int _intervalInMs;
    private readonly bool _executeFirstValueImmediately;
    private readonly bool _skipUnchangedValue;
    private readonly object _sync = new();
    private System.Threading.Timer? _timer;
    private bool _hasPendingValue;
    private bool _hasExecutedValue;
    private T _executedValue = default!;

    public ThrottlingExecutor(Action<T> action, int intervalInMs, bool executeFirstValueImmediately = true, bool skipUnchangedValue = true)
        : this(value =>
        {
            action(value);
            return Task.CompletedTask;
        }, intervalInMs, executeFirstValueImmediately, skipUnchangedValue)
    {
    }

    public ThrottlingExecutor(Func<T, Task> action, int intervalInMs, bool executeFirstValueImmediately = true, bool skipUnchangedValue = true)
    {
        _action = action;
        _intervalInMs = intervalInMs;
        _executeFirstValueImmediately = executeFirstValueImmediately;
        _skipUnchangedValue = skipUnchangedValue;
    }

    /// <summary>
    /// The latest value given.
    /// </summary>
    public T Value { get; private set; } = default!;

    /// <summary>
    /// True from a change until the interval after the last passed-on value has ended, the time in
    /// which the target may still echo older values back.
    /// </summary>
    public bool VerificationPending
    {
        get
        {
            lock (_sync)
            {
                return _timer != null;
            }
        }
    }

    public void ChangeValue(T value)
    {
        bool executeNow = false;
        lock (_sync)
        {
            Value = value;
            if (_timer == null)
            {
                _timer = new System.Threading.Timer(OnIntervalEnded, null, _intervalInMs, Timeout.Infinite);
                executeNow = _executeFirstValueImmediately;
                _hasPendingValue = !executeNow;
            }
            else
            {
                _hasPendingValue = true;
            }
        }

        if (executeNow)
        {
            Execute(value);
        }
    }

    private void OnIntervalEnded(object? state)
    {
        T value;
        lock (_sync)
        {
            _timer?.Dispose();
            if (!_hasPendingValue)
            {
                _timer = null;
                return;
            }

            // The pending value is passed on and opens the next interval.
            _hasPendingValue = false;
            value = Value;
            _timer = new System.Threading.Timer(OnIntervalEnded, null, _intervalInMs, Timeout.Infinite);
        }

        Execute(value);
    }

    private async void Execute(T value)
    {
        lock (_sync)
        {
            if (_skipUnchangedValue && _hasExecutedValue && EqualityComparer<T>.Default.Equals(_executedValue, value))
            {
                return;
            }

            _hasExecutedValue = true;
            _executedValue = value;
        }

        try
        {
            await _action(value);
        }
        catch (Exception exception)
        {
            _logger.Error(exception, "Throttled action failed");
        }
    }
}
