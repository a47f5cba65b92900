using OneApp.Core.Models;
using OneApp.Core.Models.FontImage;
using OneApp.Core.Models.Images;

namespace OneApp.Controls.ViewModels.Specifics;

/// <summary>
/// Icon, font icon and text are set only from within this assembly.
/// </summary>
public class IconAndLabelViewModel : ControlViewModelBase
{
    private string _text            = string.Empty;
    private ImageType? _icon        = ImageType.None;
    private FontImageEnum? _fontIcon = FontImageEnum.None;
    private bool _isIconFadedOut;
    private bool _isTextFadedOut;

    /// <summary>
    /// Gets or sets the image icon.
    /// </summary>
    public ImageType? Icon
    {
        get => _icon;
        // Null becomes None, so the getter never returns null.
        internal set => Set(ref _icon, value ?? ImageType.None);
    }

    /// <summary>
    /// Gets or sets the font icon.
    /// </summary>
    public FontImageEnum? FontIcon
    {
        get => _fontIcon;
        internal set => Set(ref _fontIcon, value ?? FontImageEnum.None);
    }

    /// <summary>
    /// Gets the label's text.
    /// </summary>
    public string Text
    {
        get => _text;
        internal set
        {
            Set(ref _text, value);
            // Visibility follows the text on every set, even when Set reports no change.
            IsVisible = !string.IsNullOrEmpty(_text);
        }
    }

    /// <summary>
    /// Gets a boolean indicating whether the image icon is faded out or not.
    /// </summary>
    public bool IsIconFadedOut
    {
        get { return _isIconFadedOut; }
        internal set { Set(ref _isIconFadedOut, value); }
    }

    /// <summary>
    /// Gets a boolean indicating whether the label text is faded out or not.
    /// </summary>
    public bool IsTextFadedOut
    {
        get { return _isTextFadedOut; }
        internal set { Set(ref _isTextFadedOut, value); }
    }
}
