using OneApp.Utilities.Time;
using Xunit;

namespace OneApp.Tests.Utilities;

public class PollingTests
{
    [Fact]
    public async Task PollerEndsWithTheResultSetDuringAPollOrDefaultWhenTicksRunOut()
    {
        ResultPoller<bool>? poller = null;
        poller = new ResultPoller<bool>(10, 50, () =>
        {
            if (poller!.CurrentTick == 3)
            {
                poller.SetResult(true);
            }
        });

        Assert.True(await poller.StartPollForResultAsync());
        Assert.False(poller.IsCounterRunning);

        var ticks = 0;
        var neverSet = new ResultPoller<string>(10, 3, () => ticks++);
        Assert.Null(await neverSet.StartPollForResultAsync());
        Assert.Equal(3, ticks);
    }

    [Fact]
    public async Task PollerIsCancelledByItsToken()
    {
        var poller = new ResultPoller<bool>(10, 1000, () => { });
        using var cancellation = new CancellationTokenSource(30);

        await Assert.ThrowsAnyAsync<OperationCanceledException>(() => poller.StartPollForResultAsync(cancellation.Token));
    }

    [Fact]
    public async Task CountDownTimerReportsFinishedOnItsLastTick()
    {
        var finishedSeen = new List<bool>();
        var done = new TaskCompletionSource();
        var timer = new CountDownTimer(200, 3);
        timer.IntervalElapsedCallback = () =>
        {
            finishedSeen.Add(timer.HasFinished);
            if (timer.HasFinished)
            {
                done.TrySetResult();
            }
        };

        timer.Start();
        await done.Task.WaitAsync(TimeSpan.FromSeconds(5));

        Assert.Equal(new[] { false, false, true }, finishedSeen);
        Assert.Equal(0, timer.RemainingTicks);
    }
}
