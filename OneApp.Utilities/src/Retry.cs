namespace OneApp.Utilities;

/// <summary>
/// Runs an operation again, after a fixed interval, until it succeeds or the attempts run out.
/// </summary>
public static class Retry
{
    /// <summary>
    /// Runs the action up to maxAttemptCount times, waiting retryInterval after each attempt that
    /// throws. When every attempt throws, their exceptions are thrown together.
    /// </summary>
    public static async Task DoAsync(Func<Task> action, TimeSpan retryInterval, int maxAttemptCount)
    {
        var exceptions = new List<Exception>();

        for (var attempt = 0; attempt < maxAttemptCount; attempt++)
        {
            if (attempt > 0)
            {
                await Task.Delay(retryInterval).ConfigureAwait(false);
            }

            try
            {
                await action().ConfigureAwait(false);
                return;
            }
            catch (Exception ex)
            {
                exceptions.Add(ex);
            }
        }

        throw new AggregateException(exceptions);
    }

    /// <summary>
    /// Runs the action up to maxAttemptCount times, until isSuccess accepts its result, waiting
    /// retryInterval between attempts. An attempt that throws counts as failed and its exception
    /// goes to onError. Returns the last result (default when the last attempt threw).
    /// </summary>
    public static async Task<T> DoAsync<T>(Func<Task<T>> action, Func<T, bool> isSuccess, TimeSpan retryInterval, int maxAttemptCount, Action<Exception> onError = null, CancellationToken cancellationToken = default)
    {
        T result = default;

        for (var attempt = 0; attempt < maxAttemptCount; attempt++)
        {
            if (attempt > 0)
            {
                await Task.Delay(retryInterval, cancellationToken).ConfigureAwait(false);
            }

            cancellationToken.ThrowIfCancellationRequested();

            try
            {
                result = await action().ConfigureAwait(false);
                if (isSuccess(result))
                {
                    return result;
                }
            }
            catch (OperationCanceledException) when (cancellationToken.IsCancellationRequested)
            {
                throw;
            }
            catch (Exception ex)
            {
                result = default;
                onError?.Invoke(ex);
            }
        }

        return result;
    }
}
