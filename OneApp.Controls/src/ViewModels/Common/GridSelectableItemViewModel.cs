/*
 * A selectable item that also carries a grid item type fixed at construction; the color argument
 * is passed to the base as its active color.
 */
using OneApp.Common;

namespace OneApp.Controls.ViewModels.Common;

public class GridSelectableItemViewModel : SelectableItemViewModel
{
    public GridSelectableItemViewModel(string id, string text, bool isSelected = false, AppGridCollectionItemTypes type = AppGridCollectionItemTypes.DefaultGrid, SharedColor? color = null) : base(id, text, isSelected, color)
    {
        Type = type;
    }

    public AppGridCollectionItemTypes Type { get; }
}
