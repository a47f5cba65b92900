// Stand-in for Plugin.MediaManager (not served): the player's state.
namespace MediaManager.Player;

public enum MediaPlayerState
{
    Stopped,
    Loading,
    Buffering,
    Playing,
    Paused,
    Failed
}
