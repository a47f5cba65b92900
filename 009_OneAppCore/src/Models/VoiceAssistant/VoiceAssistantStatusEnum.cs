namespace OneApp.Core.Models.VoiceAssistant;

/// <summary>
/// Unavailable is zero, so an unset status reads as unavailable.
/// </summary>
public enum VoiceAssistantStatusEnum
{
    VoiceAssistantUnavailable,
    NoAssistant,
    Alexa,
    Tencent,
    Siri,
    GoogleVoiceAssistant
}
