namespace OneApp.Utilities.Threading;

/// <summary>
/// A lock that can be awaited: one holder at a time, released by disposing what the lock call
/// returns. A wait with a timeout throws <see cref="TimeoutException"/> when the lock is not got
/// in time.
/// </summary>
public class AsyncLock
{
    private readonly SemaphoreSlim _semaphore = new(1, 1);

    public async Task<IDisposable> LockAsync()
    {
        await _semaphore.WaitAsync().ConfigureAwait(false);
        return new Releaser(_semaphore);
    }

    public async Task<IDisposable> LockAsync(TimeSpan timeout)
    {
        if (!await _semaphore.WaitAsync(timeout).ConfigureAwait(false))
        {
            throw new TimeoutException($"Could not get the lock within {timeout}");
        }

        return new Releaser(_semaphore);
    }

    public IDisposable Lock()
    {
        _semaphore.Wait();
        return new Releaser(_semaphore);
    }

    private sealed class Releaser : IDisposable
    {
        private SemaphoreSlim? _semaphore;

        public Releaser(SemaphoreSlim semaphore)
        {
            _semaphore = semaphore;
        }

        public void Dispose()
        {
            // Releases once, however often it is disposed.
            Interlocked.Exchange(ref _semaphore, null)?.Release();
        }
    }
}
