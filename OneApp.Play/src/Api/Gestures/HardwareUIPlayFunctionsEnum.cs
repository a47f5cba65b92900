namespace OneApp.Play.Api.Gestures;

/// <summary>
/// Values are fixed numbers with gaps at 9 and 13-20, so members must not be reordered or
/// renumbered.
/// </summary>
public enum HardwareUIPlayFunctionsEnum
{
    Unknown,
    MusicPlayOrPause,
    MusicVolumeUp,
    MusicVolumeDown,
    MusicNext,
    MusicPrevious,
    MusicToggleAncOrNeutralOrTransparency,
    BatteryStatus,
    VoiceAssistant,
    CallAcceptCall = 10,
    CallEndCall,
    CallToggleAncOrNeutralOrTransparency,
    SingleEarbudPlayOrPause = 21,
    SingleEarbudAcceptCall,
    SingleEarbudEndCall,

    // Functions HardwareUIData accepts that the list above lacks. The code gives no numbers for
    // them: the call ones take the first free codes of the call group, the single-earbud ones
    // follow that group.
    VolumeUp = 13,
    VolumeDown,
    CallWaitingAnswerEnd,
    SingleEarbudSkipPrevious = 24,
    SingleEarbudSkipNext,

    // Names the gesture pages and HardwareUIData use for the same values.
    None = Unknown,
    PlayPause = MusicPlayOrPause,
    SkipNext = MusicNext,
    SkipPrevious = MusicPrevious,
    VoiceVolumeUp = MusicVolumeUp,
    VoiceVolumeDown = MusicVolumeDown,
    SingleEarbudPlayPause = SingleEarbudPlayOrPause,
    Maestro_NoAction = Unknown,
    Maestro_PlayNextTrack = MusicNext,
    Maestro_PlayPreviousTrack = MusicPrevious,
    Maestro_QueryDeviceStatus = BatteryStatus,
    Maestro_DVA = VoiceAssistant
}
