/*
 * Holds the web addresses for the cast feature's terms, privacy, learn-more, licence and
 * data-sharing pages; each is a compile-time constant, so changing one needs its consumers
 * rebuilt.
 */
namespace OneApp.Strings.Constants;

public static class GoogleCast
{
    public const string CastTermsUrl = "https://www.google.com/policies/";
    public const string CastPrivacyUrl = "https://support.google.com/chromecastbuiltin/answer/6076570";
    public const string CastLearnUrl =
        "https://www.google.com/intl/en_us/chromecast/built-in/learn/audio/";
    public const string CastLicenceUrl = "https://support.google.com/chromecastbuiltin/answer/6121012";
    public const string CastShareDataUrl =  "https://support.google.com/chromecast/answer/9001232";
}
