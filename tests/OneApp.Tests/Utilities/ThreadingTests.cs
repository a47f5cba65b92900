using OneApp.Utilities.Commands;
using OneApp.Utilities.Threading;
using OneApp.Utilities.Timers;
using Xunit;

namespace OneApp.Tests.Utilities;

public class ThreadingTests
{
    [Fact]
    public async Task LockWithTimeoutThrowsWhileHeldAndIsFreeAfterRelease()
    {
        var asyncLock = new AsyncLock();
        var held = await asyncLock.LockAsync();

        await Assert.ThrowsAsync<TimeoutException>(() => asyncLock.LockAsync(TimeSpan.FromMilliseconds(50)));

        held.Dispose();
        held.Dispose();
        using (await asyncLock.LockAsync(TimeSpan.FromMilliseconds(50)))
        {
        }
    }

    [Fact]
    public async Task GuardedCommandDoesNotRunAgainWhileRunning()
    {
        var runs = 0;
        var release = new TaskCompletionSource();
        var command = new GuardedRelayCommand(async () =>
        {
            runs++;
            await release.Task;
        });

        command.Execute(null);
        Assert.False(command.CanExecute(null));
        command.Execute(null);
        release.SetResult();
        await Task.Delay(50);

        Assert.Equal(1, runs);
        Assert.True(command.CanExecute(null));
    }

    [Fact]
    public async Task ThrottlerPassesTheFirstAndThenOnlyTheLatestValuePerInterval()
    {
        var passed = new List<int>();
        var executor = new ThrottlingExecutor<int>(v => { lock (passed) passed.Add(v); }, 200);

        executor.ChangeValue(1);
        executor.ChangeValue(2);
        executor.ChangeValue(3);
        await Task.Delay(600);

        lock (passed)
        {
            Assert.Equal(new[] { 1, 3 }, passed);
        }
    }

    [Fact]
    public async Task OneShotTimerFiresOnceAndNotAfterDispose()
    {
        var fired = 0;
        using (new OneShotTimer(_ => Interlocked.Increment(ref fired), null!, 20))
        {
            await Task.Delay(200);
        }

        var cancelled = new OneShotTimer(_ => Interlocked.Increment(ref fired), null!, 100);
        cancelled.Dispose();
        await Task.Delay(200);

        Assert.Equal(1, fired);
    }
}
