/*
 * Switch cell whose Command toggles Value. Each actual change runs OnValueChanged, which executes
 * ToggledCommand with the cell when the command can execute. TViewModel is the concrete subclass,
 * so the command receives the cell as that type.
 */
using System.Windows.Input;
using CommunityToolkit.Mvvm.Input;

namespace OneApp.Controls.ViewModels.ListItems.ActionCell;

public class SwitchActionCellViewModel<TViewModel> : InfoInteractiveActionCellViewModel where TViewModel : SwitchActionCellViewModel<TViewModel>
{
    private readonly ICommand _command;

    public ICommand Command => _command;

    public RelayCommand<TViewModel> ToggledCommand { get; set; }

    public object ItemData { get; set; }

    public SwitchActionCellViewModel(string title, bool switchValue = false)
        : base(title)
    {
        // ToggledCommand is still null at this point, so setting the initial value runs
        // OnValueChanged without executing anything.
        base.Value = switchValue;
        _command = new RelayCommand(OnSwitchValue);
        IsValid = true;
    }

    protected override void OnValueChanged()
    {
        base.OnValueChanged();
        bool? canExecute = ToggledCommand?.CanExecute(this);
        if (canExecute.HasValue && canExecute.Value)
        {
            ToggledCommand.Execute(this);
        }
    }

    private void OnSwitchValue()
    {
        Value = !Value;
    }
}
