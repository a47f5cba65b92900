/*
 * Off 0 and On 1; Enabled and Disabled are aliases for them.
 */
namespace OneApp.Core.Models.VoiceAssistant;

public enum WindNoiseReduction
{
    Off,
    On,
    Enabled = On,
    Disabled = Off
}
