/*
 * Wraps the list of entries a context menu shows; the list passed in is kept by reference.
 */
namespace OneApp.Controls.ViewModels.ContextMenu;

public class ContextMenuModel
{
    public ContextMenuModel(List<ContextMenuItemViewModel> contextMenuItems)
    {
        ContextMenuItems = contextMenuItems;
    }

    public List<ContextMenuItemViewModel> ContextMenuItems { get; set; }
}
