namespace OneApp.Views.ProductControl;

/// <summary>
/// Scrolls a scroll view to a vertical offset over a given time with an easing, which the built-in
/// animated scroll does not offer.
/// </summary>
public static class ScrollViewExtensions
{
    /// <summary>
    /// Completes when the animation ends or is cancelled; a new call on the same view replaces a
    /// running one.
    /// </summary>
    public static Task ScrollVerticalAsync(this ScrollView scrollView, double y, uint length, Easing easing)
    {
        var completion = new TaskCompletionSource<bool>();
        var animation = new Animation(value => scrollView.ScrollToAsync(scrollView.ScrollX, value, false), scrollView.ScrollY, y);
        animation.Commit(scrollView, nameof(ScrollVerticalAsync), length: length, easing: easing,
            finished: (_, cancelled) => completion.TrySetResult(cancelled));
        return completion.Task;
    }
}
