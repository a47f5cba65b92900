using System.Threading.Tasks;
using Microsoft.Maui.Graphics;
using OneApp.Controls.ViewModels.ContextMenu;

namespace OneApp.Interfaces;

/// <summary>
/// Manages activation and finishing of shared <see cref="ContextMenuModel"/> items.
/// </summary>
public interface IContextMenuManager
{
    /// <summary>
    /// Add the given menu to the stack and await user interaction
    /// </summary>
    /// <param name="model">model</param>
    /// <param name="originBounds">originBounds</param>
    Task<ContextMenuItemViewModel> DisplayContextMenuAsync(ContextMenuModel model, Rect? originBounds = default);
}
