/*
 * Adds a nullable ImageType to a button view model; visibility still follows Text through the base
 * class.
 */
using OneApp.Core.Models.Images;

namespace OneApp.Controls.ViewModels.Buttons;

public class SecondaryButtonWithImageViewModel : ButtonViewModel
{
    private ImageType? _buttonImage;

    /// <summary>
    /// Top right <see cref="ImageType"/> icon
    /// </summary>
    public ImageType? ButtonImage
    {
        get => _buttonImage;
        set => Set(ref _buttonImage, value);
    }
}
