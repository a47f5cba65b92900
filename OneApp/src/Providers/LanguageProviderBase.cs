/*
 * Keeps a fixed table that maps supported language codes to display names, answers lookups against
 * it in both directions, and reads culture details through CultureInfo. The constructor fills the
 * table through InitializeSupportedLanguages before any lookup can run, and nothing shown changes
 * the table afterwards. CultureCodeOrDefault narrows any culture to a key in that table and falls
 * back to "en". Derived classes supply country data, the first day of the week, and date and time
 * formatting.
 */
using System.Diagnostics.CodeAnalysis;
using System.Globalization;
using OneApp.Core.Extensions;
using OneApp.Core.Interfaces;
using OneApp.Core.Models;
using OneApp.Logging;

namespace OneApp.Providers;

public abstract class LanguageProviderBase : ILanguageProvider
{
    protected const string DefaultCountryCode = "DK";
    private const string DefaultSupportedLanguage = "en";
    private static readonly ILogger _logger = LoggerFactory.CreateLogger(nameof(LanguageProviderBase));
    private readonly Dictionary<string, string> _supportedLanguages;

    protected LanguageProviderBase()
    {
        _supportedLanguages = new Dictionary<string, string>();
        InitializeSupportedLanguages();
    }

    public string DeviceLanguageCode
    {
        get => CultureInfo.CurrentUICulture.ToString();
    }

    public string DeviceLanguage
    {
        get => CultureInfo.CurrentUICulture.NativeName;
    }

    public abstract string DeviceCountry { get; }

    public abstract string DeviceCountryCode { get; }

    public string ConvertSupportedIsoLanguageCodeToNativeLanguageName(string languageCode)
    {
        // The whitespace check runs first, so null never reaches ContainsKey; an unknown code
        // gives an empty string rather than null.
        if (!string.IsNullOrWhiteSpace(languageCode) && _supportedLanguages.ContainsKey(languageCode))
        {
            return _supportedLanguages[languageCode];
        }

        return string.Empty;
    }

    public LanguageInfo? ConvertAnyIsoLanguageCodeToLanguageInfo(string languageCode)
    {
        try
        {
            // Underscores become hyphens, the separator CultureInfo expects; for example "pt_BR"
            // becomes "pt-BR".
            if (languageCode.Contains("_"))
            {
                languageCode = languageCode.Replace("_", "-");
            }

            if (!string.IsNullOrWhiteSpace(languageCode))
            {
                // The CultureInfo constructor throws CultureNotFoundException for an unrecognised
                // name; the catch logs it and the method returns null. Whitespace-only input
                // returns null without logging.
                CultureInfo cultureInfo = new(languageCode);

                string language = GetDisplayLanguageName(cultureInfo);
                string region = GetDisplayRegionName(cultureInfo);

                language = language.FirstCharToUpper();
                region = region.FirstCharToUpper();

                return new LanguageInfo(language, region, cultureInfo);
            }
        }
        catch (Exception ex)
        {
            _logger.Error(ex, $"Failed getting cultureInfo for languagecode={languageCode}");
        }

        return null;
    }

    public string ConvertNativeLanguageNameToIsoLanguageCode(string language)
    {
        if (!string.IsNullOrWhiteSpace(language))
        {
            // The search runs linearly over the values. When no name matches, FirstOrDefault
            // yields a default KeyValuePair whose Key is null, so an unknown name returns null
            // rather than an empty string.
            return _supportedLanguages.FirstOrDefault(x => x.Value == language).Key;
        }

        return string.Empty;
    }

