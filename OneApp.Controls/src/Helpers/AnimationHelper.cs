using Microsoft.Maui.Controls.Shapes;

namespace OneApp.Controls.Helpers;

/// <summary>
/// Animations of a view's size and of a border's corner radius, in the form of the built-in
/// TranslateTo: each returns true when the animation was cancelled.
/// </summary>
public static class AnimationHelper
{
    public static Task<bool> WidthTo(this VisualElement view, double width, uint length = 250, Easing easing = null)
    {
        // A view without a requested width starts from its laid-out width.
        var start = view.WidthRequest >= 0 ? view.WidthRequest : view.Width;
        return AnimateAsync(view, nameof(WidthTo), start, width, value => view.WidthRequest = value, length, easing);
    }

    public static Task<bool> HeightTo(this VisualElement view, double height, uint length = 250, Easing easing = null)
    {
        var start = view.HeightRequest >= 0 ? view.HeightRequest : view.Height;
        return AnimateAsync(view, nameof(HeightTo), start, height, value => view.HeightRequest = value, length, easing);
    }

    /// <summary>
    /// The border's shape becomes a rounded rectangle if it is not one already.
    /// </summary>
    public static Task<bool> CornerRadiusTo(this Border border, double cornerRadius, uint length = 250, Easing easing = null)
    {
        if (border.StrokeShape is not RoundRectangle shape)
        {
            shape = new RoundRectangle();
            border.StrokeShape = shape;
        }

        return AnimateAsync(border, nameof(CornerRadiusTo), shape.CornerRadius.TopLeft, cornerRadius,
            value => shape.CornerRadius = new CornerRadius(value), length, easing);
    }

    private static Task<bool> AnimateAsync(VisualElement view, string name, double start, double end, Action<double> step,
        uint length, Easing easing)
    {
        var completion = new TaskCompletionSource<bool>();
        new Animation(step, start, end).Commit(view, name, 16, length, easing ?? Easing.Linear,
            (_, cancelled) => completion.TrySetResult(cancelled));
        return completion.Task;
    }
}
