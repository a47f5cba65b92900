/*
 * Shortcut images: Settings 0, Standby 1.
 */
namespace OneApp.Core.Models.Shortcuts;

public enum ShortcutImage
{
    Settings,
    Standby, 
}
