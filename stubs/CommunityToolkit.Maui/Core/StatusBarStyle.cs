// Stand-in for CommunityToolkit.Maui (not served): the status bar's content styles the app picks.
namespace CommunityToolkit.Maui.Core;

public enum StatusBarStyle
{
    Default,
    LightContent,
    DarkContent
}
