// Stand-in for Plugin.MediaManager (not served): playback control and its events.
using MediaManager.Library;
using MediaManager.Media;
using MediaManager.Player;

namespace MediaManager.Playback;

public interface IPlaybackManager
{
    event EventHandler<StateChangedEventArgs> StateChanged;
    event EventHandler<PositionChangedEventArgs> PositionChanged;
    event EventHandler<MediaItemEventArgs> MediaItemChanged;
    event EventHandler<MediaItemEventArgs> MediaItemFinished;
    event EventHandler<MediaItemFailedEventArgs> MediaItemFailed;

    MediaPlayerState State { get; }

    TimeSpan Position { get; }

    RepeatMode RepeatMode { get; set; }

    /// <summary>Whether a Play with new items first empties the queue.</summary>
    bool ClearQueueOnPlay { get; set; }

    bool RetryPlayOnFailed { get; set; }

    Task Play();

    Task Pause();

    Task Stop();

    Task SeekTo(TimeSpan position);

    Task<bool> PlayQueueItem(IMediaItem mediaItem);
}
