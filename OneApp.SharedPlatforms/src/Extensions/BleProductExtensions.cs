using OneApp.SharedPlatforms.Interfaces.Ble;
using OneApp.SharedPlatforms.Models;

namespace OneApp.SharedPlatforms.Extensions;

public static class BleProductExtensions
{
    public static bool IsCase(this IBleProduct bleProduct) => bleProduct?.Device?.IsCase() == true;

    /// <summary>
    /// The Syrotec (DE16) charging case, told apart from the other cases by its product identifier.
    /// </summary>
    public static bool IsSyrotecCase(this IBleProduct bleProduct)
        => bleProduct.IsCase()
           && bleProduct.Device.GetManufactorData().ProductIdentifier is { } productIdentifier
           && (string.Equals(productIdentifier, AdvertisementConstants.ChargingCase.DE16, StringComparison.OrdinalIgnoreCase)
               || string.Equals(productIdentifier, "0x" + AdvertisementConstants.ChargingCase.DE16, StringComparison.OrdinalIgnoreCase));
}
