using OneApp.Core.Models.Playback;
using OneApp.Core.Models.Product.Playback;

namespace OneApp.Dratedex.Models.Playback;

/// <summary>
/// Copies of a now-playing state with one part changed, as the app's playback actions and the
/// product's notifications change it.
/// </summary>
public static class PlaybackNowPlayingExtensions
{
    /// <summary>
    /// The same item about to play, before the product confirms it.
    /// </summary>
    public static PlaybackNowPlaying ToStartingPlay(this PlaybackNowPlaying nowPlaying) => nowPlaying.WithChangedState(PlaybackState.StartingPlay);

    public static PlaybackNowPlaying WithId(this PlaybackNowPlaying nowPlaying, string nowPlayingId) => new(nowPlayingId, nowPlaying.State, nowPlaying.Metadata);

    public static PlaybackNowPlaying WithChangedState(this PlaybackNowPlaying nowPlaying, PlaybackState state) => new(nowPlaying.NowPlayingId, state, nowPlaying.Metadata);

    /// <summary>
    /// New metadata for the item playing; a changed track also takes the queue item id the
    /// metadata names.
    /// </summary>
    public static PlaybackNowPlaying WithChangedMetadata(this PlaybackNowPlaying nowPlaying, Metadata metadata, bool trackChanged) =>
        new(trackChanged ? metadata.PlayQueueItemId : nowPlaying.NowPlayingId, nowPlaying.State, metadata);

    /// <summary>
    /// A number-and-name source (such as a channel) has no queue item: its metadata replaces what
    /// played before, and the state stays.
    /// </summary>
    public static PlaybackNowPlaying AsNumberAndName(this PlaybackNowPlaying nowPlaying, Metadata metadata) => new(metadata.PlayQueueItemId, nowPlaying.State, metadata);

    /// <summary>
    /// A legacy source has no queue item either: its metadata replaces what played before, and the
    /// state stays.
    /// </summary>
    public static PlaybackNowPlaying AsLegacy(this PlaybackNowPlaying nowPlaying, Metadata metadata) => new(metadata.PlayQueueItemId, nowPlaying.State, metadata);
}
