// Stand-in for Plugin.MediaManager (not served): what the player does at the end of the queue.
namespace MediaManager.Playback;

public enum RepeatMode
{
    None,
    All
}
