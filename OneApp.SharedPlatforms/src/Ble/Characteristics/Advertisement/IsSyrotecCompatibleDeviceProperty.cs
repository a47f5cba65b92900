using OneApp.Core.Models.Product.Configurations;
using OneApp.SharedPlatforms.Extensions;
using OneApp.SharedPlatforms.Models;
using Plugin.BLE.Abstractions.Contracts;

namespace OneApp.SharedPlatforms.Ble.Characteristics.Advertisement;

/// <summary>
/// Whether a device advertises the brand's AD tag with the product ID of a Baldwin product.
/// </summary>
public class IsSyrotecCompatibleDeviceProperty
{
    private readonly IDevice _device;

    public IsSyrotecCompatibleDeviceProperty(IDevice device)
    {
        _device = device;
    }

    public bool Read()
    {
        if (_device is null || _device.GetManufactorData().ADTag != AdvertisementConstants.BangAndAllavelADTag)
        {
            return false;
        }

        var productType = new SyrotecManufacturerProperty(_device).Read();
        return productType != BaldwinProductTypesEnum.Unknown;
    }
}
