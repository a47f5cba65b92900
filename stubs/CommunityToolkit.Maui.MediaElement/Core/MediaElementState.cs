// Stand-in for CommunityToolkit.Maui.MediaElement (not served): the states the stand-in player passes through.
namespace CommunityToolkit.Maui.Core;

public enum MediaElementState
{
    None,
    Opening,
    Buffering,
    Playing,
    Paused,
    Stopped,
    Failed
}
