/*
 * Event data reporting a playback queue, its shuffle and repeat state, and whether synchronisation
 * is still running.
 */
namespace OneApp.Dratedex.Models.Playback;

public class PlaybackQueueSyncUpdateEventArgs : EventArgs
{
    /// <summary>
    /// The queue may be null, for example while no queue is known yet.
    /// </summary>
    public PlaybackQueueSyncUpdateEventArgs(PlaybackQueue? playbackQueue, PlaybackQueueState queueState, bool isSyncInProgress)
    {
        PlaybackQueue = playbackQueue;
        IsSyncInProgress = isSyncInProgress;
        QueueState = queueState;
    }

    public PlaybackQueueState? QueueState { get; }

    public PlaybackQueue? PlaybackQueue { get; }

    public bool IsSyncInProgress { get; }
}
