/*
 * Standard, On and Enabled equal Automatic (1); Disabled equals Off (0).
 */
namespace OneApp.Core.Models.VoiceAssistant;

public enum AutomaticStandbyStatus
{
    Off,
    Automatic,
    AlwaysOn,
    BeforeLink,
    Unknown,
    Standard = Automatic,
    On = Automatic,
    Enabled = Automatic,
    Disabled = Off
}
