/*
 * Immutable shuffle and repeat-all flags for a playback queue, convertible from the API queue
 * state and compared by both flags.
 */
using ApiQueueRandom = OneApp.Dratedex.Api.Zone.Resources.Playqueue.RandomState;
using ApiQueueRepeat = OneApp.Dratedex.Api.Zone.Resources.Playqueue.RepeatState;
using ApiQueueState = OneApp.Dratedex.Api.Zone.Resources.Playqueue.PlayQueueState;

namespace OneApp.Dratedex.Models.Playback;

public class PlaybackQueueState(bool isShuffle = false, bool isRepeatAll = false) : IEquatable<PlaybackQueueState>
{
    /// <summary>
    /// A null state yields both flags false; only Random maps to shuffle and only RepeatAll to
    /// repeat-all, so any other repeat value reads as false.
    /// </summary>
    internal PlaybackQueueState(ApiQueueState? state)
        : this(state?.Random == ApiQueueRandom.Random, state?.Repeat == ApiQueueRepeat.RepeatAll) { }

    public bool IsShuffle { get; } = isShuffle;

    public bool IsRepeatAll { get; } = isRepeatAll;

    /// <summary>
    /// Null compares unequal; both flags must match.
    /// </summary>
    public bool Equals(PlaybackQueueState? other)
    {
        return other != null && other.IsShuffle == IsShuffle && other.IsRepeatAll == IsRepeatAll;
    }

    /// <summary>
    /// Returns a new instance instead of changing this one, since both flags are read-only.
    /// </summary>
    internal PlaybackQueueState ToToggledShuffle()
    {
        return new PlaybackQueueState(!IsShuffle, IsRepeatAll);
    }

    internal PlaybackQueueState ToToggledRepeatAll()
    {
        return new PlaybackQueueState(IsShuffle, !IsRepeatAll);
    }
}
