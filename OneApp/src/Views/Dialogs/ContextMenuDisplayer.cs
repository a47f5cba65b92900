/*
 * A Grid that stays hidden until a context menu is shown. Showing makes it visible, adds an
 * overlay child and records the overlay and view as one pair. Dismissing completes the view's
 * pending result, removes the overlay, hides the grid and clears the pair. Only one pair is
 * stored, so showing a second menu before dismissing replaces the reference to the first overlay.
 */
using OneApp.Controls.ViewModels.ContextMenu;
using OneApp.Controls.Views.Dialogs;
using OneApp.Interfaces;
using System.Threading.Tasks;

namespace OneApp.Views.Dialogs;

public class ContextMenuDisplayer : Grid, IContextMenuDisplayer
{
    (ContextMenuOverlay Overlay, ContextMenuView View)? _contextMenu = null;

    public ContextMenuDisplayer()
    {
        this.IsVisible = false;
    }

    public Task DisplayContextMenuAsync(
        ContextMenuView view,
        Rect? originBounds = default)
        => MainThread.InvokeOnMainThreadAsync(async()=>
        {
            this.IsVisible = true;

            var overlay = new ContextMenuOverlay
            {
                DismissAction = () => DismissContextMenuAsync()
            };

            Children.Add(overlay);
            _contextMenu = new(overlay, view);

            // should not await, otherwise the caller will be blocked
            _ = overlay.ShowContentAsync(view, originBounds);
        });

    public Task DismissContextMenuAsync()
    {
        // Does nothing when no menu is recorded, so calling it twice is harmless.
        if (_contextMenu is (var overlay, var view) && overlay is not null && view is not null)
        {
            // so that it can return immediately when click not in selection area
            if (!view.TaskCompletionSource.Task.IsCompleted)
            {
                // Completing with default lets a caller awaiting the view's result receive an
                // empty selection instead of waiting forever.
                view.TaskCompletionSource.TrySetResult(default);
            }

            Children.Remove(overlay);
            this.IsVisible = false;
            _contextMenu = null;
        }

        return Task.CompletedTask;
    }
}
