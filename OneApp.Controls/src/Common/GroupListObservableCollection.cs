using OneApp.Controls.ViewModels.ListItems.ActionCell;

namespace OneApp.Controls.Common;

/// <summary>
/// Grouped list of action cells, the kind most settings pages show.
/// </summary>
public class GroupListObservableCollection : GroupListObservableCollection<ActionCellBaseViewModel>
{
    public GroupListObservableCollection()
    {
    }

    public GroupListObservableCollection(IEnumerable<GroupObservableCollection<ActionCellBaseViewModel>> groups) : base(groups)
    {
    }
}
