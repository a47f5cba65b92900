/*
 * A select-list sheet whose Result is the chosen option's own CommandActionCellViewModel, or
 * default when the sheet is cancelled.
 */
using OneApp.Controls.ViewModels.ListItems.ActionCell;
using OneApp.ViewModels.Sheet;

namespace OneApp.Views.Sheet
{
    public class CommandSelectListSheet : BaseSelectListSheet<CommandActionCellViewModel>
    {
        public CommandSelectListSheet(SelectSheetViewModel model, bool isLongList)
            : base(model, isLongList)
        {
        }

        protected override CommandActionCellViewModel CreateCommandParameter(CommandActionCellViewModel actionCell)
        {
            return actionCell;
        }
    }
}
