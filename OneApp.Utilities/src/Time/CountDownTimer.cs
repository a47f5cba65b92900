namespace OneApp.Utilities.Time;

/// <summary>
/// Ticks every interval until MaxTicks ticks have passed, calling IntervalElapsedCallback on each
/// tick. On the last tick HasFinished is already true when the callback runs, and the timer then
/// stops by itself. Start begins a new count.
/// </summary>
public class CountDownTimer : IDisposable
{
    private readonly object _lock = new();
    private readonly double _intervalInMilliseconds;
    private readonly int _maxTicks;
    private System.Threading.Timer? _timer;
    private int _tick;

    public CountDownTimer(double intervalInMilliseconds, int maxTicks)
    {
        _intervalInMilliseconds = intervalInMilliseconds;
        _maxTicks = maxTicks;
        MaxTicks = maxTicks;
    }

    public Action? IntervalElapsedCallback { get; set; }

    public int MaxTicks { get; private set; }

    public int CurrentTick => _tick;

    public int RemainingTicks => Math.Max(0, MaxTicks - _tick);

    public bool HasFinished => _tick >= MaxTicks;

    public bool IsRunning
    {
        get
        {
            lock (_lock)
            {
                return _timer != null;
            }
        }
    }

    /// <summary>
    /// Starts a new count with the interval and tick count given at construction.
    /// </summary>
    public void Start()
    {
        Start(_intervalInMilliseconds, _maxTicks);
    }

    public void Start(double intervalInMilliseconds, int maxTicks)
    {
        lock (_lock)
        {
            _timer?.Dispose();
            MaxTicks = maxTicks;
            _tick = 0;
            var interval = TimeSpan.FromMilliseconds(intervalInMilliseconds);
            _timer = new System.Threading.Timer(OnTick, null, interval, interval);
        }
    }

    public void Stop()
    {
        lock (_lock)
        {
            _timer?.Dispose();
            _timer = null;
        }
    }

    public void Dispose()
    {
        Stop();
    }

    private void OnTick(object? state)
    {
        lock (_lock)
        {
            if (_timer == null || _tick >= MaxTicks)
            {
                return;
            }

            _tick++;
            if (_tick >= MaxTicks)
            {
                _timer.Dispose();
                _timer = null;
            }
        }

        IntervalElapsedCallback?.Invoke();
    }
}
