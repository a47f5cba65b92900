/*
 * Switch cell with an extra Description text. The constructor assigns it through the property,
 * with an empty string as the default, and later changes notify bound views.
 */
namespace OneApp.Controls.ViewModels.ListItems.ActionCell;

public class SwitchWithDescriptionActionCellViewModel : SwitchActionCellViewModel
{
    private string _description;

    public string Description
    {
        get
        {
            return _description;
        }
        set
        {
            Set(ref _description, value, "Description");
        }
    }

    public SwitchWithDescriptionActionCellViewModel(string title, bool value, string description = "")
        : base(title, value)
    {
        Description = description;
    }
}
