using OneApp.Core.Models.Playback;

namespace OneApp.Core.Models.Product.Playback;

/// <summary>
/// The queue item playing now, its state and its metadata. The parameterless form is nothing
/// playing.
/// </summary>
public class PlaybackNowPlaying
{
    public PlaybackNowPlaying() : this(string.Empty, PlaybackState.Unknown, null)
    {
    }

    public PlaybackNowPlaying(string nowPlayingId, PlaybackState state, Metadata? metadata)
    {
        NowPlayingId = nowPlayingId;
        State = state;
        Metadata = metadata;
    }

    public string NowPlayingId { get; }

    public PlaybackState State { get; }

    public Metadata? Metadata { get; }

    public override string ToString() => $"[{NowPlayingId}] {State} {Metadata?.Name}";
}
