/*
 * A 48x48 circular yellow button with a light drop shadow and a centered 24x24 icon, driven by
 * bindings to a view model. The constructor only builds the visuals and a tap recognizer with no
 * command. SetupBindings must then be called while a binding context is set, to wire the icon,
 * command, command parameter and accessibility description by property path.
 */
using Microsoft.Maui.Controls;
using Microsoft.Maui.Graphics;

using OneApp.Controls.ViewModels.Buttons;
using OneApp.Controls.Factory;
using OneApp.Controls.Helpers;
using OneApp.Controls.Helpers.Accessibility;
using OneApp.Controls.Views.Custom;
using OneApp.Core.Models.Images;
using OneApp.Styles;

namespace OneApp.Controls.Views.Buttons;

public class RoundIconButton : ContentView
{
    private const int Size = 48;
    private const int ImageSize = 24;
    private readonly TapGestureRecognizer _tapGestureRecognizer;
    private readonly CustomImage _image;

    public RoundIconButton()
    {
        HeightRequest = Size;
        WidthRequest = Size;
        HorizontalOptions = LayoutOptions.Center;

        var border = new Border
        {
            BackgroundColor = RalvinexColors.RalvinexYellow,
            HeightRequest = Size,
            WidthRequest = Size,
            StrokeShape = new Microsoft.Maui.Controls.Shapes.RoundRectangle { CornerRadius = Size / 2 },
            Shadow = new Shadow
            {
                Brush = RalvinexColors.RalvinexBlack,
                Radius = 2f,
                Opacity = 0.3f,
                Offset = new Point(0, 2)
            }
        };

        Content = border;

        _image = new CustomImage
        {
            HeightRequest = ImageSize,
            WidthRequest = ImageSize,
            HorizontalOptions = LayoutOptions.Center,
            VerticalOptions = LayoutOptions.Center
        };

        border.Content = _image;

        // The recognizer does nothing until SetupBindings binds its Command and CommandParameter.
        _tapGestureRecognizer = new TapGestureRecognizer();
        GestureRecognizers.Add(_tapGestureRecognizer);

        EffectFactory.SetButtonTouchEffect(this);
    }

    public void SetupBindings()
    {
        ControlBaseBinder.SetupControlBaseBindings(this);
        // The path "FontImageType" is taken from the binding context, not from this control.
        _image.SetBinding(CustomImage.FontImageProperty, "FontImageType");
        // nameof(ImageType) yields the path "ImageType", so the local image and the accessibility
        // description both bind to a context property of that name.
        _image.SetBinding(CustomImage.LocalImageProperty, nameof(ImageType));
        _tapGestureRecognizer.SetBinding(TapGestureRecognizer.CommandProperty, nameof(Command));
        _tapGestureRecognizer.SetBinding(TapGestureRecognizer.CommandParameterProperty, "CommandParameter");
        _image.SetBinding(AccessibilityBehaviour.DescriptionProperty,
            nameof(ImageType));
    }
}
