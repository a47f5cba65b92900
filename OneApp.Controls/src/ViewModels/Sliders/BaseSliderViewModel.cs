/*
 * Holds the bindable state of an integer slider: a title, the current value and its bounds, a
 * command, a function from value to text, and visibility, enabled and update-on-slide flags. Every
 * public setter goes through Set, so bound views are told of changes.
 */
using Microsoft.Maui.Controls;

using OneApp.Core.Models;

namespace OneApp.Controls.ViewModels.Sliders;

public class BaseSliderViewModel : ViewModelBase
{
    #region Variables

    private string _title;
    private int _value;
    private int _minValue;
    private int _maxValue = 1;
    private Command<int> _valueChangedCommand;
    private Func<int, string> _setValueFunc;
    private bool _isVisible = true;
    private bool _isEnabled = true;
    private bool _updateOnSlide;
    #endregion

    #region Constructors

    /// <summary>
    /// Initialize a new <see cref="BaseSliderViewModel"/>
    /// class.
    /// </summary>
    public BaseSliderViewModel(string title, int minValue = 0, int maxValue = 6, int value = default)
    {
        // The constructor writes the fields directly, so construction makes no Set calls. The
        // value is stored as given and is not checked against the bounds; for example, value 9
        // with the default range 0..6 stays 9.
        _title = title;
        _minValue = minValue;
        _maxValue = maxValue;
        _value = value;
    }
    #endregion

    #region Public Properties

    public string Title { get => _title; set => Set(ref _title, value); }
    public int Value { get => _value; set => Set(ref _value, value); }
    public int MinValue { get => _minValue; set => Set(ref _minValue, value); }
    public int MaxValue { get => _maxValue; set => Set(ref _maxValue, value); }
    public Command<int> ValueChangedCommand { get => _valueChangedCommand; set => Set(ref _valueChangedCommand, value); }
    public Func<int, string> SetValueFunc { get => _setValueFunc; set => Set(ref _setValueFunc, value); }
    public bool IsVisible { get => _isVisible; set => Set(ref _isVisible, value); }
    public bool IsEnabled { get => _isEnabled; set => Set(ref _isEnabled, value); }
    public bool UpdateOnSlide { get => _updateOnSlide; set => Set(ref _updateOnSlide, value); }
    #endregion
}
