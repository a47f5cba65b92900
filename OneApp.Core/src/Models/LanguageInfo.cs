/*
 * Read-only pairing of a language's native name and region text with the CultureInfo they
 * describe, all set once in the constructor.
 */
namespace OneApp.Core.Models
{
    using System.Globalization;

    public class LanguageInfo
    {
        public LanguageInfo(string nativeLanguage, string region, CultureInfo cultureInfo)
        {
            NativeLanguage = nativeLanguage;
            Region = region;
            CultureInfo = cultureInfo;
        }

        public string NativeLanguage { get; }

        public string Region { get; }

        public CultureInfo CultureInfo { get; }
    }
}
