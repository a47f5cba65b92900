// The host's main thread for OneApp: a queue of work run in order on the thread that created it,
// with the SynchronizationContext and the MAUI dispatcher (IDispatcherProvider) that post to it,
// as the UI thread's looper does on a phone.
using System.Collections.Concurrent;
using Microsoft.Maui.Dispatching;

namespace OneApp.Host;

public sealed class HostMainThread : SynchronizationContext, IDispatcherProvider, IDispatcher
{
    private readonly BlockingCollection<Action> _queue = new();
    private readonly int _threadId = Environment.CurrentManagedThreadId;

    public bool IsMainThread => Environment.CurrentManagedThreadId == _threadId;

    /// <summary>Runs the queued work on this thread until none has come for <paramref name="idle"/>.</summary>
    public void RunUntilIdle(TimeSpan idle)
    {
        while (_queue.TryTake(out var action, idle))
        {
            action();
        }
    }

    public override void Post(SendOrPostCallback d, object? state) => _queue.Add(() => d(state));

    public override void Send(SendOrPostCallback d, object? state)
    {
        if (IsMainThread)
        {
            d(state);
            return;
        }
        using var done = new ManualResetEventSlim();
        _queue.Add(() => { try { d(state); } finally { done.Set(); } });
        done.Wait();
    }

    public override SynchronizationContext CreateCopy() => this;

    IDispatcher? IDispatcherProvider.GetForCurrentThread() => IsMainThread ? this : null;

    bool IDispatcher.IsDispatchRequired => !IsMainThread;

    bool IDispatcher.Dispatch(Action action)
    {
        _queue.Add(action);
        return true;
    }

    bool IDispatcher.DispatchDelayed(TimeSpan delay, Action action)
    {
        Task.Delay(delay).ContinueWith(_ => _queue.Add(action));
        return true;
    }

    IDispatcherTimer IDispatcher.CreateTimer() => new Timer(this);

    /// <summary>A dispatcher timer whose ticks run on the main thread.</summary>
    private sealed class Timer : IDispatcherTimer
    {
        private readonly HostMainThread _thread;
        private System.Threading.Timer? _timer;

        public Timer(HostMainThread thread) => _thread = thread;

        public TimeSpan Interval { get; set; }
        public bool IsRepeating { get; set; } = true;
        public bool IsRunning => _timer != null;
        public event EventHandler? Tick;

        public void Start()
        {
            Stop();
            _timer = new System.Threading.Timer(_ => _thread._queue.Add(OnTick), null, Interval, IsRepeating ? Interval : Timeout.InfiniteTimeSpan);
        }

        public void Stop()
        {
            _timer?.Dispose();
            _timer = null;
        }

        private void OnTick()
        {
            if (!IsRepeating)
            {
                Stop();
            }
            Tick?.Invoke(this, EventArgs.Empty);
        }
    }
}
