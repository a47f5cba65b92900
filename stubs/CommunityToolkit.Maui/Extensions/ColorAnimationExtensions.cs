// Stand-in for CommunityToolkit.Maui (not served): animates a view's background colour to a new
// colour. Without a handler (no screen to animate on) the colour is set at once.
using Microsoft.Maui.Controls;
using Microsoft.Maui.Graphics;

namespace CommunityToolkit.Maui.Extensions;

public static class ColorAnimationExtensions
{
    private const string AnimationName = nameof(BackgroundColorTo);

    /// <summary>Returns true when the animation was cancelled before it ended.</summary>
    public static Task<bool> BackgroundColorTo(this VisualElement element, Color color, uint rate = 16, uint length = 250, Easing? easing = null, CancellationToken token = default)
    {
        if (element.Handler is null)
        {
            element.BackgroundColor = color;
            return Task.FromResult(false);
        }

        var from = element.BackgroundColor ?? Colors.Transparent;
        var completion = new TaskCompletionSource<bool>();
        var animation = new Animation(progress => element.BackgroundColor = Blend(from, color, progress));
        element.Animate(AnimationName, animation, rate, length, easing, (_, cancelled) => completion.TrySetResult(cancelled));
        token.Register(() => element.AbortAnimation(AnimationName));
        return completion.Task;
    }

    private static Color Blend(Color from, Color to, double progress)
    {
        var amount = (float)progress;
        return new Color(
            from.Red + (to.Red - from.Red) * amount,
            from.Green + (to.Green - from.Green) * amount,
            from.Blue + (to.Blue - from.Blue) * amount,
            from.Alpha + (to.Alpha - from.Alpha) * amount);
    }
}
