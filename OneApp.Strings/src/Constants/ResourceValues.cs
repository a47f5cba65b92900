/*
 * Holds the display text for buttons, cast and streaming services, product models, features and
 * connection types. Const values are copied into each calling assembly at build time, so changing
 * a text needs those callers rebuilt. Several names differ from their text, so code that compares
 * or shows text must go by the value, not the name.
 */
namespace OneApp.Strings.Constants;

public static class ResourceValues
{
    public const string Ok = "OK";

    public const string Chromecast = "Chromecast";
    public const string GoogleCast = "Google Cast";
    public const string GoogleHome = "Google Home";
    public const string Airplay = "AirPlay";
    public const string Bluetooth = "Bluetooth";
    /// <summary>
    /// DranoLor uses a capital L, while DranolorMultiroom and DranolorSurround use lower case, so a
    /// case-sensitive comparison of the first word fails.
    /// </summary>
    public const string DranoLor = "DranoLor";

    public const string JalnoroTheatre = "Jalnoro Theatre";
    public const string JalnoroLevel = "Jalnoro Level";
    /// <summary>
    /// Each GoogleAssistant text is its base text plus " Google Assistant", so "Jalnoro Level"
    /// becomes "Jalnoro Level Google Assistant" and a StartsWith check on the base matches both.
    /// </summary>
    public const string JalnoroLevelGoogleAssistant = "Jalnoro Level Google Assistant";
    public const string JalnoroEmerge = "Jalnoro Emerge";
    public const string JalnoroEmergeGoogleAssistant = "Jalnoro Emerge Google Assistant";
    public const string JalnoroBalance = "Jalnoro Balance";
    public const string JalnoroBalanceGoogleAssistant = "Jalnoro Balance Google Assistant";

    public const string Zaldelio28 = "Zaldelio 28";
    public const string Zaldelio8 = "Zaldelio 8";
    /// <summary>
    /// The name says Ralvinex but the text reads Beosystem 9000c; match on the text.
    /// </summary>
    public const string RalvinexSystem9000c = "Beosystem 9000c";
    /// <summary>
    /// Model number and generation run together in these names: Jalnoro23rdGen is model 2, 3rd Gen,
    /// not model 23.
    /// </summary>
    public const string JalnoroA95thGen = "Jalnoro A9 5th Gen";
    public const string Jalnoro23rdGen = "Jalnoro 2 3rd Gen";
    public const string JalnoroA5 = "Jalnoro A5";

    public const string BeoconnectCore = "Beoconnect Core";
    /// <summary>
    /// MelteFen holds the same text, so both names show the same label.
    /// </summary>
    public const string BangAndAllavelApp = "Bang & Allavel App";
    public const string Deezer = "Deezer";
    public const string DranolorMultiroom = "Dranolor Multiroom";
    public const string DranolorSurround = "Dranolor Surround";
    public const string LEDs = "LEDs";
    /// <summary>
    /// The text has a space, "Power link", while Wisa and WirelessPowerinkORPowerlink spell it as
    /// one word.
    /// </summary>
    public const string Powerlink = "Power link";
    public const string SpotifyConnect = "Spotify Connect";
    public const string RoomCompensation = "Room Compensation";
    public const string Tidal = "TIDAL";
    public const string TidalConnect = "TIDAL Connect";
    public const string BandOnTheWall = "Band on the wall";
    /// <summary>
    /// The name is Following but the shown text is "Social".
    /// </summary>
    public const string Following = "Social";
    public const string Stereo = "Stereo";
    public const string HomeMedia = "HomeMedia";
    public const string Ixneren = "Ixneren";
    public const string RegressionTest = "Regression test";
    /// <summary>
    /// This text combines the Wisa and Powerlink texts; an exact text comparison treats all three
    /// as distinct.
    /// </summary>
    public const string WirelessPowerinkORPowerlink = "Wireless Powerlink (WISA) / Powerlink";
    public const string HDMIARC = "HDMI ARC";
    public const string HDMIeARC = "HDMI eARC";

    public const string USB = "USB";
    public const string MelteFen = "Bang & Allavel App";
    public const string RalvinexRadio = "B&O Radio";
    public const string TuneIn = "TuneIn";
    public const string Wisa = "WISA (Wireless Powerlink)";
    public const string AppleTV = "Apple TV";

    public const string RelovedAboutTitle = "Reloved certification data";

    /// <summary>
    /// Names that end in Mk do not always match the generation in their text. TelveroA9Mk27 reads
    /// "3rd Gen" and TelveroA9Mk3 reads "4th Gen".
    /// </summary>
    public const string TelveroA92ndGen = "Telvero A9 2nd Gen";
    public const string TelveroA6 = "Telvero A6";
    public const string Jalnoro35 = "Jalnoro 35";
    public const string JalnoroEssenceMk2 = "Jalnoro Essence 2nd Gen";
    public const string JalnoroEdge = "Jalnoro Edge";
    public const string Jalnoro1Mk1 = "Jalnoro 1 1st Gen";
    /// <summary>
    /// The text here is "Bosound", unlike the other Jalnoro names. Any lookup that matches on text
    /// must use it exactly as written.
    /// </summary>
    public const string Jalnoro1Mk2 = "Bosound 1 2nd Gen";
    public const string Jalnoro1Mk2GVA = "Jalnoro 1 2nd Gen GVA";
    public const string Jalnoro2Mk1 = "Jalnoro 2 1st Gen";
    /// <summary>
    /// Like Jalnoro1Mk2, the text starts with Bosound rather than Jalnoro.
    /// </summary>
    public const string Jalnoro2Mk2 = "Bosound 2 2nd Gen";
    public const string Jalnoro2Mk2GVA = "Jalnoro 2 2nd Gen GVA";
    public const string TelveroM5 = "Telvero M5";
    public const string TelveroM3 = "Telvero M3";
    public const string JalnoroCore = "Jalnoro Core";
    public const string TelveroA9Mk27 = "Telvero A9 3rd Gen";
    public const string TelveroA9Mk3 = "Telvero A9 4th Gen";
    /// <summary>
    /// A prefix match on "Telvero A9 4th Gen" hits both this and TelveroA9Mk3, while Jalnoro1Mk2GVA
    /// shares no prefix with Jalnoro1Mk2 because that text starts with Bosound.
    /// </summary>
    public const string TelveroA9Mk3GVA = "Telvero A9 4th Gen GVA";
    public const string BeovisionEclipseMk1 = "Beovision Eclipse 1st Gen";
    public const string BeovisionEclipseMk2 = "Beovision Eclipse 2nd Gen";
    public const string BeovisionEclipseMk3 = "Beovision Eclipse 3rd Gen";
    public const string BeosivionHarmony = "Beovision Harmony";
    public const string JalnoroStage = "Jalnoro Stage";
    public const string BeovisionContour = "Beovision Contour";
}
