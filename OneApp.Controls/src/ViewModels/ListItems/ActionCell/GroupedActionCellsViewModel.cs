/*
 * Titled groups of action cells for a grouped list: both classes only forward their arguments to
 * GroupObservableCollection, and the generic one adds a footer view model.
 */
using OneApp.Controls.Common;
using OneApp.Core.Models;

namespace OneApp.Controls.ViewModels.ListItems.ActionCell;

/// <summary>
/// Titled section of action cells used as a grouped list source.
/// </summary>
public class GroupedActionCellsViewModel : GroupObservableCollection<ActionCellBaseViewModel>
{
    public GroupedActionCellsViewModel(string subTitle) : base(subTitle)
    {
    }

    public GroupedActionCellsViewModel(string subTitle, IEnumerable<ActionCellBaseViewModel> items) : base(subTitle, items, null)
    {
    }

    /// <summary>
    /// Takes a title in addition to the subtitle; the single-string constructors take only the
    /// subtitle.
    /// </summary>
    public GroupedActionCellsViewModel(string title, string subTitle, IEnumerable<ActionCellBaseViewModel> items) : base(title, subTitle, items, null)
    {
    }
}

/// <summary>
/// TFooter must derive from ControlViewModelBase, so any control view model, such as a section
/// footer, can serve as the group footer.
/// </summary>
public class GroupedActionCellsViewModel<TFooter> : GroupObservableCollection<ActionCellBaseViewModel, TFooter> where TFooter : ControlViewModelBase
{
    public GroupedActionCellsViewModel(string subTitle, TFooter footer) : base(subTitle, footer)
    {
    }

    public GroupedActionCellsViewModel(string subTitle, TFooter footer, IEnumerable<ActionCellBaseViewModel> items) : base(subTitle, footer, items)
    {
    }

    public GroupedActionCellsViewModel(string title, string subTitle, TFooter footer, IEnumerable<ActionCellBaseViewModel> items) : base(title, subTitle, footer, items)
    {
    }
}
