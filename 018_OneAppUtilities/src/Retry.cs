namespace OneApp.Utilities;

/// <summary>
/// Runs an asynchronous action again, after a pause, until it succeeds or the attempts run out.
/// </summary>
public static class Retry
{
    /// <summary>
    /// Up to maxAttemptCount attempts while isSuccess rejects the result or the action throws; each
    /// exception goes to onError and the last result is returned. Cancellation ends the attempts with
    /// a TaskCanceledException.
    /// </summary>
    public static async Task<T> DoAsync<T>(Func<Task<T>> action, Func<T, bool> isSuccess, TimeSpan retryInterval, int maxAttemptCount,
        Action<Exception>? onError = null, CancellationToken cancellationToken = default)
    {
        T result = default!;
        for (var attempt = 0; attempt < maxAttemptCount; attempt++)
        {
            if (attempt > 0)
            {
                await Task.Delay(retryInterval, cancellationToken).ConfigureAwait(false);
            }

            if (cancellationToken.IsCancellationRequested)
            {
                throw new TaskCanceledException();
            }

            try
            {
                result = await action().ConfigureAwait(false);
                if (isSuccess(result))
                {
                    return result;
                }
            }
            catch (Exception ex) when (ex is not OperationCanceledException)
            {
                onError?.Invoke(ex);
            }
        }

        return result;
    }

    /// <summary>
    /// Up to maxAttemptCount attempts while the action throws; when every attempt throws, the
    /// exceptions are thrown together.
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
}
