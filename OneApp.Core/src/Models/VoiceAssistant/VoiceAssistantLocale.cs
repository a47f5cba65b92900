/*
 * Wraps a locale code with a display name resolved once in the constructor.
 */
namespace OneApp.Core.Models.VoiceAssistant;

using System;
using System.Globalization;

public class VoiceAssistantLocale
{
    public VoiceAssistantLocale(string locale)
    {
        this.Locale = locale;
        this.DisplayName = TryGetLocaleDisplayName(locale);
    }

    public string Locale { get; set; }

    public string DisplayName { get; set; }

    public override string ToString()
    {
        return this.DisplayName + $" ({this.Locale})";
    }

    /// <summary>
    /// Returns the culture's display name, or the code unchanged if creating the CultureInfo
    /// throws; setting Locale later does not refresh DisplayName.
    /// </summary>
    private static string TryGetLocaleDisplayName(string locale)
    {
        try
        {
            return new CultureInfo(locale).DisplayName;
        }
        catch (Exception)
        {

        }

        return locale;
    }
}
