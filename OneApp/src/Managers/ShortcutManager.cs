/*
 * Android shortcut manager that does nothing: AddShortcut ignores its input, and
 * FireShortcutAction returns true for any id without performing anything.
 */
using Android.Content.PM;
using Android.Graphics.Drawables;
using Android.Graphics;

using OneApp.Application.Interfaces.Services.Contexts;
using OneApp.Core.Interfaces.Managers.Shortcuts;
using OneApp.Core.Interfaces.Navigation;
using OneApp.Core.Models.Shortcuts;

using AndroidPlatform = Microsoft.Maui.ApplicationModel.Platform;

namespace OneApp.Managers;

public class ShortcutManager: IShortcutManager
{
    public void AddShortcut(Shortcut shortcut)
    {
    }

    public bool FireShortcutAction(string shortcutId)
    {
        return true;
    }
}
