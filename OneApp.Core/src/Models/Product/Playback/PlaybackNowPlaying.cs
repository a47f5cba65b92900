using OneApp.Core.Models.Playback;

namespace OneApp.Core.Models.Product.Playback;

/// <summary>
/// The queue item playing now, its state and its metadata. The parameterless form is nothing
/// playing. The With/To/As methods return a changed copy and leave this one as it is.
/// </summary>
public class PlaybackNowPlaying
{
    public PlaybackNowPlaying() : this(string.Empty, OneApp.Core.Models.Playback.PlaybackState.Unknown, null)
    {
    }

    public PlaybackNowPlaying(string nowPlayingId, PlaybackState? state, Metadata? metadata)
    {
        NowPlayingId = nowPlayingId;
        PlaybackState = state;
        Metadata = metadata;
    }

    public string NowPlayingId { get; }

    /// <summary>
    /// The state as the product reported it; null when it reported none.
    /// </summary>
    public PlaybackState? PlaybackState { get; }

    public PlaybackState State => PlaybackState ?? OneApp.Core.Models.Playback.PlaybackState.Unknown;

    public Metadata? Metadata { get; }

    public PlaybackNowPlaying WithChangedState(PlaybackState state) => new(NowPlayingId, state, Metadata);

    public PlaybackNowPlaying ToNewPlaybackState(PlaybackState state) => WithChangedState(state);

    /// <summary>
    /// The same item, about to play (e.g. right after it was inserted and asked to play).
    /// </summary>
    public PlaybackNowPlaying ToStartingPlay() => WithChangedState(OneApp.Core.Models.Playback.PlaybackState.StartingPlay);

    public PlaybackNowPlaying WithId(string nowPlayingId) => new(nowPlayingId, PlaybackState, Metadata);

    /// <summary>
    /// New metadata for the item; when the track changed, the item's id becomes the one the
    /// metadata names.
    /// </summary>
    public PlaybackNowPlaying WithChangedMetadata(Metadata metadata, bool trackChanged) =>
        new(trackChanged ? metadata.PlayQueueItemId : NowPlayingId, PlaybackState, metadata);

    /// <summary>
    /// The item now shown by channel number and name (e.g. a TV or radio channel).
    /// </summary>
    public PlaybackNowPlaying AsNumberAndName(Metadata metadata) => new(NowPlayingId, PlaybackState, metadata);

    /// <summary>
    /// The item now shown with the metadata of a legacy (non-network) source.
    /// </summary>
    public PlaybackNowPlaying AsLegacy(Metadata metadata) => new(NowPlayingId, PlaybackState, metadata);

    public override string ToString() => $"[{NowPlayingId}] {State} {Metadata?.Name}";
}
