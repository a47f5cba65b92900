using System.Reactive.Linq;
using System.Reactive.Threading.Tasks;
using OneApp.Logging;

namespace OneApp.Utilities.Extensions;

public static class ObservableExtensions
{
    private static readonly ILogger _logger = LoggerFactory.CreateLogger(nameof(ObservableExtensions));

    /// <summary>
    /// Subscribes so that a failing handler or a failing source is logged instead of thrown on the
    /// thread that pushed the value. A handler failure leaves the subscription in place, so later
    /// values still arrive.
    /// </summary>
    public static IDisposable GuardedSubscribe<T>(this IObservable<T> source, Action<T> onNext)
    {
        return source.Subscribe(new GuardedObserver<T>(onNext));
    }

    /// <summary>
    /// Waits for the first value that matches the predicate, at most the timeout per attempt. A
    /// timeout, an error or an end without a match fails the attempt; with retries the source is
    /// subscribed again that many more times. True when a matching value arrived.
    /// </summary>
    public static async Task<bool> WaitWithTimeoutAsync<T>(this IObservable<T> source, Func<T, bool> predicate, TimeSpan timeout, int? retries = null)
    {
        var attempts = 1 + Math.Max(0, retries ?? 0);
        for (var attempt = 1; attempt <= attempts; attempt++)
        {
            try
            {
                await source.FirstAsync(x => predicate(x)).Timeout(timeout).ToTask().ConfigureAwait(false);
                return true;
            }
            catch (Exception exception)
            {
                _logger.Warn($"Waiting for {typeof(T).Name} failed (attempt {attempt} of {attempts}): {exception.Message}");
            }
        }

        return false;
    }

    private sealed class GuardedObserver<T> : IObserver<T>
    {
        private readonly Action<T> _onNext;

        public GuardedObserver(Action<T> onNext)
        {
            _onNext = onNext;
        }

        public void OnNext(T value)
        {
            try
            {
                _onNext(value);
            }
            catch (Exception exception)
            {
                _logger.Error(exception, $"Subscriber failed handling {typeof(T).Name}");
            }
        }

        public void OnError(Exception error)
        {
            _logger.Error(error, $"Observable of {typeof(T).Name} failed");
        }

        public void OnCompleted()
        {
        }
    }
}
