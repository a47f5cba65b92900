namespace OneApp.Core.Models.VoiceAssistant;

/// <summary>
/// Off is zero, so an unset status reads as Off.
/// </summary>
public enum AutomaticStandbyStatus
{
    Off,
    Automatic,
    AlwaysOn,
    BeforeLink,
    Disabled,
    Enabled,
    On,
    Standard,
    Unknown
}
