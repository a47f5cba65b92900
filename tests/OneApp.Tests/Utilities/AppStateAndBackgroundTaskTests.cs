using System.Reactive.Subjects;
using OneApp.Utilities.App;
using OneApp.Utilities.Extensions;
using OneApp.Utilities.Threading;
using Xunit;

namespace OneApp.Tests.Utilities;

public class AppStateAndBackgroundTaskTests
{
    [Fact]
    public async Task StateSetByTheAppIsReadUnderTheNamesOthersCheckAndRaisedOnlyOnChange()
    {
        var handler = new ApplicationStateHandler();
        handler.SetApplicationState(ApplicationState.Active);
        Assert.True(ApplicationStateHandler.ApplicationState is ApplicationState.Foreground);

        var changes = 0;
        EventHandler counter = (_, _) => changes++;
        ApplicationStateHandler.ApplicationStateChanged += counter;
        try
        {
            var wentToBackground = ApplicationStateHandler.WaitForApplicationStateToChangeAsync(ApplicationState.InBackground);
            Assert.False(wentToBackground.IsCompleted);

            handler.SetApplicationState(ApplicationState.Background);
            handler.SetApplicationState(ApplicationState.Background);

            await wentToBackground.WaitAsync(TimeSpan.FromSeconds(5));
            Assert.Equal(1, changes);
        }
        finally
        {
            ApplicationStateHandler.ApplicationStateChanged -= counter;
            handler.SetApplicationState(ApplicationState.Active);
        }
    }

    [Fact]
    public async Task BackgroundFailureIsSwallowedUnlessAbortOnFail()
    {
        await BackgroundTask.RunNonBlocking(Task.FromException(new InvalidOperationException()));

        await Assert.ThrowsAsync<InvalidOperationException>(() =>
            BackgroundTask.RunNonBlocking(Task.FromException(new InvalidOperationException()), abortOnFail: true));
    }

    [Fact]
    public void GuardedSubscriptionOutlivesAFailingHandler()
    {
        var subject = new Subject<int>();
        var seen = new List<int>();
        using var subscription = subject.GuardedSubscribe(value =>
        {
            if (value == 1)
            {
                throw new InvalidOperationException();
            }

            seen.Add(value);
        });

        subject.OnNext(1);
        subject.OnNext(2);

        Assert.Equal(new[] { 2 }, seen);
    }
}
