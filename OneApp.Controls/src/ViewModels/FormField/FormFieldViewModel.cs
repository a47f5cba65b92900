/*
 * Wraps an input view model as a form field with title, description, accessibility text and an
 * error message. The error is kept in Error, but ShownError carries it only while the input is
 * invalid and has been touched; it is recomputed when the error changes or when the input raises
 * IsValidChanged. Value, IsValid and Validator read straight through to the wrapped input.
 */
using OneApp.Controls.Helpers.Accessibility;
using OneApp.Core.Models;
using OneApp.Core.Models.Common.Text;
using OneApp.Utilities.Extensions;

namespace OneApp.Controls.ViewModels.FormField;

public class FormFieldViewModel : ViewModelBase
{
    private InputBaseViewModel _actionViewModel;
    private string? _title;
    private FormattedText? _description;
    private bool _alignDescriptionRight;
    private FormattedText? _error;
    private FormattedText? _shownError;
    private string? _semanticDescription;
    private AccessibilityViewType? _semanticDescriptionType;
    private bool _isVisible = true;

    public bool IsTextPredictionEnabled { get; set; }

    public FormFieldViewModel(InputBaseViewModel inputBaseViewModel)
    {
        _actionViewModel = inputBaseViewModel;
        // This handler keeps ShownError in step with validation; the input holds a reference to
        // this field through it.
        _actionViewModel.IsValidChanged += IsValidChanged;
    }

    public InputBaseViewModel ActionViewModel => _actionViewModel;

    public string? Title
    {
        get => _title;
        set => Set(ref _title, value);
    }

    public bool IsVisible
    {
        get => _isVisible;
        set => Set(ref _isVisible, value);
    }

    /// <summary>
    /// Reads and writes the wrapped input's Value; this class raises no change for it.
    /// </summary>
    public string Value
    {
        get => _actionViewModel.Value;
        set => _actionViewModel.Value = value;
    }

    public FormattedText? Description
    {
        get => _description;
        set => Set(ref _description, value);
    }

    public string? SemanticDescription
    {
        get => _semanticDescription;
        set => Set(ref _semanticDescription, value);
    }

    public AccessibilityViewType? SemanticDescriptionType
    {
        get => _semanticDescriptionType;
        set => Set(ref _semanticDescriptionType, value);
    }

    public bool AlignDescriptionRight
    {
        get => _alignDescriptionRight;
        set => Set(ref _alignDescriptionRight, value);
    }

    /// <summary>
    /// Write-only shortcut for Error from plain text: the text is wrapped in a FormattedText built
    /// with false and set to the negative state, while null clears both the error and the shown
    /// error.
    /// </summary>
    public string? ErrorText
    {
        set
        {
            if (value is not null)
            {
                FormattedText formattedValue = new FormattedText(value, false);
                formattedValue.SetState(SpanState.Negative);
                // ShownError is recomputed only when Set reports that the stored error changed.
                if (Set(ref _error, formattedValue))
                {
                    SetShownError();
                }
            }
            else
            {
                Set(ref _error, null);
                ResetShownError();
            }
        }
    }

    /// <summary>
    /// Setting wraps the value in a new FormattedText marked negative; reading returns that new
    /// object, not the one passed in.
    /// </summary>
    public FormattedText? Error
    {
        get => _error;
        set
        {
            if (value is not null)
            {
                FormattedText formattedValue = new FormattedText(value);
                formattedValue.SetState(SpanState.Negative);
                if (Set(ref _error, formattedValue))
                {
                    SetShownError();
                }
            }
            else
            {
                Set(ref _error, null);
                ResetShownError();
            }
        }
    }

    public FormattedText? ShownError
    {
        get => _shownError;
        set => Set(ref _shownError, value);
    }

    public bool IsValid => _actionViewModel.IsValid;

    public Func<string?, Task<bool>>? Validator => _actionViewModel.Validator;

    /// <summary>
    /// The error is set before the validator; a null errorText clears any error shown.
    /// </summary>
    public void SetValidator(Func<string?, Task<bool>>? validator, string? errorText)
    {
        ErrorText = errorText;
        _actionViewModel.Validator = validator;
    }

    public void SetValidator(Func<string?, Task<bool>>? validator, FormattedText? errorString)
    {
        Error = errorString;
        _actionViewModel.Validator = validator;
    }

    private void IsValidChanged(object? sender, EventArgs e)
    {
        SetShownError();
    }

    private void SetShownError()
    {
        // Shows the error only when the input is both invalid and touched; e.g. IsValid false with
        // IsTouched false gives null.
        ShownError = !IsValid && _actionViewModel.IsTouched ? _error : null;
        // Notifies even when ShownError kept its value.
        RaisePropertyChanged(nameof(ShownError));
    }


    private void ResetShownError()
    {
        ShownError = null;
        RaisePropertyChanged(nameof(ShownError));
    }
}
