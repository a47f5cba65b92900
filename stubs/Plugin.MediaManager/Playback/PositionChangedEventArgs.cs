// Stand-in for Plugin.MediaManager (not served): the play position moved.
namespace MediaManager.Playback;

public class PositionChangedEventArgs : EventArgs
{
    public PositionChangedEventArgs(TimeSpan position)
    {
        Position = position;
    }

    public TimeSpan Position { get; }
}
