/*
 * Holds the items a flex layout shows; only replacing the whole list goes through Set, so adding
 * to the existing list raises no change.
 */
using OneApp.Core.Models;

namespace OneApp.Controls.ViewModels.Common;

public class AppFlexLayoutViewModel : ControlBaseViewModel
{
    private List<FlexItemViewModel> _items = new List<FlexItemViewModel>();

    public List<FlexItemViewModel> Items
    {
        get => _items;
        set => Set(ref _items, value);
    }
}
