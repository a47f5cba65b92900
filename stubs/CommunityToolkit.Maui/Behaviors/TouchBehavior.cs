// Stand-in for CommunityToolkit.Maui (not served): dims and scales a view while it is pressed and
// brings it back on release. Presses arrive through a pointer gesture recognizer added to the view;
// without a handler (no screen) the values are set at once instead of animated.
using Microsoft.Maui.Controls;

namespace CommunityToolkit.Maui.Behaviors;

public class TouchBehavior : BaseBehavior<VisualElement>
{
    private PointerGestureRecognizer? _recognizer;

    public int DefaultAnimationDuration { get; set; }

    public double DefaultOpacity { get; set; } = 1;

    public double PressedOpacity { get; set; } = 1;

    public double DefaultScale { get; set; } = 1;

    public double PressedScale { get; set; } = 1;

    protected override void OnAttachedTo(VisualElement bindable)
    {
        base.OnAttachedTo(bindable);
        if (bindable is View view)
        {
            _recognizer = new PointerGestureRecognizer();
            _recognizer.PointerPressed += OnPressed;
            _recognizer.PointerReleased += OnReleased;
            view.GestureRecognizers.Add(_recognizer);
        }
    }

    protected override void OnDetachingFrom(VisualElement bindable)
    {
        if (_recognizer is not null && bindable is View view)
        {
            _recognizer.PointerPressed -= OnPressed;
            _recognizer.PointerReleased -= OnReleased;
            view.GestureRecognizers.Remove(_recognizer);
        }

        _recognizer = null;
        base.OnDetachingFrom(bindable);
    }

    private void OnPressed(object? sender, PointerEventArgs e) => MoveTo(PressedOpacity, PressedScale);

    private void OnReleased(object? sender, PointerEventArgs e) => MoveTo(DefaultOpacity, DefaultScale);

    private void MoveTo(double opacity, double scale)
    {
        var element = View;
        if (element is null)
        {
            return;
        }

        if (element.Handler is null)
        {
            element.Opacity = opacity;
            element.Scale = scale;
            return;
        }

        var length = (uint)Math.Max(0, DefaultAnimationDuration);
        _ = element.FadeToAsync(opacity, length);
        _ = element.ScaleToAsync(scale, length);
    }
}
