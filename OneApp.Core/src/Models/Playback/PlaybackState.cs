/*
 * Maps many playback state names onto eleven base values, so differently named states compare
 * equal.
 */
namespace OneApp.Core.Models.Playback
{
    /// <summary>
    /// Unknown is last, so the default is StartingPlay, not Unknown.
    /// </summary>
    public enum PlaybackState
    {
        StartingPlay,
        Play,
        Pause,
        Stop,
        Wind,
        Rewind,
        Unknown,
        Error,
        Busy,
        Waiting,
        NoPlayback,
        /// <summary>
        /// Each alias takes its base member's value, so Playing == Play, and a switch cannot have
        /// case labels for both.
        /// </summary>
        Playing = Play,
        Started = Play,
        PlaybackStatePlaying = Play,
        PlayingWithDevice = Play,
        PlayingWithoutDevice = Play,
        /// <summary>
        /// Buffering and loading states share StartingPlay, value 0.
        /// </summary>
        Buffering = StartingPlay,
        LoadingContent = StartingPlay,
        PlaybackStateBuffering = StartingPlay,
        Paused = Pause,
        Stopped = Stop,
        Ended = Stop,
        FastForward = Wind,
        Invalid = Unknown,
        PlaybackStateNone = NoPlayback,
        Idle = NoPlayback,
        Idle_Inactive = NoPlayback
    }
}
