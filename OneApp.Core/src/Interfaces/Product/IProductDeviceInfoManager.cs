using OneApp.Core.Interfaces.Networking.Bonjour;
using OneApp.Core.Models.DeviceInfo;
using OneApp.Core.Models.Product;
using OneApp.Core.Models.Product.Info;
using System;
using System.Collections.Generic;
using System.Reactive.Subjects;
using System.Threading.Tasks;

namespace OneApp.Core.Interfaces.Product;

/// <summary>
/// Controls the DeviceInfo on the product
/// </summary>
public interface IProductDeviceInfoManager : IDisposable
{
    /// <summary>
    /// friendly name for the product that is known
    /// </summary>
    public string DeviceName { get; }

    /// <summary>
    /// Sets a new friendly name for this product
    /// </summary>
    /// <param name="newFriendlyName">New friendly name of the product</param>
    Task<bool> SetFriendlyNameAsync(string newFriendlyName);

    /// <summary>
    /// Fetches important device information from the product.
    /// </summary>
    /// <returns>a container object with all device info fetched from the product. Can be null if communication failure.</returns>
    Task<DeviceInfoClass> GetDeviceInfoAsync();

    /// <summary>
    /// Fetches all the peripherals of the product.
    /// </summary>
    /// <returns>a container object with all device info fetched from the product. Can be null if communication failure.</returns>
    Task<List<DevicePeripheralInfo>> GetDevicePeripheralsAsync();

    /// <summary>
    /// Gets modules Info from product
    /// </summary>
    /// <returns>a list of modules from product. If none found or error occurs, returns null</returns>
    Task<List<ModuleInfo>> GetModulesInfoAsync();
}
