using Plugin.BLE.Abstractions;
using System.Text;

namespace OneApp.SharedPlatforms.Extensions;

/// <summary>
/// Reads the fields of a product's advertisement. The manufacturer specific record of the brand's
/// products starts with the AD tag 03 01, then the product ID in two bytes (big-endian), then the
/// serial number as ASCII digits padded with NULs.
/// </summary>
public static class AdvertisementRecordExtensions
{
    private const int ProductIdOffset = 2;
    private const int SerialOffset = 4;

    public static byte[]? GetManufacturerSpecificData(this IEnumerable<AdvertisementRecord> records)
    {
        return records?.FirstOrDefault(record => record.Type == AdvertisementRecordType.ManufacturerSpecificData && record.Data != null)?.Data;
    }

    /// <summary>
    /// The advertised product ID, or -1 when the advertisement carries none.
    /// </summary>
    public static int ExtractProductId(this IEnumerable<AdvertisementRecord> records)
    {
        byte[]? data = records.GetManufacturerSpecificData();
        if (data == null || data.Length < ProductIdOffset + 2)
        {
            return -1;
        }

        return (data[ProductIdOffset] << 8) | data[ProductIdOffset + 1];
    }

    public static bool TryObtainSerialNumber(this IEnumerable<AdvertisementRecord> records, out string? serialNumber)
    {
        serialNumber = null;
        byte[]? data = records.GetManufacturerSpecificData();
        if (data == null || data.Length <= SerialOffset)
        {
            return false;
        }

        string serial = Encoding.ASCII.GetString(data, SerialOffset, data.Length - SerialOffset).TrimEnd('\0');
        if (serial.Length == 0)
        {
            return false;
        }

        serialNumber = serial;
        return true;
    }

    /// <summary>
    /// The complete local name, or empty when the advertisement has none.
    /// </summary>
    public static string GetCompleteLocalName(this IEnumerable<AdvertisementRecord> records)
    {
        byte[]? data = records?.FirstOrDefault(record => record.Type == AdvertisementRecordType.CompleteLocalName && record.Data != null)?.Data;
        return data == null ? string.Empty : Encoding.UTF8.GetString(data).TrimEnd('\0');
    }
}
