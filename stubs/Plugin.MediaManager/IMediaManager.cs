// Stand-in for Plugin.MediaManager (not served): the phone's media player.
using MediaManager.Library;
using MediaManager.Notifications;
using MediaManager.Playback;
using MediaManager.Queue;

namespace MediaManager;

public interface IMediaManager : IPlaybackManager, IDisposable
{
    IMediaQueue Queue { get; }

    INotificationManager Notification { get; }

    void Init();

    /// <summary>Queues the uri's item (after emptying the queue when ClearQueueOnPlay) and plays it.</summary>
    Task<IMediaItem> Play(string uri);

    /// <summary>Queues the items (after emptying the queue when ClearQueueOnPlay) and plays the first.</summary>
    Task<IMediaItem> Play(IEnumerable<IMediaItem> items);
}
