/*
 * Ready-to-use switch cell that closes the generic base over itself, so ToggledCommand receives a
 * SwitchActionCellViewModel.
 */
namespace OneApp.Controls.ViewModels.ListItems.ActionCell;

public class SwitchActionCellViewModel : SwitchActionCellViewModel<SwitchActionCellViewModel>
{
    public SwitchActionCellViewModel(string title, bool switchValue = false)
        : base(title, switchValue)
    {
    }
}
