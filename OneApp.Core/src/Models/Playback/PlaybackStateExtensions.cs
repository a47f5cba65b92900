namespace OneApp.Core.Models.Playback
{
    public static class PlaybackStateExtensions
    {
        /// <summary>
        /// Buffering counts as playing, as playback is under way.
        /// </summary>
        public static bool IsPlaying(this PlaybackState state)
        {
            return state is PlaybackState.Playing or PlaybackState.Buffering;
        }
    }
}
