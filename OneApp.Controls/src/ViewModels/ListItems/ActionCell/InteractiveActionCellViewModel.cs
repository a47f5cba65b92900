/*
 * Adds a boolean Value and a validity flag to an action cell, with two ways to change Value. The
 * property setter runs OnValueChanged and then raises ValueChanged, passing the previous value.
 * SetValueWithoutInvokingChanges only raises PropertyChanged.
 */
namespace OneApp.Controls.ViewModels.ListItems.ActionCell;

public class InteractiveActionCellViewModel : ActionCellBaseViewModel
{
    private bool _value;

    private bool _isValid = true;

    public event EventHandler<bool> ValueChanged;

    public event EventHandler IsValidChanged;

    public InteractiveActionCellViewModel(string title)
        : base(title)
    {
    }

    public bool Value
    {
        get
        {
            return _value;
        }
        set
        {
            bool value2 = _value;
            if (Set(ref _value, value, "Value"))
            {
                OnValueChanged();
                // The event argument is the value from before the change, captured before Set
                // overwrote the field.
                this.ValueChanged?.Invoke(this, value2);
            }
        }
    }

    public bool IsValid
    {
        get
        {
            return _isValid;
        }
        set
        {
            Set(ref _isValid, value, "IsValid");
        }
    }

    public void RevertValueIfFailedWithoutInvokingChanges()
    {
        // Flips the current value without running OnValueChanged or ValueChanged handlers, so a
        // toggle can be undone silently.
        SetValueWithoutInvokingChanges(!Value);
    }

    public void SetValueWithoutInvokingChanges(bool value)
    {
        if (_value != value)
        {
            _value = value;
            RaisePropertyChanged("Value");
        }
    }

    protected virtual void OnValueChanged()
    {
    }
}
