// Stand-in for Java.Util.Locale of the Android host (Mono.Android), built on .NET's cultures.
using System.Globalization;
using System.Linq;

namespace Java.Util
{
    public class Locale : Java.Lang.Object
    {
        private readonly CultureInfo _culture;

        public Locale(string language, string country = "")
            : this(TryGetCulture(string.IsNullOrEmpty(country) ? language : language + "-" + country), language, country)
        {
        }

        private Locale(CultureInfo culture, string language, string country)
        {
            _culture = culture;
            Language = language ?? string.Empty;
            Country = country ?? string.Empty;
        }

        private static Locale _default;

        /// <summary>The phone's locale: the one the host sets, else the current culture's.</summary>
        public static Locale Default => _default ?? FromCulture(CultureInfo.CurrentCulture);

        public static void SetDefault(Locale newLocale) => _default = newLocale;

        public static Locale Chinese => new Locale("zh");

        public static Locale China => new Locale("zh", "CN");

        public static Locale Taiwan => new Locale("zh", "TW");

        public string Language { get; }

        public string Country { get; }

        /// <summary>Script subtag, e.g. "Hans" for zh-Hans-CN, or empty.</summary>
        public string Script
        {
            get
            {
                var parts = (_culture?.Name ?? string.Empty).Split('-');
                return parts.FirstOrDefault(p => p.Length == 4) ?? string.Empty;
            }
        }

        /// <summary>Name of the country in the display language, one name for each country whatever the locale's own
        /// language (as Android gives it); the stand-in's display language is English. Empty for a language-only locale.</summary>
        public string DisplayCountry
        {
            get
            {
                if (string.IsNullOrEmpty(Country))
                {
                    return string.Empty;
                }

                try
                {
                    return new RegionInfo(Country).EnglishName;
                }
                catch (System.ArgumentException)
                {
                    return Country;
                }
            }
        }

        public static Locale[] GetAvailableLocales() =>
            CultureInfo.GetCultures(CultureTypes.AllCultures)
                .Where(c => !string.IsNullOrEmpty(c.Name))
                .Select(FromCulture)
                .ToArray();

        public override string ToString() => string.IsNullOrEmpty(Country) ? Language : Language + "_" + Country;

        private static Locale FromCulture(CultureInfo culture)
        {
            string country = string.Empty;
            if (!culture.IsNeutralCulture)
            {
                try
                {
                    country = new RegionInfo(culture.Name).TwoLetterISORegionName;
                }
                catch (System.ArgumentException)
                {
                }
            }

            return new Locale(culture, culture.TwoLetterISOLanguageName, country);
        }

        private static CultureInfo TryGetCulture(string name)
        {
            try
            {
                return CultureInfo.GetCultureInfo(name);
            }
            catch (CultureNotFoundException)
            {
                return null;
            }
        }
    }
}
