using System.Windows.Input;
using OneApp.Core.Models;

namespace OneApp.Controls.ViewModels.FormField;

/// <summary>
/// Base of the form inputs: holds the text value and placeholder, runs the validator on every
/// change of the value (and when a validator is set) and reports changes of value and validity.
/// </summary>
public class InputBaseViewModel : ControlViewModelBase
{
    private string _value;
    private string? _placeholder;
    private bool _isValid = true;
    private bool _isTouched;
    private Func<string?, Task<bool>>? _validator;

    public event EventHandler<InputEventArgs>? ValueChanged;

    public event EventHandler? IsValidChanged;

    public event EventHandler? LostFocus;

    public string Value
    {
        get => _value;
        set
        {
            var oldValue = _value;
            if (Set(ref _value, value))
            {
                _ = ValidateAsync();
                ValueChanged?.Invoke(this, new InputEventArgs(oldValue, value));
                ValueChangedCommand?.Execute(value);
            }
        }
    }

    public string? Placeholder
    {
        get => _placeholder;
        set => Set(ref _placeholder, value);
    }

    public bool IsValid
    {
        get => _isValid;
        set
        {
            if (Set(ref _isValid, value))
            {
                IsValidChanged?.Invoke(this, EventArgs.Empty);
            }
        }
    }

    /// <summary>
    /// A touched field may show its error, so a change of it re-announces the validity.
    /// </summary>
    public bool IsTouched
    {
        get => _isTouched;
        set
        {
            if (Set(ref _isTouched, value))
            {
                IsValidChanged?.Invoke(this, EventArgs.Empty);
            }
        }
    }

    public Func<string?, Task<bool>>? Validator
    {
        get => _validator;
        set
        {
            _validator = value;
            _ = ValidateAsync();
        }
    }

    /// <summary>
    /// Runs with the new value after each change of the value.
    /// </summary>
    public ICommand? ValueChangedCommand { get; set; }

    public ICommand? LostFocusCommand { get; set; }

    /// <summary>
    /// A field that ignores focus events reports no loss of focus.
    /// </summary>
    public bool IgnoreFocusEvents { get; set; }

    public void RaiseLostFocus()
    {
        if (IgnoreFocusEvents)
        {
            return;
        }

        LostFocus?.Invoke(this, EventArgs.Empty);
        LostFocusCommand?.Execute(null);
    }

    private async Task ValidateAsync()
    {
        if (_validator is null)
        {
            return;
        }

        IsValid = await _validator(_value);
    }
}
