/*
 * Groups a collection of selectable cells under an optional label, with an optional footer cell
 * and optional empty-state text. All four values are fixed once the group is constructed.
 */
using System.Collections.ObjectModel;

namespace OneApp.Controls.ViewModels.SelectableCells;

public class SelectableCellGroupViewModel
{
    public ObservableCollection<SelectableCellViewModelBase> List { get; }

    public string Label { get; }
    public SelectableCellViewModel FooterItem { get; }
    public string EmptyViewText { get; }

    public SelectableCellGroupViewModel(ObservableCollection<SelectableCellViewModelBase> list,
        string label = null, SelectableCellViewModel footerItem = null, string emptyViewText = null)
    {
        Label = label;
        // The collection is kept by reference, so cells the caller later adds to it or removes
        // from it show through List.
        List = list;
        FooterItem = footerItem;
        EmptyViewText = emptyViewText;
    }
}
