using System.Reactive.Linq;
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
    /// True when the source pushes a value matching the predicate within the timeout. A failing
    /// source is subscribed again up to retryCount times; a timeout or a last failure gives false.
    /// </summary>
    public static async Task<bool> WaitWithTimeoutAsync<T>(this IObservable<T> source, Func<T, bool> predicate, TimeSpan timeout, int? retryCount = null)
    {
        var matching = source.Where(predicate);
        if (retryCount.HasValue)
        {
            matching = matching.Retry(retryCount.Value + 1);
        }

        try
        {
            await matching.FirstAsync().Timeout(timeout);
            return true;
        }
        catch (Exception exception)
        {
            _logger.Warn($"No matching {typeof(T).Name} within {timeout}: {exception.Message}");
            return false;
        }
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
