/*
 * Supplies country names and codes from the Java locale list, and date and time conventions from
 * .NET culture data. GetCountries pairs each available locale's display country with its country
 * code, sorted by name. It adjusts the names for Hong Kong, Macao and Taiwan by the device
 * language and script. ConvertCountryCodeToCountryName searches that set, rebuilding it on every
 * call. The week start and the clock format both use the first specific .NET culture whose name
 * ends with the device country code.
 */
using System.Globalization;
using Java.Util;
using Locale = Java.Util.Locale;
using OneApp.Platforms.Android.Extensions;
using App = OneApp.Application;

namespace OneApp.Platforms.Android.Utilities
{
    public class LanguageProvider : OneApp.Providers.LanguageProviderBase
    {
        private const string HongKongCountryCode = "HK";
        private const string MacaoCountryCode = "MO";

        public override string DeviceCountry => Locale.Default.DisplayCountry;
        public override string DeviceCountryCode => Locale.Default.Country;

        public override ISet<(string, string)> GetCountries()
        {
            // Locales without a country, such as bare languages, have an empty display country and
            // are dropped. Many locales share a country, and the hash set collapses entries whose
            // name and code both match.
            var Countries = Locale.GetAvailableLocales()
              .Select(x => (x.DisplayCountry, x))
              .Where(x => x.Item1.Length > 0)
              .OrderBy(x => x.Item1);

            // Chinese-language devices get script-specific names: Hans for simplified and Hant for
            // traditional. Any other script falls through to GetCountryEnglishName.
            if (Locale.Default.Language == Locale.Chinese?.Language.ToString())
            {
                if (Locale.Default.Script == "Hans")
                {
                    return Countries.Select(c => (GetChineseSimplifiedCountryName(c.x, c.Item1), c.x.Country)).ToHashSet();
                }
                else if (Locale.Default.Script == "Hant")
                {
                    return Countries.Select(c => (GetChineseTraditionalCountryName(c.x, c.Item1), c.x.Country)).ToHashSet();
                }
            }

            return Countries.Select(c => (GetCountryEnglishName(c), c.x.Country)).ToHashSet();
        }

        public override string ConvertCountryNameToCountryCode(string countryName)
        {
            if (!string.IsNullOrWhiteSpace(countryName))
            {
                var locales = Locale.GetAvailableLocales();

                if (locales is not null && locales.Any())
                {
                    // Matches against display names in the device's default locale, ignoring case.
                    // A non-blank name that matches no locale gives DefaultCountryCode, while a
                    // blank name gives an empty string.
                    return locales.FirstOrDefault(x => x.DisplayCountry.Equals(countryName, StringComparison.InvariantCultureIgnoreCase))?.Country ?? DefaultCountryCode;
                }
            }

            return string.Empty;
        }

        public override string ConvertCountryCodeToCountryName(string countryCode)
        {
            if (!string.IsNullOrWhiteSpace(countryCode))
            {
                // When no country has this code, FirstOrDefault yields a default tuple, so the
                // result is null rather than empty.
                return GetCountries().FirstOrDefault(x => x.Item2 == countryCode).Item1;
            }

            return string.Empty;
        }

        public override DayOfWeek GetFirstDayOfTheWeek()
        {
            // Culture order decides the match; for a country code shared by several languages,
            // such as CH, whichever culture ending in "-CH" comes first wins. With no match, the
            // current culture is used.
            return CultureInfo.GetCultures(CultureTypes.SpecificCultures).FirstOrDefault(c => c.Name.EndsWith($"-{DeviceCountryCode}"))?.DateTimeFormat.FirstDayOfWeek
                ?? CultureInfo.CurrentCulture.DateTimeFormat.FirstDayOfWeek;
        }

        public override string GetTimeFormat()
        {
            // A long time pattern containing "H" means a 24-hour clock; no matching culture or a
            // 12-hour pattern gives "h:mm tt".
            if (CultureInfo.GetCultures(CultureTypes.SpecificCultures).FirstOrDefault(c => c.Name.EndsWith($"-{DeviceCountryCode}"))?.DateTimeFormat.LongTimePattern.Contains("H") ?? false)
            {
                return "HH:mm";
            }

            return "h:mm tt";
        }

        public CultureInfo GetCultureInfo()
        {
            return CultureInfo.CurrentCulture;
        }

        public override string GetDateFormattedAccordingToUserLocale(DateTime dateTime)
        {
            return dateTime.FormatDateWithFullMonthNamePattern();
        }

        private string GetCountryEnglishName((string, Locale) country)
        {
            // Taiwan, Hong Kong and Macao get China's display name appended after a comma, so a
            // display country "Taiwan" becomes "Taiwan, China" in an English locale.
            if (country.Item2.Country == Locale.Taiwan?.Country || country.Item2.Country == HongKongCountryCode || country.Item2.Country == MacaoCountryCode)
            {
                return $"{country.Item1}, {Locale.China?.DisplayCountry}";
            }

            return country.Item1;
        }

        private string GetChineseSimplifiedCountryName(Java.Util.Locale locale, string displayName)
        {
            // Fixed simplified-script names replace the locale's display name for these three
            // codes; every other country keeps displayName.
            if (locale.Country == HongKongCountryCode)
            {
                return "中国香港";
            }

            if (locale.Country == MacaoCountryCode)
            {
                return "中国澳门";
            }

            if (locale.Country == Locale.Taiwan?.Country)
            {
                return "中国台湾";
            }

            return displayName;
        }

        private string GetChineseTraditionalCountryName(Java.Util.Locale locale, string displayName)
        {
            // Same three codes as the simplified variant, using traditional-script names.
            if (locale.Country == HongKongCountryCode)
            {
                return "中國香港";
            }

            if (locale.Country == MacaoCountryCode)
            {
                return "中國澳門";
            }

            if (locale.Country == Locale.Taiwan?.Country)
            {
                return "中國台灣";
            }

            return displayName;

        }
    }
}
