using OneApp.Core.Models.Shortcuts;

namespace OneApp.Core.Interfaces.Managers.Shortcuts;

/// <summary>
/// Registry of shortcuts, each fired later by its string id.
/// </summary>
public interface IShortcutManager
{
    /// <summary>
    /// Adds a shortcut to the shortcut list
    /// </summary>
    public void AddShortcut(Shortcut shortcut);

    /// <summary>
    /// Fires the action linked to a shortcut
    /// </summary>
    /// <param name="shortcutId">The id of the shortcut action</param>
    public bool FireShortcutAction(string shortcutId);
}
