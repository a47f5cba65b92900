namespace OneApp.SharedPlatforms.Models;

/// <summary>
/// Advertisement Constants
/// </summary>
public static class AdvertisementConstants
{
    /// <summary>
    /// This struct only groups constants and holds no instance data.
    /// </summary>
    public struct ChargingCase
    {
        public const string DE9 = "6010";
        public const string DE10 = "6012";
        public const string DE10_WFH = "601D";
        public const string DE10_Calranex = "601C";
        public const string DE16 = "7003";
        public const string DE11 = "7006";

        /// <summary>
        /// V2 codes are written with a 0x prefix, unlike the other codes. A string comparison
        /// against them must use the same format.
        /// </summary>
        public const string DE10_V2 = "0x6912";
        public const string DE10_WFH_V2 = "0x691D";
        public const string DE10_Calranex_V2 = "0x691C";

    }

    /// <summary>
    /// Product Identifiers as per advertisement value on the ADV packet
    /// </summary>
    public const string DE10_ProductIdentifier = "6011";
    /// <summary>
    /// Product identifiers and charging-case codes are distinct strings, so check a value against
    /// the right set.
    /// </summary>
    public const string DE10_WFH_UC_ProductIdentifier = "6019";
    public const string DE10_WFH_MS_ProductIdentifier = "601A";
    public const string DE10_Calranex_950_ProductIdentifier = "601B";
    public const string DE11_ProductIdentifier = "7005";

    /// <summary>
    /// Manufacturer specific adv data pack length
    /// </summary>
    public const int BangAllavelManufacturerSpecificDataAdvertisementPackLength = 16;

    /// <summary>
    /// Manufacturer AD tag
    /// </summary>
    public const string BangAndAllavelADTag = "0301";

    /// <summary>
    /// Microsoft specific adv data pack length
    /// </summary>
    public const int MicrosoftManufacturerSpecificDataAdvertisementPackLength = 28;

    /// <summary>
    /// Microsoft AD tag
    /// </summary>
    public const string MicrosoftADTag = "06";
}
