/*
 * NA equals Na (0); NoIndication, None and Disabled all equal NoIndicator (3).
 */
namespace OneApp.Core.Models.Product.VoicePrompt;

public enum AudioIndicatorMethodsEnum
{
    Na = 0,
    Voice = 1,
    Tone = 2,
    NoIndicator = 3,
    NA = Na,
    NoIndication = NoIndicator,
    None = NoIndicator,
    Disabled = NoIndicator
}
