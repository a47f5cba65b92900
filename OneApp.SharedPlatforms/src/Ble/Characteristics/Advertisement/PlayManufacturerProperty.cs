using OneApp.Core.Models.Product.Configurations;
using OneApp.SharedPlatforms.Extensions;
using Plugin.BLE.Abstractions.Contracts;

namespace OneApp.SharedPlatforms.Ble.Characteristics.Advertisement;

/// <summary>
/// The Play product type a device advertises as the product ID of its manufacturer data.
/// </summary>
public class PlayManufacturerProperty
{
    private readonly IDevice _device;

    public PlayManufacturerProperty(IDevice device)
    {
        _device = device;
    }

    /// <summary>
    /// Throws ArgumentNullException when the device advertises no manufacturer data and
    /// ArgumentException when its product ID is no Play product type.
    /// </summary>
    public PlayProductTypesEnum Read()
    {
        if (_device?.AdvertisementRecords.GetManufacturerSpecificData() == null)
        {
            throw new ArgumentNullException(nameof(IDevice.AdvertisementRecords), "No manufacturer specific data advertised");
        }

        int productId = _device.AdvertisementRecords.ExtractProductId();
        if (!Enum.IsDefined(typeof(PlayProductTypesEnum), productId))
        {
            throw new ArgumentException($"Advertised product ID {productId} is no Play product type");
        }

        return (PlayProductTypesEnum)productId;
    }
}
