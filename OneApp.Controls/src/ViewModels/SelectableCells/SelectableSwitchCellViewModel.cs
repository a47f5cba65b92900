/*
 * Switch cell whose own Command flips SwitchValue. Each real change then forwards the new value to
 * ToggledCommand, but only when that command can execute. SetSwitchValueSilently stores a value
 * without that forwarding.
 */
using CommunityToolkit.Mvvm.Input;

namespace OneApp.Controls.ViewModels.SelectableCells;

public class SelectableSwitchCellViewModel : SelectableCellViewModel
{
    private bool _switchValue;

    public SelectableSwitchCellViewModel(string title, bool switchValue = false) : base(title, null, null)
    {
        _switchValue = switchValue;
        // Assigned after the base constructor, which was given null. For example, from false,
        // executing Command sets SwitchValue to true, and ToggledCommand receives true.
        Command = new RelayCommand(OnSwitchValue);
    }

    public RelayCommand<bool> ToggledCommand { get; set; }

    public bool SwitchValue
    {
        get => _switchValue;
        set
        {
            if (Set(ref _switchValue, value))
            {
                // The value is still stored and notified through Set; only the OnValueChanged
                // forwarding is skipped.
                if (_ignoreChangedEvent)
                {
                    return;
                }

                OnValueChanged();
            }
        }
    }

    private bool _ignoreChangedEvent;

    public void SetSwitchValueSilently(bool value)
    {
        // The flag is raised just before the assignment and cleared right after it, so only this
        // one change skips ToggledCommand.
        _ignoreChangedEvent = true;
        SwitchValue = value;
        _ignoreChangedEvent = false;
    }

    private void OnSwitchValue()
    {
        SwitchValue = !SwitchValue;
    }

    protected virtual void OnValueChanged()
    {
        if (ToggledCommand?.CanExecute(_switchValue) == true)
        {
            ToggledCommand.Execute(_switchValue);
        }
    }
}
