/*
 * Radio option cell with an id. Its Command selects the option by setting Value to true, which
 * changes something only when Value was false.
 */
using System.Windows.Input;
using CommunityToolkit.Mvvm.Input;

namespace OneApp.Controls.ViewModels.ListItems.ActionCell;

public class RadioActionCellViewModel : InfoInteractiveActionCellViewModel
{
    public string Id { get; }

    public ICommand Command { get; }

    public object ItemData { get; set; }

    public RadioActionCellViewModel(string id, string title, bool selected = false, object itemData = null)
        : base(title, null, null, isNotificationDotVisible: false)
    {
        Id = id;
        // Set before any group has subscribed to ValueChanged, so a cell that starts selected does
        // not deselect the others.
        base.Value = selected;
        Command = new RelayCommand(OnSelectedValue);
        ItemData = itemData;
    }

    private void OnSelectedValue()
    {
        Value = true;
    }
}
