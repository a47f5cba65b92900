// Stand-in for Plugin.MediaManager (not served): the player's state changed.
using MediaManager.Player;

namespace MediaManager.Playback;

public class StateChangedEventArgs : EventArgs
{
    public StateChangedEventArgs(MediaPlayerState state)
    {
        State = state;
    }

    public MediaPlayerState State { get; }
}
