/*
 * Turns raw device bytes into a read-only audio state. The byte constructors cast each byte
 * straight to its enum with no range check, and the five-argument form also unpacks a packed
 * context byte. Properties with a private setter or no setter can only be filled by a constructor,
 * so any value a constructor does not take stays at its default (false, 0 or the enum's zero
 * value).
 */
namespace OneApp.Core.Models.Audio;

public class AudioControl
{
    public AudioControl(byte audioSource, byte playbackstatus, byte ancOrTransparancy, bool proximitySensorsEnabled)
    {
        AudioSource = (AudioSource)audioSource;
        PlaybackStatus = (PlaybackStatus)playbackstatus;
        CurrentAncOrTransparencyLevel = (AncOrTransparencyLevels)ancOrTransparancy;
        ProximitySensorsEnabled = proximitySensorsEnabled;
    }

    public AudioControl(byte audioSource, 
        byte playbackstatus, 
        byte ancOrTransparancy, 
        bool proximitySensorsEnabled, 
        byte contextByte) 
        : this(audioSource, playbackstatus, ancOrTransparancy, proximitySensorsEnabled)
    {
        // Bit 7 is the adaptive ANC flag, bit 6 the in-call flag, bits 5 to 3 the default preset
        // (0 to 7) and bits 2 to 0 the in-call preset; for example 0b11010011 gives adaptive on,
        // in call, default preset 2 and in-call preset 3.
        var adaptiveAncOnBit = (contextByte & 0b10000000) >> 7;
        var isInCallBit = ((contextByte & 0b01000000) >> 6);
        var defaultPresetBits = (contextByte & 0b00111000) >> 3;
        var inCallPresetBits = contextByte & 0b00000111;

        AdaptiveAncOn = adaptiveAncOnBit > 0;
        IsInCall = isInCallBit > 0;
        CurrentDefaultPreset = defaultPresetBits;
        CurrentInCallPreset = inCallPresetBits;
        
    }

    public AudioControl(byte audioSource, byte playbackStatus, byte secondaryAudioSource)
    {
        AudioSource = (AudioSource)audioSource;
        PlaybackStatus = (PlaybackStatus)playbackStatus;
        SecondaryAudioSource = (AudioSource)secondaryAudioSource;
    }
    
    public AudioControl(AudioSource audioSource, PlaybackStatus playbackStatus, AudioSource secondaryAudioSource)
    {
        AudioSource = audioSource;
        PlaybackStatus = playbackStatus;
        SecondaryAudioSource = secondaryAudioSource;
    }

    public AudioControl()
    {
        
    }

    public AudioSource AudioSource { get; private set;  }
    
    public AudioSource SecondaryAudioSource { get; private set; }

    public PlaybackStatus PlaybackStatus { get; private set; }

    public AncOrTransparencyLevels CurrentAncOrTransparencyLevel { get; private set; }
    
    public bool ProximitySensorsEnabled { get; }

    public bool AdaptiveAncOn { get; }

    public bool IsInCall { get; }

    public int CurrentDefaultPreset { get; }

    public int CurrentInCallPreset { get; }
}
