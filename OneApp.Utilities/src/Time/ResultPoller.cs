namespace OneApp.Utilities.Time;

/// <summary>
/// Calls the poll action every interval until it, or anyone else, hands in a result with
/// SetResult or the tick count runs out. StartPollForResultAsync gives the result, or default when
/// the ticks ran out; starting again ends a running poll with default. A cancelled token cancels
/// the poll.
/// </summary>
public class ResultPoller<T>
{
    private readonly object _lock = new();
    private readonly CountDownTimer _timer;
    private readonly Action _pollAction;
    private TaskCompletionSource<T>? _completion;

    public ResultPoller(double pollIntervalInMilliseconds, int pollCountMax, Action pollAction)
    {
        _pollAction = pollAction;
        _timer = new CountDownTimer(pollIntervalInMilliseconds, pollCountMax)
        {
            IntervalElapsedCallback = OnTick
        };
    }

    public int CurrentTick => _timer.CurrentTick;

    public bool IsCounterRunning => _timer.IsRunning;

    /// <summary>
    /// Polls with the interval and tick count given at construction.
    /// </summary>
    public Task<T> StartPollForResultAsync(CancellationToken cancellationToken = default)
    {
        return StartPollForResultAsync(0, 0, cancellationToken);
    }

    /// <summary>
    /// Polls with this interval and tick count (the constructor's where they are not positive).
    /// </summary>
    public async Task<T> StartPollForResultAsync(double pollIntervalInMilliseconds, int pollCountMax, CancellationToken cancellationToken = default)
    {
        TaskCompletionSource<T> completion;
        lock (_lock)
        {
            _completion?.TrySetResult(default!);
            completion = _completion = new TaskCompletionSource<T>(TaskCreationOptions.RunContinuationsAsynchronously);
            if (pollIntervalInMilliseconds > 0 && pollCountMax > 0)
            {
                _timer.Start(pollIntervalInMilliseconds, pollCountMax);
            }
            else
            {
                _timer.Start();
            }
        }

        try
        {
            using (cancellationToken.Register(() => completion.TrySetCanceled(cancellationToken)))
            {
                return await completion.Task.ConfigureAwait(false);
            }
        }
        finally
        {
            lock (_lock)
            {
                if (_completion == completion)
                {
                    _timer.Stop();
                    _completion = null;
                }
            }
        }
    }

    /// <summary>
    /// Ends the running poll with the result. Without a running poll it does nothing.
    /// </summary>
    public void SetResult(T result)
    {
        lock (_lock)
        {
            _completion?.TrySetResult(result);
        }
    }

    /// <summary>
    /// Stops the ticking and ends a running poll with default.
    /// </summary>
    public void Reset()
    {
        lock (_lock)
        {
            _timer.Stop();
            _completion?.TrySetResult(default!);
            _completion = null;
        }
    }

    private void OnTick()
    {
        _pollAction();
        lock (_lock)
        {
            if (_timer.HasFinished)
            {
                _completion?.TrySetResult(default!);
            }
        }
    }
}
