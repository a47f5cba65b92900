/*
 * Abstract base for a rounded header badge that slides up with the page and can fade out as it
 * scrolls. Animate takes the scroll offset, and CheckScroll moves the badge by that offset and
 * sets its opacity over the first 50 units. OnTouch receives touch events from outside the view. A
 * release inside the badge's screen bounds, as reported through ViewScreenBoundsEffect, is passed
 * to the subclass's OnTouched. An invisible or fully transparent badge never counts as touched.
 */
using OneApp.Controls.Effects;
using OneApp.Controls.Styles;
using OneApp.Extensions;
using OneApp.Styles;
using Microsoft.Maui.Controls.Shapes;

namespace OneApp.Controls.Views.Specifics;

public abstract class ProductControlHeaderInfoViewBase : Border
{
    const double MaxScroll = 50;
    const double ControlHeight = 40;

    /// <summary>
    /// This is protected so subclasses that override CheckScroll can read the offset; it is clamped
    /// to zero there.
    /// </summary>
    protected double _currentScroll = 0;

    private bool _setOpacityOnScroll = true;

    protected abstract void OnTouched(TouchBOEventArgs args);

    /// <summary>
    /// With animate the badge fades out as the content scrolls. With showDivider the badge gets a
    /// thin grey outline that sets it off from the header.
    /// </summary>
    public ProductControlHeaderInfoViewBase(bool animate = true, bool showDivider = false)
    {
        _setOpacityOnScroll = animate;

        Padding = new Thickness(SharedDimens.Spacing16, SharedDimens.Spacing8);
        Margin = new Thickness(0, ControlHeight, 0, 28);
        StrokeShape = new RoundRectangle { CornerRadius = SharedDimens.SmallCornerRadius };
        BackgroundColor = RalvinexColors.ActionGrey;
        HorizontalOptions = LayoutOptions.Center;
        HeightRequest = ControlHeight;
        if (showDivider)
        {
            Stroke = RalvinexColors.SelectedGrey;
            StrokeThickness = 1;
        }

        // The effect supplies the bounds that IsTouchingMe reads through
        // GetScreenBoundsFromEffect. If no bounds are available, the hit test yields false.
        Effects.Add(new ViewScreenBoundsEffect());
        _setOpacityOnScroll = animate;
    }

    public void OnTouch(TouchBOEventArgs args)
    {
        // Only a Released event inside the bounds counts as a tap.
        if (IsTouchingMe(args) && args.Type == TouchBOActionType.Released)
        {
            OnTouched(args);
        }
    }

    public bool IsTouchingMe(TouchBOEventArgs args)
    {
        if (Opacity <= 0 || IsVisible == false)
        {
            return false;
        }

        return this.GetScreenBoundsFromEffect()?.Contains(args.PointerScreenLocationAsDp) ?? false;
    }

    public void Animate(double scrollY)
    {
        _currentScroll = scrollY;
        CheckScroll();
    }

    protected virtual void CheckScroll()
    {
        if (_currentScroll < 0)
        {
            _currentScroll = 0;
        }

        // The negative translation moves the badge up by the same amount the content has scrolled.
        TranslationY = -_currentScroll;

        if (_setOpacityOnScroll == true)
        {
            // For example, a scroll of 0 gives 1, 25 gives 0.5, and 50 or more gives 0 or less,
            // which the clamp then holds at 0.
            var op = (MaxScroll - _currentScroll) / MaxScroll;
            Opacity = Math.Min(Math.Max(op, 0), 1);
        }
    }
}
