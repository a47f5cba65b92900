/*
 * Shows a context menu built from the model in the shared overlay, optionally placed against
 * origin bounds, and returns the item the menu view reports.
 */
using System.Threading.Tasks;
using OneApp.Controls.Services.Injection;
using OneApp.Controls.ViewModels.ContextMenu;
using OneApp.Controls.Views.Dialogs;
using OneApp.Interfaces;
using OneApp.Pages;
using OneApp.Services;

namespace OneApp.Managers.Dialogs;

public class ContextMenuManager : IContextMenuManager
{
    private bool _isContextMenuShowing;
    private ContextMenuOverlay? _currentContextMenu;

    /// <summary>
    /// Completes when the menu view sets its result, which may be null.
    /// </summary>
    public async Task<ContextMenuItemViewModel?> DisplayContextMenuAsync(ContextMenuModel model, Microsoft.Maui.Graphics.Rect? originBounds = null)
    {
        var contextMenu = new ContextMenuView(model);
        // The overlay display call is awaited first; only after it returns does the method start
        // waiting on the view's selection.
        await OverlayView.ContextMenu.DisplayContextMenuAsync(contextMenu, originBounds);
        return await contextMenu.TaskCompletionSource.Task;
    }
}
