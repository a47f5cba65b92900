using OneApp.Core.Models.Playback;

namespace OneApp.Core.Models.Product.Playback;

/// <summary>
/// Position within the queue item playing now. The parameterless form is no progress known.
/// </summary>
public class PlaybackProgress
{
    public PlaybackProgress(string? playQueueItemId = null, PlaybackState state = PlaybackState.Unknown, int? position = null, bool isSeekEvent = false)
    {
        PlayQueueItemId = playQueueItemId;
        State = state;
        Position = position;
        IsSeekEvent = isSeekEvent;
    }

    public string? PlayQueueItemId { get; }

    /// <summary>
    /// The id of the item playing now, which is the queue item the progress is for.
    /// </summary>
    public string? NowPlayingId => PlayQueueItemId;

    public PlaybackState State { get; }

    /// <summary>
    /// Seconds from the start of the item; null when unknown.
    /// </summary>
    public int? Position { get; }

    public bool IsSeekEvent { get; }
}
