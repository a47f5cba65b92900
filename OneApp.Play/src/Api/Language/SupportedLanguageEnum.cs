/*
 * Languages a product can use, with Na as 0; values follow declaration order, so inserting a
 * member would shift every later number.
 */
namespace OneApp.Play.Api.Language;

public enum SupportedLanguageEnum
{
    Na,
    Spanish_ES,
    Chinese_ZN,
    French_FR,
    German_DE,
    Chinese_TW,
    Portuguese_BR,
    Japanese_JP,
    Korean_KR,
    Danish_DK,
    Italian_IT,
    English_GB,
    Russian_RU,
    Ukrainian_UA,
    Swedish_SE,
    Polish_PL,
    Dutch_NL,
    Hungarian_HU,
    Norwegian_NO,
    Czech_CZ,
    Romanian_RO,
    English_US
}
