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
        Playing = Play
    }
}
