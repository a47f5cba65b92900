/*
 * Immutable language option that pairs a display name with its language code.
 */
namespace OneApp.Core.Models.Product.VoiceAssistant;

public class ChooseLanguage(string displayName, string languageCode)
{
    public string DisplayName { get; } = displayName;

    public string LanguageCode { get; } = languageCode;
}
