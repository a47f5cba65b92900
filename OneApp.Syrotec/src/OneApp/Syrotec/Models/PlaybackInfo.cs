/*
 * Pairs an audio source with a playback status; the parameterless constructor leaves both at their
 * type defaults, and only this assembly can set them afterwards.
 */
using OneApp.Core.Models.Audio;

namespace OneApp.Syrotec.Models;

public class PlaybackInfo
{
    public PlaybackInfo()
    {
        
    }

    public PlaybackInfo(AudioSource audioSource, PlaybackStatus playbackStatus)
    {
        AudioSource = audioSource;
        PlaybackStatus = playbackStatus;
    }

    public AudioSource AudioSource { get; internal set; }
    public PlaybackStatus PlaybackStatus { get; internal set; }
}
