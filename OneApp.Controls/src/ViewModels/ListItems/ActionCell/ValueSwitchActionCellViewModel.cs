/*
 * Non-generic switch cell with a value title. It closes the generic base over itself, so
 * ToggledCommand receives this type.
 */
namespace OneApp.Controls.ViewModels.ListItems.ActionCell;

public class ValueSwitchActionCellViewModel : ValueSwitchActionCellViewModel<ValueSwitchActionCellViewModel>
{
    public ValueSwitchActionCellViewModel(string title, string valueTitle, bool switchValue = false, bool showValueTitle = false)
        : base(title, valueTitle, switchValue, showValueTitle)
    {
    }
}
