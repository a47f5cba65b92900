using Android.Views;
using CommunityToolkit.Mvvm.Input;
using OneApp.Platforms.Android.Listeners;
using Xunit;

namespace OneApp.Tests.Android;

public class RalvinexSimpleGestureListenerTests
{
    [Fact]
    public void AFlingDownTheScreenRunsTheSwipeDownCommandAndAFlingUpTheSwipeUpCommand()
    {
        var swipes = new List<string>();
        var listener = new RalvinexSimpleGestureListener
        {
            SwipeUpCommand = new RelayCommand(() => swipes.Add("up")),
            SwipeDownCommand = new RelayCommand(() => swipes.Add("down")),
        };
        var top = new MotionEvent(MotionEventActions.Down, 0, 0, 0, (0, 200f, 100f));
        var bottom = new MotionEvent(MotionEventActions.Up, 0, 0, 0, (0, 200f, 600f));

        // Screen y grows downward: from y 100 to y 600 is a fling down, and back is a fling up.
        listener.OnFling(top, bottom, 0, 2000);
        listener.OnFling(bottom, top, 0, -2000);

        Assert.Equal(new[] { "down", "up" }, swipes);
    }
}
