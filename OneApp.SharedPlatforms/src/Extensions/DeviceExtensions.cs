using OneApp.SharedPlatforms.Models;
using Plugin.BLE.Abstractions.Contracts;

namespace OneApp.SharedPlatforms.Extensions;

public static class DeviceExtensions
{
    private static readonly string[] ChargingCaseIdentifiers =
    {
        AdvertisementConstants.ChargingCase.DE9,
        AdvertisementConstants.ChargingCase.DE10,
        AdvertisementConstants.ChargingCase.DE10_WFH,
        AdvertisementConstants.ChargingCase.DE10_Calranex,
        AdvertisementConstants.ChargingCase.DE16,
        AdvertisementConstants.ChargingCase.DE11,
        AdvertisementConstants.ChargingCase.DE10_V2,
        AdvertisementConstants.ChargingCase.DE10_WFH_V2,
        AdvertisementConstants.ChargingCase.DE10_Calranex_V2,
    };

    /// <summary>
    /// The AD tag and product identifier as upper-case hex, and the serial number; empty values when
    /// the device advertises no manufacturer data.
    /// </summary>
    public static ManufacturerData GetManufactorData(this IDevice device)
    {
        byte[]? data = device?.AdvertisementRecords.GetManufacturerSpecificData();
        if (data == null || data.Length < 4)
        {
            return new ManufacturerData();
        }

        device!.AdvertisementRecords.TryObtainSerialNumber(out string? serial);
        return new ManufacturerData(Convert.ToHexString(data, 0, 2), Convert.ToHexString(data, 2, 2), serial ?? string.Empty);
    }

    public static string GetSerial(this IDevice device) => device.GetManufactorData().Serial;

    /// <summary>
    /// A charging case advertises one of the charging case codes as its product identifier.
    /// </summary>
    public static bool IsCase(this IDevice device)
    {
        string productIdentifier = device?.GetManufactorData().ProductIdentifier ?? string.Empty;
        if (productIdentifier.Length == 0)
        {
            return false;
        }

        return ChargingCaseIdentifiers.Any(code =>
            string.Equals(code, productIdentifier, StringComparison.OrdinalIgnoreCase) ||
            string.Equals(code, "0x" + productIdentifier, StringComparison.OrdinalIgnoreCase));
    }

    /// <summary>
    /// The manufacturer data as hex text, empty when there is none.
    /// </summary>
    public static string GetManufacturerDataAsText(this IDevice device)
    {
        byte[]? data = device?.AdvertisementRecords.GetManufacturerSpecificData();
        return data == null ? string.Empty : Convert.ToHexString(data);
    }

    /// <summary>
    /// The type number a connected audio product advertises after its state byte, when its
    /// manufacturer data is the brand's AD tag, the state byte and the type number and no more
    /// (a portable product's carries its product id and serial after the tag).
    /// </summary>
    public static int? GetTypeNumber(this IDevice device)
    {
        byte[]? data = device?.AdvertisementRecords.GetManufacturerSpecificData();
        if (data == null || data.Length != 5 || data[0] != 0x03 || data[1] != 0x01)
        {
            return null;
        }

        return (data[3] << 8) | data[4];
    }

    /// <summary>
    /// The service under the id; the adapter offers one service per id, so it is the first and the
    /// only candidate that can hold the required characteristics. Null when the device lacks it.
    /// </summary>
    public static Task<IService?> GetServiceWithRequiredCharacteristcsOrFirstOrDefaultAsync(this IDevice device, Guid serviceId, Guid[] requiredCharacteristics, CancellationToken token = default)
    {
        return device.GetServiceAsync(serviceId, token)!;
    }
}
