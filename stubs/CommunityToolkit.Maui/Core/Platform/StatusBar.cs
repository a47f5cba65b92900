// Stand-in for CommunityToolkit.Maui (not served): the device's status bar is drawn by the system,
// so this plain stand-in only holds the style it is given.
namespace CommunityToolkit.Maui.Core.Platform;

public static class StatusBar
{
    internal static StatusBarStyle Style { get; private set; }

    public static void SetStyle(StatusBarStyle style) => Style = style;
}
