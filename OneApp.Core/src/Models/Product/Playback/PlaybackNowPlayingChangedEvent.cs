/*
 * Immutable event carrying what is now playing and where the change came from. By default the
 * event does not mark playback as ended and leaves PortableEnablePrevNext true. Callers pass those
 * two flags only when they need other values.
 */
namespace OneApp.Core.Models.Product.Playback
{
    public class PlaybackNowPlayingChangedEvent
    {
        public PlaybackNowPlayingChangedEvent(PlaybackNowPlaying playbackNowPlaying, EmissionOrigin emissionOrigin, bool nowPlayingEnded = false, bool portableEnablePrevNext = true)
        {
            PlaybackNowPlaying = playbackNowPlaying;
            EmissionOrigin = emissionOrigin;
            NowPlayingEnded = nowPlayingEnded;
            PortableEnablePrevNext = portableEnablePrevNext;
        }

        public PlaybackNowPlaying PlaybackNowPlaying { get; }
        public EmissionOrigin EmissionOrigin { get; }
        public bool NowPlayingEnded { get; }
        public bool PortableEnablePrevNext { get; }
    }
}
