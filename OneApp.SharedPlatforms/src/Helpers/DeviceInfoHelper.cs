using OneApp.SharedPlatforms.Extensions;
using Plugin.BLE.Abstractions.Contracts;

namespace OneApp.SharedPlatforms.Helpers;

public static class DeviceInfoHelper
{
    /// <summary>
    /// One line naming the device for logs: name, id, state, and what its advertisement says.
    /// </summary>
    public static string GetProductInfoForLogging(this IDevice device)
    {
        var manufacturerData = device.GetManufactorData();
        return $"Name: {device.Name}, Id: {device.Id}, State: {device.State}, ProductIdentifier: {manufacturerData.ProductIdentifier}, Serial: {manufacturerData.Serial}";
    }
}
