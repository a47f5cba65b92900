/*
 * A ScrollView that other code drives: the scroll start and end events, the bindable
 * scroll-enabled flag (false by default), the swipe commands and the touch callback are only
 * exposed here, and nothing in this class reads or raises them. The one behaviour it adds is a
 * vertical scroll with a caller-chosen duration and easing, built from a MAUI Animation.
 */
using OneApp.Controls.Effects;
using OneApp.Controls.Views.Gestures;
using OneApp.Core.Interfaces;
using System.Windows.Input;

namespace OneApp.Views.Custom;

public class GestureAwareScrollView : ScrollView, IDisableScroll
{
    public event EventHandler? ScrollEnded;
    public event EventHandler? ScrollStarted;

    public static readonly BindableProperty IsScrollEnabledProperty =
        BindableProperty.Create(nameof(IsScrollEnabled), typeof(bool), typeof(GestureAwareScrollView), false);


    public ICommand? SwipedLeftCommand { get; set; }
    public ICommand? SwipedRightCommand { get; set; }
    public Func<TouchBOEventArgs, bool>? AndroidOnlyDidOtherViewInterceptTouchAsDp { get; set; }

    /// <summary>
    /// Nothing in this class calls OnScrollStarted or OnScrollEnded, so the events fire only when
    /// outside code calls these methods.
    /// </summary>
    public void OnScrollEnded()
    {
        ScrollEnded?.Invoke(this, EventArgs.Empty);
    }

    public void OnScrollStarted()
    {
        ScrollStarted?.Invoke(this, EventArgs.Empty);
    }

    public bool IsScrollEnabled
    {
        get => (bool)GetValue(IsScrollEnabledProperty);
        set => SetValue(IsScrollEnabledProperty, value);
    }

    /// <summary>
    /// Scrolls vertically to y over length milliseconds with the given easing, where the
    /// platform's animated scroll has a fixed duration. Completes when the scroll is done.
    /// </summary>
    public Task ScrollVerticalAsync(double y, uint length, Easing easing)
    {
        var completion = new TaskCompletionSource<bool>();
        // Each tick jumps without animation to the next value between the current ScrollY and y,
        // with ticks 16 ms apart. The task gives true when the animation finishes and false when
        // it is cancelled.
        new Animation(value => ScrollToAsync(ScrollX, value, false), ScrollY, y, easing)
            .Commit(this, nameof(ScrollVerticalAsync), 16, length, finished: (_, cancelled) => completion.TrySetResult(!cancelled));
        return completion.Task;
    }
}
