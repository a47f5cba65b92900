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
