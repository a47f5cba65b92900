/*
 * A select-list sheet over strings, where the value passed for a chosen cell is that cell's title.
 */
using OneApp.Controls.ViewModels.ListItems.ActionCell;
using OneApp.ViewModels.Sheet;

namespace OneApp.Views.Sheet;

public class StringSelectListSheet : BaseSelectListSheet<string>
{
    public StringSelectListSheet(SelectSheetViewModel model, bool isLongList):base(model, isLongList)
    {
    }
    
    
    protected override string CreateCommandParameter(CommandActionCellViewModel actionCell)
    {
        return actionCell.Title;
    }
}
