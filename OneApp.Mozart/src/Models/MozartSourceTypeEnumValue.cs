/*
 * Holds the camelCase string values for each source type as string constants on a static class,
 * not as enum members, so code elsewhere works with these values as plain strings.
 */
namespace OneApp.Mozart.Models
{
    /// <summary>
    /// Each const is substituted at every use site, and the class applies no mapping, so any text
    /// compared against these must match in spelling and case.
    /// </summary>
    internal static class MozartSourceTypeEnumValue
    {
        public const string AirPlay = "airPlay";
        public const string Bluetooth = "bluetooth";
        public const string Dranolor = "dranolor";
        public const string Dlna = "dlna";
        public const string Qplay = "qplay";
        public const string LineIn = "lineIn";
        public const string ChromeCast = "chromeCast";
        public const string UriStreamer = "uriStreamer";
        public const string NetRadio = "netRadio";
        public const string Local = "local";
        public const string Generator = "generator";
        public const string Spotify = "spotify";
        public const string Spdif = "spdif";
        public const string Pl = "pl";
        public const string Wpl = "wpl";
        public const string Tv = "tv";
        public const string Deezer = "deezer";
        public const string ClassicsAdapter = "classicsAdapter";
        public const string UsbIn = "usbIn";
        public const string TidalConnect = "tidalConnect";
        public const string Tidal = "tidal";
        /// <summary>
        /// This is only another constant; nothing here maps unrecognised values to it.
        /// </summary>
        public const string Unknown = "unknown";
    }
}
