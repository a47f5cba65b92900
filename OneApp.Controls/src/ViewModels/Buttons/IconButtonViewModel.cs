using System.Windows.Input;
using OneApp.Core.Models;
using OneApp.Core.Models.FontImage;
using OneApp.Core.Models.Images;

namespace OneApp.Controls.ViewModels.Buttons;

/// <summary>
/// Unlike ButtonBaseViewModel, this does not listen to CanExecuteChanged, so IsEnabled is not
/// driven by the command here and must be set separately.
/// </summary>
public class IconButtonViewModel : ControlBaseViewModel
{
    private FontImageEnum _fontImageType;
    private ImageType _imageType;
    private ICommand _command;
    private object _commandParameter;

    /// <summary>
    /// Specifies the font image if this icon button is a <see cref="FontImage"/>
    /// </summary>
    public FontImageEnum FontImageType
    {
        get => _fontImageType;
        set => Set(ref _fontImageType, value);
    }
    /// <summary>
    /// Specifies the image showed if the type is set to <see cref="Core.Models.Images.ImageType"/>
    /// </summary>
    public ImageType ImageType
    {
        get => _imageType;
        set => Set(ref _imageType, value);
    }

    /// <summary>
    /// Command bound to the control. It will be executed when a tap is received.
    /// </summary>
    public ICommand Command
    {
        get => _command;
        // Assigning a command does not touch IsEnabled.
        set => Set(ref _command, value);
    }

    /// <summary>
    /// Parameter passed to the <see cref="Command"/> when it's executed.
    /// </summary>
    public object CommandParameter
    {
        get => _commandParameter;
        set => Set(ref _commandParameter, value);
    }
}
