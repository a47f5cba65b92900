/*
 * Carries a preferred-store cell's id, title, description, a shared async command and a data
 * string, all fixed at construction. PreferredStoreActionCell binds to these values and runs the
 * command with DataObject as its argument.
 */
using CommunityToolkit.Mvvm.Input;
using OneApp.Controls.ViewModels.ListItems.ActionCell;

namespace OneApp.ViewModels.Cells;

public class PreferredStoreCellViewModel : InteractiveActionCellViewModel
{
    private readonly string _description;
    private readonly string _data;
    private readonly AsyncRelayCommand<string> _command;


    public PreferredStoreCellViewModel(string id, string title, string description,
        AsyncRelayCommand<string> command, string data) : base(title)
    {
        // Id belongs to the base type; the cell binds it as the radio button's Value.
        Id = id;
        _description = description;
        _command = command;
        _data = data;
    }

    public string Description => _description;

    public AsyncRelayCommand<string> Command => _command;

    public string DataObject => _data;
}
