/*
 * Icon-only button that centers a 24-unit image inside a 48-unit square, so the touch area is
 * twice the icon's width and height. A view model supplies the font icon or local image, the
 * command and its parameter, and an accessibility description derived from the image type.
 * AttachViewModel only sets the binding context, so SetupBindings must be called separately before
 * anything is connected.
 */
namespace OneApp.Controls.Views.Buttons;

using Controls.Converters.Accessibility;
using Controls.Factory;
using Controls.Helpers;
using Controls.ViewModels.Buttons;
using Custom;
using Helpers.Accessibility;

/// <summary>
/// Icon only button.
/// </summary>
public class IconButton : ContentView
{
    private const int HitAreaSize = 48;
    private const int Size = 24;
    private readonly TapGestureRecognizer _tapGestureRecognizer;
    private readonly CustomImage _image;

    public IconButton()
    {
        HeightRequest = HitAreaSize;
        WidthRequest = HitAreaSize;

        _image = new CustomImage
        {
            HorizontalOptions = LayoutOptions.Center,
            VerticalOptions = LayoutOptions.Center,
            HeightRequest = Size,
            WidthRequest = Size,
        };

        Content = _image;

        _tapGestureRecognizer = new TapGestureRecognizer();
        GestureRecognizers.Add(_tapGestureRecognizer);
        EffectFactory.SetButtonTouchEffect(this);
    }

    public void AttachViewModel(IconButtonViewModel viewModel)
    {
        BindingContext = viewModel;
    }

    public void SetupBindings()
    {
        ControlBaseBinder.SetupControlBaseBindings(this);

        _image.SetBinding(CustomImage.FontImageProperty, new Binding(nameof(IconButtonViewModel.FontImageType)));
        _image.SetBinding(CustomImage.LocalImageProperty, new Binding(nameof(IconButtonViewModel.ImageType)));
        // Command and parameter are bound to both the tap recognizer and the Android accessibility
        // command, so touch and accessibility activation run the same command.
        _tapGestureRecognizer.SetBinding(TapGestureRecognizer.CommandProperty, new Binding(nameof(IconButtonViewModel.Command)));
        _tapGestureRecognizer.SetBinding(TapGestureRecognizer.CommandParameterProperty, new Binding(nameof(IconButtonViewModel.CommandParameter)));
        this.SetBinding(AccessibilityBehaviour.AndroidCommandProperty, new Binding(nameof(IconButtonViewModel.Command)));
        this.SetBinding(AccessibilityBehaviour.AndroidCommandParameterProperty, new Binding(nameof(IconButtonViewModel.CommandParameter)));
        // The description is converted from ImageType only, not from FontImageType.
        this.SetBinding(
            AccessibilityBehaviour.DescriptionProperty,
            new Binding(
                nameof(IconButtonViewModel.ImageType),
                converter: new SemanticImageTypeToStringConverter()));
    }
}
