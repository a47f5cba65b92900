/*
 * Immutable event wrapping a playback progress and its emission origin. The parameterless
 * constructor leaves PlaybackProgress null and the origin at the enum's default value. The other
 * constructor defaults the origin to Unknown.
 */
using OneApp.Core.Models.Playback;

namespace OneApp.Core.Models.Product.Playback
{
    public class PlaybackProgessChangedEvent
    {
        public PlaybackProgessChangedEvent()
        {
        }

        public PlaybackProgessChangedEvent(PlaybackProgress playbackProgress, EmissionOrigin emissionOrigin = EmissionOrigin.Unknown)
        {
            PlaybackProgress = playbackProgress;
            EmissionOrigin = emissionOrigin;
        }

        public PlaybackProgress PlaybackProgress { get; }
        public EmissionOrigin EmissionOrigin { get; }
    }
}
