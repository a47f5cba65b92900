/*
 * Device locale data and conversions: the current country and language with their codes, lists of
 * languages and countries, conversions between names and codes in both directions, a check for
 * supported languages, and locale-aware week start, time format and date formatting.
 */
using OneApp.Core.Models;
using System.Collections.Generic;
using System.Globalization;

namespace OneApp.Core.Interfaces;

public interface ILanguageProvider
{
    string DeviceCountry { get; }
    string DeviceCountryCode { get; }
    string DeviceLanguage { get; }
    string DeviceLanguageCode { get; }

    IEnumerable<string> GetLanguages();
    /// <summary>
    /// Countries come as a set of string pairs, so a duplicate pair appears only once.
    /// </summary>
    ISet<(string, string)> GetCountries();

    string ConvertCountryNameToCountryCode(string countryName);
    string ConvertCountryCodeToCountryName(string countryCode);

    string ConvertNativeLanguageNameToIsoLanguageCode(string language);
    string ConvertSupportedIsoLanguageCodeToNativeLanguageName(string languageCode);
    LanguageInfo ConvertAnyIsoLanguageCodeToLanguageInfo(string languageCode);
    bool IsSupported(string languageCode);

    string CultureCodeOrDefault(CultureInfo culture = null);

    System.DayOfWeek GetFirstDayOfTheWeek();
    string GetTimeFormat();
    string GetDateFormattedAccordingToUserLocale(System.DateTime dateTime);

}
