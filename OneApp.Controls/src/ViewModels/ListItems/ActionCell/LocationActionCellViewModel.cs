/*
 * Action cell for a selectable location entry. Only IsSelected raises change notification; Flag,
 * TapCommand, IsBluetooth and CountryCode are plain auto-properties that the caller sets.
 */
using System.Windows.Input;

namespace OneApp.Controls.ViewModels.ListItems.ActionCell;

public class LocationActionCellViewModel : ActionCellBaseViewModel
{
    private bool _isSelected;

    public string Flag { get; set; }

    public ICommand TapCommand { get; set; }

    public bool IsSelected
    {
        get
        {
            return _isSelected;
        }
        set
        {
            Set(ref _isSelected, value, "IsSelected");
        }
    }

    public bool IsBluetooth { get; set; }

    public string CountryCode { get; set; }

    public LocationActionCellViewModel(string title)
        : base(title)
    {
    }
}
