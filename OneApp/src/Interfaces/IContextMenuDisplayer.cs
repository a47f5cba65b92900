/*
 * Shows a context menu view, optionally anchored to origin bounds, and dismisses it.
 */
using System.Threading.Tasks;
using Microsoft.Maui.Graphics;
using OneApp.Controls.Views.Dialogs;

namespace OneApp.Interfaces;

public interface IContextMenuDisplayer
{
    Task DisplayContextMenuAsync(ContextMenuView view, Rect? originBounds = default);

    Task DismissContextMenuAsync();
}
