/*
 * Settings for a single-line text entry: maximum length, keyboard, mask format, password masking,
 * placeholder colour, autocorrect and a return command. Each setting except ReturnCommand notifies
 * through Set.
 */
using CommunityToolkit.Mvvm.Input;
using OneApp.Utilities.Extensions;
using System.Windows.Input;
using OneApp.Styles;

namespace OneApp.Controls.ViewModels.FormField;

public class EntryInputViewModel : InputBaseViewModel
{
    /// <summary>
    /// int.MaxValue by default, so length is not limited unless set.
    /// </summary>
    private int _maxLength = int.MaxValue;

    private Keyboard _keyboardFlag = Keyboard.Default;

    private string? _maskFormat;
    private bool _isPassword;
    private Color _placeholderColor = RalvinexColors.HighlightGrey;
    private bool _autoCorrectEnabled = true;

    /// <summary>
    /// Plain property that may be null and raises no change notification, so set it before the view
    /// binds.
    /// </summary>
    public ICommand? ReturnCommand { get; set; }

    public Color PlaceholderColor
    {
        get => _placeholderColor;
        set => Set(ref _placeholderColor, value);
    }

    public int MaxLength
    {
        get => _maxLength;
        set => Set(ref _maxLength, value);
    }

    public Keyboard KeyboardFlag
    {
        get => _keyboardFlag;
        set => Set(ref _keyboardFlag, value);
    }

    public string? MaskFormat
    {
        get => _maskFormat;
        set => Set(ref _maskFormat, value);
    }

    public bool IsPassword
    {
        get => _isPassword;
        set => Set(ref _isPassword, value);
    }

    public bool AutoCorrectEnabled
    {
        get => _autoCorrectEnabled;
        set => Set(ref _autoCorrectEnabled, value);
    }
}
