namespace OneApp.Core.Enums.ProductControl.SoundControl;

/// <summary>
/// Speaker sensitivity choices.
/// </summary>
public enum SpeakerSensitivityOption
{
    Off,
    On,
    Low,
    High,
    SpeakerSensitivityDisabled,
    SpeakerSensitivityEnabled,
    SpeakerSensitivityB2B,
    SpeakerSensitivityOther
}
