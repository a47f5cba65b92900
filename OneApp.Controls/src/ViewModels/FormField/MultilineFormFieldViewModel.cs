/*
 * An action cell with a title, a description and a command with optional parameter, each set
 * through Set.
 */
using OneApp.Controls.ViewModels.ListItems.ActionCell;
using System.Windows.Input;

namespace OneApp.Controls.ViewModels.FormField;

public class MultilineFormFieldViewModel : ActionCellBaseViewModel
{
    /// <summary>
    /// Description and Command start null despite their non-nullable types until assigned.
    /// </summary>
    private string _description;
    private ICommand _command;
    private object? _commandParameter;

    public MultilineFormFieldViewModel(string title) : base(title)
    {
    }

    public string Description
    {
        get => _description;
        set => Set(ref _description, value);
    }

    public ICommand Command
    {
        get => _command;
        set => Set(ref _command, value);
    }

    public object? CommandParameter
    {
        get => _commandParameter;
        set => Set(ref _commandParameter, value);
    }

}
