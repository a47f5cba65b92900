/*
 * Central table of help, FAQ and beta-tester web addresses; most help links embed a language
 * segment picked from the current UI culture by GetCultureString, while the rest are fixed.
 */
namespace OneApp.Core.Models
{
    using System.Globalization;

    public static class FaqConstants
    {
        public static string BelreRaUrl { get; } = "https://vendor.example";

        /// <summary>
        /// Properties declared with { get; } = are evaluated once, when the class is first used, so
        /// the language segment is frozen then; a later change of CurrentUICulture does not alter
        /// these links.
        /// </summary>
        public static string FaqUrlExpand { get; } = $"https://help.vendor.example/hc/{GetCultureString}/articles/360041399692-How-do-I-enable-and-use-Multiroom-in-the-app-";

        public static string FaqUrl { get; } = $"https://help.vendor.example/hc/{GetCultureString}/sections/360007797651-App";

        public static string HaloProductsFaq { get; } = $"https://help.vendor.example/hc/{GetCultureString}/articles/360047320672";

        public static string MultiroomFaqUrl { get; } = $"https://www.vendor.example/{GetCultureString}/faq/connected-speakers";

        public static string UserGuide { get; } = $"https://support.vendor.example/hc/{GetCultureString}/articles/360038206612";

        public static string ProductsSupport { get; } = $"https://support.vendor.example/hc/{GetCultureString}";

        public static string AppSupport { get; } = $"https://support.vendor.example/hc/{GetCultureString}/sections/360007797651-App";

        public static string MultiroomSupport { get; } = $"https://support.vendor.example/hc/{GetCultureString}/categories/4411132251665-Multiroom";

        /// <summary>
        /// Expression-bodied (=&gt;), so this one is rebuilt on each read, unlike the initialized
        /// properties around it; it holds no language segment either way.
        /// </summary>
        public static string DratedexNewUIList => "https://support.vendor.example/hc/articles/10275507993489";

        public static string JalnoroTheatreSupport { get; } = $"https://support.vendor.example/hc/sections/4955757376785-Theatre";

        public static string DPLFAQWebsite { get; } = "https://www.vendor.example/en/dk/faq/surround";

        public static string WidgetiOSFAQ { get; } = "https://support.vendor.example/hc/articles/13692610189841";

        public static string TuneInPhaseOutFAQ { get; } = "https://support.vendor.example/hc/articles/15815194248977-Radio-replaces-TuneIn";

        public static string TidalFAQLink { get; } = "https://support.vendor.example/hc/sections/24437151557009";

        /// <summary>
        /// Maps the two-letter ISO language of the current UI culture to a path segment: a zh-TW
        /// culture gives ZH and so zh-cn, de-AT gives de, and fr-FR falls through to en.
        /// </summary>
        private static string GetCultureString => CultureInfo.CurrentUICulture.TwoLetterISOLanguageName.ToUpper() switch
        {
            "ZH" => "zh-cn",
            "DE" => "de",
            "DA" => "da",
            _ => "en",
        };

        public struct BetaTestCommunity
        {
            public static string Mozart = "https://tester.vendor.example/key/Oneapp";

            public static string General = "https://tester.vendor.example/key/one_app_tester";

            public static string DRATEDEX = "https://tester.vendor.example/key/Oneapp_DRATEDEX";

            /// <summary>
            /// This is the same link as DRATEDEX.
            /// </summary>
            public static string Zenith = "https://tester.vendor.example/key/Oneapp_DRATEDEX";
        }
    }
}
