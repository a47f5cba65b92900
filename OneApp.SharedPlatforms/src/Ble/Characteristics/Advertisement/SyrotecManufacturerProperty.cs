using OneApp.Core.Models.Product.Configurations;
using OneApp.SharedPlatforms.Extensions;
using Plugin.BLE.Abstractions.Contracts;

namespace OneApp.SharedPlatforms.Ble.Characteristics.Advertisement;

/// <summary>
/// The Baldwin product type a device advertises as the product ID of its manufacturer data.
/// </summary>
public class SyrotecManufacturerProperty
{
    private readonly IDevice _device;

    public SyrotecManufacturerProperty(IDevice device)
    {
        _device = device;
    }

    /// <summary>
    /// Unknown when the device advertises no product ID or one that is no Baldwin product type.
    /// </summary>
    public BaldwinProductTypesEnum Read()
    {
        int productId = _device?.AdvertisementRecords.ExtractProductId() ?? -1;
        return Enum.IsDefined(typeof(BaldwinProductTypesEnum), productId)
            ? (BaldwinProductTypesEnum)productId
            : BaldwinProductTypesEnum.Unknown;
    }
}
