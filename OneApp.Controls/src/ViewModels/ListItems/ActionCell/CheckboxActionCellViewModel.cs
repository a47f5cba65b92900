/*
 * Checkbox cell whose Command toggles Value and then hands the cell itself to the owner's
 * CheckedCommand, provided the cell is enabled and CheckedCommand allows it.
 */
using System.Windows.Input;
using CommunityToolkit.Mvvm.Input;
using Microsoft.Maui.Controls;
using OneApp.Core.Models.Images;

namespace OneApp.Controls.ViewModels.ListItems.ActionCell;

public class CheckboxActionCellViewModel : InfoInteractiveActionCellViewModel
{
    private ICommand _command;
    private bool _isCheckboxVisible = true;

    public CheckboxActionCellViewModel(string title, bool checkedValue = false) : base(title, null, null, false)
    {
        // Value is set before the toggle command exists, so the initial state does not go through
        // OnChecked and never triggers CheckedCommand.
        Value = checkedValue;
        _command = new RelayCommand(OnChecked);
        IsValid = true;
    }

    public ICommand Command => _command;

    public Command<CheckboxActionCellViewModel> CheckedCommand { get; set; }

    public object IdentificationObject { get; set; }

    public bool IsCheckboxVisible
    {
        get => _isCheckboxVisible;
        set => Set(ref _isCheckboxVisible, value);
    }

    private void OnChecked()
    {
        if (!IsEnabled) return;

        Value = !Value;
        if (CheckedCommand?.CanExecute(this) == true)
            CheckedCommand?.Execute(this);
    }
}