    /// <summary>
    /// The method tries the full culture name, then the two-letter language code, then the Czech
    /// case, then the default. For example, "zh-TW" matches as it is, "de-AT" falls back to "de",
    /// "cs-CZ" gives "cz" and "fi-FI" ends at "en".
    /// </summary>
    public string CultureCodeOrDefault(CultureInfo? culture = null)
    {
        var cultureInfo = culture ?? CultureInfo.CurrentUICulture;

        if (_supportedLanguages.ContainsKey(cultureInfo.ToString()))
        {
            return cultureInfo.ToString();
        }

        if (_supportedLanguages.ContainsKey(cultureInfo.TwoLetterISOLanguageName))
        {
            return cultureInfo.TwoLetterISOLanguageName;
        }

        // Czech is kept under the stored key "cz", while its ISO language code is "cs".
        if (cultureInfo.TwoLetterISOLanguageName == "cs")
        {
            return "cz";
        }

        return DefaultSupportedLanguage;
    }

    public IEnumerable<string> GetLanguages()
    {
        return _supportedLanguages.Values.OrderBy(x => x).ToList();
    }

    public bool IsSupported(string languageCode)
    {
        // Only an exact, case-sensitive key match counts, so "da-DK" is not supported even though
        // "da" is; CultureCodeOrDefault can narrow a culture first.
        return _supportedLanguages.ContainsKey(languageCode);
    }

    public abstract ISet<(string, string)> GetCountries();

    public abstract string ConvertCountryNameToCountryCode(string countryName);

    public abstract string ConvertCountryCodeToCountryName(string countryCode);

    public abstract DayOfWeek GetFirstDayOfTheWeek();

    public abstract string GetTimeFormat();

    public abstract string GetDateFormattedAccordingToUserLocale(DateTime dateTime);

    private string GetDisplayLanguageName(CultureInfo cultureInfo)
    {
        // Keeps the text before the first parenthesis, so "Deutsch (Österreich)" gives "Deutsch "
        // with its trailing space. Split always returns at least one element.
        return cultureInfo.NativeName.Split('(').ToList().FirstOrDefault() ?? string.Empty;
    }

    private string GetDisplayRegionName(CultureInfo cultureInfo)
    {
        // Splitting on both parentheses puts the region second; "Deutsch (Österreich)" gives
        // ["Deutsch ", "Österreich", ""]. A name without parentheses gives one element and
        // therefore an empty region.
        var nativeName = cultureInfo.NativeName.Split('(', ')').ToList();

        if (nativeName.Count >= 2)
        {
            return nativeName[1];
        }

        return string.Empty;
    }

    /// <summary>
    /// Dictionary.Add throws on a repeated key, so each code may appear only once. The keys mix
    /// bare language codes with full names such as "nb-NO" and "zh-TW", which CultureCodeOrDefault
    /// matches before it tries the two-letter code.
    /// </summary>
    [ExcludeFromCodeCoverage]
    [SuppressMessage("csharpsquid", "S3604", Justification = "setting initializer for debugging")]
    private void InitializeSupportedLanguages()
    {
        _supportedLanguages.Add(DefaultSupportedLanguage, "English");
        _supportedLanguages.Add("cz", "Czech");
        _supportedLanguages.Add("da", "Dansk");
        _supportedLanguages.Add("de", "Deutsch");
        _supportedLanguages.Add("es", "Español");
        _supportedLanguages.Add("fr", "Français");
        _supportedLanguages.Add("hu", "Hungarian");
        _supportedLanguages.Add("it", "Italiano");
        _supportedLanguages.Add("ja", "日本語");
        _supportedLanguages.Add("ko", "한국어");
        _supportedLanguages.Add("nb-NO", "Norwegian Bookmal");
        _supportedLanguages.Add("nl", "Nederlands");
        _supportedLanguages.Add("no-no", "Norwegian");
        _supportedLanguages.Add("pl", "Polish");
        _supportedLanguages.Add("pt", "Portuguese");
        _supportedLanguages.Add("ro", "Romanian");
        _supportedLanguages.Add("ru", "Russian");
        _supportedLanguages.Add("sv", "Svensk");
        _supportedLanguages.Add("zh", "中文（简体）");
        _supportedLanguages.Add("zh-TW", "中文（繁體）");
    }
}
