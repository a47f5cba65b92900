/*
 * Twenty distinct voice assistant statuses, numbered 0 to 19 in declaration order with no aliases,
 * so VoiceAssistantUnavailable is 0.
 */
namespace OneApp.Core.Models.VoiceAssistant;

public enum VoiceAssistantStatusEnum
{
    VoiceAssistantUnavailable,
    NoAssistant,
    Alexa,
    Tencent,
    Siri,
    GoogleVoiceAssistant,
    Accepted,
    Always,
    AssistantSelectedSoftOnWiFiSetupComplete,
    Available,
    Choosen,
    Enabled,
    Error,
    Gva,
    NoVa,
    Off,
    On,
    SelectedNoAssistant,
    Sleep,
    VoiceAssistantNa
}
