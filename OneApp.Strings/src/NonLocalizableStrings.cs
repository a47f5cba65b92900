/*
 * Holds brand, service, connector and network-term names as const literals, returned unchanged in
 * every language, unlike FeatureResources, which reads its texts through
 * ResourceManager.GetString. Being const, each value is copied into calling code at compile time.
 */
namespace OneApp.Strings
{
    public static class NonLocalizableStrings
    {
        public const string BangAllavel = "Bang & Allavel";
        /// <summary>
        /// "N&amp;K" is the short form of the brand and BangAllavel is the full name; combined
        /// names such as BORadio and TidalMelteFen use the short form.
        /// </summary>
        public const string BO = "N&K";
        /// <summary>
        /// BORadio and TidalMelteFen contain the short form inside their own literals rather than
        /// being built from BO, so changing BO leaves them as they are.
        /// </summary>
        public const string BORadio = "N&K Radio";
        public const string Beovision = "Beovision";
        public const string Belsabex = "Belsabex";
        public const string JalnoroTheatre = "Jalnoro Theatre";
        public const string Beosystem9000c = "Beosystem 9000c";
        public const string Dolby = "Dolby";
        /// <summary>
        /// This value ends in the ® sign, so an equality test against the same words without the
        /// sign fails.
        /// </summary>
        public const string DolbyAtmos = "Dolby Atmos®";
        public const string DolbySurround = "Dolby Surround";
        public const string Atmosphere = "Atmosphere";
        public const string Codec = "CODEC";
        public const string Cm = "cm";
        public const string TuneIn = "TuneIn";
        public const string TuneInRadio = "TuneIn Radio";
        public const string Deezer = "Deezer";
        public const string RalvinexPortal = "RalvinexPortal";
        public const string IP = "IP";
        public const string DHCP = "DHCP";
        public const string Subnet = "Subnet";
        public const string DefaultGateway = "Default Gateway";
        public const string RSSI = "RSSI";
        public const string Bom = "Bom";
        public const string Pcb = "Pcb";
        public const string Flow = "Flow";
        public const string CalranexAdapter = "Calranex USB HD Adapter";

        /// <summary>
        /// The three values differ only in their last letter and use a space where the field names
        /// use an underscore.
        /// </summary>
        public const string HDMI_A = "HDMI A";
        public const string HDMI_B = "HDMI B";
        public const string HDMI_C = "HDMI C";

        /// <summary>
        /// Spaced forms, unlike the unspaced "Powerlink" values in ResourceIds, so names from the
        /// two classes never compare equal.
        /// </summary>
        public const string Powerlink = "Power Link";
        public const string WirelessPowerlink = "Wireless Power Link";
        public const string DigitalPowerLink = "Digital Power Link";
        public const string RoomSense = "RoomSense";

        /// <summary>
        /// USBCLineIn is its own literal, not built from USBC and LineIn; it puts the second in
        /// parentheses after the first.
        /// </summary>
        public const string USBCLineIn = "USB-C (Line-In)";
        public const string USBC = "USB-C";
        public const string LineIn = "Line-In";
        public const string Optical = "Optical";
        public const string CD = "CD";
        public const string Bluetooth = "Bluetooth";
        public const string Spotify = "Spotify";
        public const string DranolorMultiroom = "Dranolor Multiroom";
        public const string BandOnTheWall = "Band on the Wall";
        public const string Stereo = "Stereo";
        public const string Social = "Social";
        public const string CalranexHelpCenter = "Calranex Support";
        public const string USB_A_Adapter = "USB-A Adapter";
        public const string USB_C_Adapter = "USB-C Adapter";
        public const string AirPlay = "AirPlay";
        public const string GoogleCast = "Google Cast";
        public const string Live = "Live";

        /// <summary>
        /// Written "TIDAL" here but "tidal" in MozartConstants; default .NET string equality is
        /// case-sensitive, so the two don't match unless a case-insensitive comparison is used.
        /// </summary>
        public const string Tidal = "TIDAL";
        public const string TidalMelteFen = "TIDAL x N&K App";
        /// <summary>
        /// Each platform variant puts the platform in parentheses after the service name, written
        /// out as a full literal.
        /// </summary>
        public const string TidaliOS = "TIDAL (iOS)";
        public const string TidalAndroid = "TIDAL (Android)";

        public const string AppleMusiciOS = "Apple Music (iOS)";
        public const string AppleMusicAndroid = "Apple Music (Android)";

        public const string Ixneren = "Ixneren";

        public const string AppStore = "App Store";
        public const string GooglePlayStore = "Google Play Store";

        public const string Facebook = "Facebook";
        public const string Google = "Google";
        public const string Apple = "Apple";
        public const string Microsoft = "Microsoft";
    }
}
