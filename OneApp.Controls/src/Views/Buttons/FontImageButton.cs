/*
 * Makes a rounded, tappable border around a font glyph view and forwards the glyph, size and color
 * to that inner view. A tap from the gesture recognizer or from the Android accessibility action
 * goes through OnTap. OnTap runs OnTapCommand with OnTapCommandParameter and flashes the
 * background only when the run reports success. Setting HeightRequest or WidthRequest also sets
 * the corner radius to half that value, and whichever is set last wins. These members hide the
 * base ones, so a set made through a Border or View reference leaves the radius unchanged.
 */
using System.Windows.Input;
using CommunityToolkit.Maui.Extensions;
using Microsoft.Maui.Controls.Shapes;
using OneApp.Controls.Helpers.Accessibility;
using OneApp.Controls.Views.General;
using OneApp.Core.Models.FontImage;
using OneApp.Styles;
using OneApp.Utilities.Extensions;

namespace OneApp.Controls.Views.Buttons;

public class FontImageButton : Border
{
    /// <summary>
    /// The FontColor property reads and writes the inner view directly. Only bindings or SetValue
    /// go through this bindable property and its change handler.
    /// </summary>
    public static readonly BindableProperty FontColorProperty =
        BindableProperty.Create(
            nameof(FontColor),
            typeof(Color),
            typeof(FontImageButton),
            RalvinexColors.RalvinexBlack,
            BindingMode.TwoWay,
            propertyChanged: OnFontColorChanged);

    private TapGestureRecognizer _tapGesture;
    private RoundRectangle _roundRectangle;
    private FontImageView _imageView;

    public FontImageButton()
    {
        _tapGesture = new TapGestureRecognizer();
        _tapGesture.Command = new Command(OnTap);
        AccessibilityHelper.SetAndroidAction(this, OnTap);
        GestureRecognizers.Add(_tapGesture);

        // Input transparency lets taps on the glyph reach the border's recognizer.
        _imageView = new()
        {
            InputTransparent = true,
            TextColor = RalvinexColors.RalvinexBlack,
        };

        Content = _imageView;
        StrokeThickness = 0;
        var roundRectangle = new RoundRectangle
        {
            CornerRadius = 12,
        };
        _roundRectangle = roundRectangle;

        StrokeShape = roundRectangle;
    }

    public ICommand? OnTapCommand { get; set; }

    public FontImageEnum FontImage
    {
        get => _imageView.FontImage;
        set => _imageView.FontImage = value;
    }

    public double FontSize
    {
        get => _imageView.FontSize;
        set => _imageView.FontSize = value;
    }

    public Color FontColor
    {
        get => _imageView.TextColor;
        set => _imageView.TextColor = value;
    }

    public new double HeightRequest
    {
        get => base.HeightRequest;
        set
        {
            base.HeightRequest = value;
            // Example: HeightRequest 40 gives radius 20, so a 40 by 40 button is drawn as a
            // circle.
            _roundRectangle.CornerRadius = value / 2;
        }
    }

    public new double WidthRequest
    {
        get => base.WidthRequest;
        set
        {
            base.WidthRequest = value;
            _roundRectangle.CornerRadius = value / 2;
        }
    }

    public object? OnTapCommandParameter { get; set; }

    private void OnTap()
    {
        // With a null command the comparison is false, so no animation plays. It also plays only
        // when TryExecute returns true.
        if (OnTapCommand?.TryExecute(OnTapCommandParameter) == true)
        {
            TapAnimation();
        }
    }

    private async void TapAnimation()
    {
        // Fades to action black at 20% alpha and back to transparent, 150 ms each way, stepping
        // every 16 ms.
        await this.BackgroundColorTo(RalvinexColors.ActionBlack.MultiplyAlpha(.2f), 16, 150);
        await this.BackgroundColorTo(RalvinexColors.ActionBlack.MultiplyAlpha(0), 16, 150);
    }

    private static void OnFontColorChanged(BindableObject bindable, object oldValue, object newValue)
    {
        if (bindable is FontImageButton button)
        {
            button._imageView.TextColor = (Color)newValue;
        }
    }
}
