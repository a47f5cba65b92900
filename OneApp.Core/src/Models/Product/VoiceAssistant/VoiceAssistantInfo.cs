/*
 * Voice assistant language state: the languages on offer, the selected one and a status code.
 */
using System.Collections.Generic;

namespace OneApp.Core.Models.Product.VoiceAssistant;

public class VoiceAssistantInfo
{
    /// <summary>
    /// Leaves the list and selection null. The other constructor instead defaults the selection to
    /// an empty string and the status to Undefined.
    /// </summary>
    public VoiceAssistantInfo()
    {
    }

    public VoiceAssistantInfo(List<string>? availabelLanguages = null, string selectedLanguage = "", VoiceAssistantInfoStatus statusCode = VoiceAssistantInfoStatus.Undefined)
    {
        AvailableLanguages = availabelLanguages;
        SelectedLanguage = selectedLanguage;
        StatusCode = statusCode;
    }

    public List<string>? AvailableLanguages { get; set; }

    public string? SelectedLanguage { get; set; }

    public VoiceAssistantInfoStatus StatusCode { get; set; }
}
