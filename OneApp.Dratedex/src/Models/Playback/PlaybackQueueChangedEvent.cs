/*
 * Immutable description of a playback queue change, saying whether it is a delta and how many
 * history items were pruned and items added.
 */
namespace OneApp.Dratedex.Models.Playback;

public class PlaybackQueueChangedEvent(PlaybackQueue playbackQueue, bool isDeltaUpdate, int prunedHistoryItemsCount, int addedItemsCount)
{
    /// <summary>
    /// A full-queue update: not a delta, with both counts zero.
    /// </summary>
    public PlaybackQueueChangedEvent(PlaybackQueue playbackQueue) : this(playbackQueue, false, 0, 0) { }

    public PlaybackQueue PlaybackQueue { get; } = playbackQueue;

    public bool IsDeltaUpdate { get; } = isDeltaUpdate;

    public int PrunedHistoryItemsCount { get; } = prunedHistoryItemsCount;

    public int AddedItemsCount { get; } = addedItemsCount;

    public override string ToString()
    {
        return $"Size(Queue)={PlaybackQueue} IsDeltaUpdate={IsDeltaUpdate} PrunedHistoryItemsCount={PrunedHistoryItemsCount} AddedItemsCount={AddedItemsCount}";
    }
}
