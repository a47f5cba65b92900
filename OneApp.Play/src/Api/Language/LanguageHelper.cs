/*
 * Translates device language codes into SupportedLanguageEnum values, and those values into
 * language-region tags. The two methods are meant to be chained: a device byte becomes an enum
 * value, and the enum value becomes a tag. Unknown input at either step ends as Na or "Na". Both
 * are static lookups that hold no state.
 */
using OneApp.Core.Models.Product.FunctionConfiguration;

namespace OneApp.Play.Api.Language
{
    /// <summary>
    /// Class to convert enum to language
    /// </summary>
    public static class LanguageHelper
    {
        /// <summary>
        /// For 20HZ and 40HZ device characteristic language is received in bytes and this method converts it to
        /// supported language enum
        /// </summary>
        /// <param name="b"> byte received from device </param>
        /// <returns>supported language enum</returns>
        public static SupportedLanguageEnum ConvertByteToLanguage(byte b)
        {
            // The device codes run contiguously from 47 to 67, one per language, and every other
            // byte, including 0, maps to Na. Example: 57 gives English_GB, which
            // ConvertEnumToLanguage then turns into "en-GB".
            return b switch
            {
                47 => SupportedLanguageEnum.Spanish_ES,
                48 => SupportedLanguageEnum.Chinese_ZN,
                49 => SupportedLanguageEnum.French_FR,
                50 => SupportedLanguageEnum.German_DE,
                51 => SupportedLanguageEnum.Chinese_TW,
                52 => SupportedLanguageEnum.Portuguese_BR,
                53 => SupportedLanguageEnum.Japanese_JP,
                54 => SupportedLanguageEnum.Korean_KR,
                55 => SupportedLanguageEnum.Danish_DK,
                56 => SupportedLanguageEnum.Italian_IT,
                57 => SupportedLanguageEnum.English_GB,
                58 => SupportedLanguageEnum.Russian_RU,
                59 => SupportedLanguageEnum.Ukrainian_UA,
                60 => SupportedLanguageEnum.Swedish_SE,
                61 => SupportedLanguageEnum.Polish_PL,
                62 => SupportedLanguageEnum.Dutch_NL,
                63 => SupportedLanguageEnum.Hungarian_HU,
                64 => SupportedLanguageEnum.Norwegian_NO,
                65 => SupportedLanguageEnum.Czech_CZ,
                66 => SupportedLanguageEnum.Romanian_RO,
                67 => SupportedLanguageEnum.English_US,
                _ => SupportedLanguageEnum.Na
            };
        }

        /// <summary>
        /// This method converts supported language enum to string, to be used in API
        /// </summary>
        /// <param name="language"></param>
        /// <returns>string conveting SupportedLanguageEnum</returns>
        public static string ConvertEnumToLanguage(SupportedLanguageEnum? language)
        {
            // A null argument matches no named case and falls to the discard, as Na does, so both
            // return the literal "Na". Tags mostly mirror the enum suffix, but Chinese_ZN gives
            // "zh-CN" and Norwegian_NO gives "nb-NO", so the tag cannot be built from the enum
            // name.
            return language switch
            {
                SupportedLanguageEnum.Spanish_ES => "es-ES",
                SupportedLanguageEnum.Chinese_ZN => "zh-CN",
                SupportedLanguageEnum.French_FR => "fr-FR",
                SupportedLanguageEnum.German_DE => "de-DE",
                SupportedLanguageEnum.Chinese_TW => "zh-TW",
                SupportedLanguageEnum.Portuguese_BR => "pt-BR",
                SupportedLanguageEnum.Japanese_JP => "ja-JP",
                SupportedLanguageEnum.Korean_KR => "ko-KR",
                SupportedLanguageEnum.Danish_DK => "da-DK",
                SupportedLanguageEnum.Italian_IT => "it-IT",
                SupportedLanguageEnum.English_GB => "en-GB",
                SupportedLanguageEnum.Russian_RU => "ru-RU",
                SupportedLanguageEnum.Ukrainian_UA => "uk-UA",
                SupportedLanguageEnum.Swedish_SE => "sv-SE",
                SupportedLanguageEnum.Polish_PL => "pl-PL",
                SupportedLanguageEnum.Dutch_NL => "nl-NL",
                SupportedLanguageEnum.Hungarian_HU => "hu-HU",
                SupportedLanguageEnum.Norwegian_NO => "nb-NO",
                SupportedLanguageEnum.Czech_CZ => "cs-CZ",
                SupportedLanguageEnum.Romanian_RO => "ro-RO",
                SupportedLanguageEnum.English_US => "en-US",
                _ => "Na"
            };
        }
    }
}
