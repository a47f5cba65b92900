/*
 * A secondary button whose icon comes from an ImageType value. Attaching a view model binds
 * ButtonImage to the model's ButtonImage, and every change converts the value into the button's
 * ImageSource.
 */
using Microsoft.Maui.Controls;

using OneApp.Controls.ViewModels.Buttons;
using OneApp.Controls.Helpers;
using OneApp.Core.Models.Images;

namespace OneApp.Controls.Views.Buttons;

public class SecondaryButtonWithImage : SecondaryButton
{
    public static readonly BindableProperty ButtonImageProperty = BindableProperty.Create(nameof(ButtonImage), 
        typeof(ImageType?), 
        typeof(SecondaryButton), 
        null,
        BindingMode.TwoWay,
        propertyChanged: OnButtonImageChanged);
    
    public ImageType? ButtonImage
    {
        get => (ImageType?)GetValue(ButtonImageProperty);
        set => SetValue(ButtonImageProperty, value);
    }

    /// <summary>
    /// base.AttachViewModel runs first, then ButtonImage is bound by the path "ButtonImage".
    /// </summary>
    public void AttachViewModel(SecondaryButtonWithImageViewModel viewModel)
    {
        base.AttachViewModel(viewModel);
        this.SetBinding(ButtonImageProperty, nameof(viewModel.ButtonImage));
    }
    
    /// <summary>
    /// A null or non-ImageType value clears ImageSource; otherwise GetImageSource supplies it.
    /// </summary>
    private static void OnButtonImageChanged(BindableObject bindable, object oldValue, object newValue)
    {
        if (bindable is not SecondaryButton buttonControl)
            return;
        buttonControl.ImageSource = newValue is ImageType imageType ? imageType.GetImageSource() : null;
    }
}
