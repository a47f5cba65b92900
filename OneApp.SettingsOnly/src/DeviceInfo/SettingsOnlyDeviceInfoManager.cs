/*
 * Exposes a settings-only product's device identity through the shared device-info contract. The
 * name is read from the shared ProductInfo. A rename is sent to the device through
 * ISettingsOnlyProductApi first, and only then is ProductInfo updated and registered for
 * synchronization. Peripheral and module queries are routed to DebugTask.ShouldNotBeCalledAsync.
 */
using System;
using System.Collections.Generic;
using System.Threading.Tasks;
using OneApp.Core.Interfaces.Product;
using OneApp.Core.Models.DeviceInfo;
using OneApp.Core.Models.Product;
using OneApp.Core.Models.Product.Info;
using OneApp.Logging;
using OneApp.SettingsOnly.Models;
using OneApp.Utilities;

namespace OneApp.SettingsOnly.DeviceInfo;

public class SettingsOnlyDeviceInfoManager : IProductDeviceInfoManager
{
    private static readonly ILogger _logger = LoggerFactory.CreateLogger($"{nameof(SettingsOnlyDeviceInfoManager)}");

    private readonly ProductInfo _productInfo;
    private readonly ISettingsOnlyProductApi _settingsOnlyApi;

    public SettingsOnlyDeviceInfoManager(ISettingsOnlyProductApi settingsOnlyApi, ProductInfo productInfo)
    {
        _settingsOnlyApi = settingsOnlyApi;
        _productInfo = productInfo;
    }

    public string DeviceName => _productInfo.FriendlyName;


    public void Dispose()
    {
    }

    /// <summary>
    /// The device is updated first and the local record second. The ProductInfo name changes only
    /// when the device call reports success. If that call throws, the exception propagates and the
    /// stored name stays as it was.
    /// </summary>
    public async Task<bool> SetFriendlyNameAsync(string newFriendlyName)
    {
        var successAppying = await PerformSetFriendlyNameOnDeviceAsync(newFriendlyName);
        if (successAppying)
        {
            _productInfo.FriendlyName = newFriendlyName;
            _productInfo.RegisterForSynchronization();
        }

        return successAppying;
    }

    /// <summary>
    /// Builds a new result on every call, with an empty Name and FriendlyNameIsEditable set to
    /// true.
    /// </summary>
    public Task<DeviceInfoClass> GetDeviceInfoAsync() => Task.FromResult(new DeviceInfoClass { Name = string.Empty, FriendlyNameIsEditable = true });

    public Task<List<DevicePeripheralInfo>?> GetDevicePeripheralsAsync() =>
        DebugTask.ShouldNotBeCalledAsync<List<DevicePeripheralInfo>?>(null);

    public Task<List<ModuleInfo>> GetModulesInfoAsync() =>
        DebugTask.ShouldNotBeCalledAsync(new List<ModuleInfo>());

    /// <summary>
    /// Returns true once the API call completes. Returns false, after logging a warning that names
    /// the product type, only when no API was supplied.
    /// </summary>
    private async Task<bool> PerformSetFriendlyNameOnDeviceAsync(string newFriendlyName)
    {
        if (_settingsOnlyApi is not null)
        {
            await _settingsOnlyApi.SetFriendlyNameAsync(newFriendlyName);
            return true;
        }

        _logger.Warn($"No implementation for the product {_productInfo.ProductType} on {nameof(PerformSetFriendlyNameOnDeviceAsync)}");

        return false;
    }
}
