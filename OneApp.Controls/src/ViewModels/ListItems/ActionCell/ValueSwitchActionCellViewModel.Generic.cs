/*
 * Switch cell with a second text, ValueTitle, and a ShowValueTitle flag. Both notify bound views
 * when they are set after construction.
 */
namespace OneApp.Controls.ViewModels.ListItems.ActionCell;

public class ValueSwitchActionCellViewModel<TViewModel> : SwitchActionCellViewModel<TViewModel> where TViewModel : ValueSwitchActionCellViewModel<TViewModel>
{
    private string _valueTitle;

    private bool _showValueTitle;

    public string ValueTitle
    {
        get
        {
            return _valueTitle;
        }
        set
        {
            Set(ref _valueTitle, value, "ValueTitle");
        }
    }

    public bool ShowValueTitle
    {
        get
        {
            return _showValueTitle;
        }
        set
        {
            Set(ref _showValueTitle, value, "ShowValueTitle");
        }
    }

    public ValueSwitchActionCellViewModel(string title, string valueTitle, bool switchValue = false, bool showValueTitle = false)
        : base(title, switchValue)
    {
        // Written to the fields directly, so construction raises no notifications for these two
        // values.
        _valueTitle = valueTitle;
        _showValueTitle = showValueTitle;
    }
}
