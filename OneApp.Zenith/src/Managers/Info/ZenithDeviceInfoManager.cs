/*
 * Reads and renames a Zenith product's identity through ZenithInfoApi, keeping the shared
 * ProductInfo in step. GetDeviceInfoAsync copies the name and production fields from the device
 * response into a DeviceInfoClass. SetFriendlyNameAsync updates the local ProductInfo only after
 * the device accepts the new name. Peripheral and module queries go to
 * DebugTask.ShouldNotBeCalledAsync instead of the device.
 */
using OneApp.Core.Interfaces.Product;
using OneApp.Core.Models.DeviceInfo;
using OneApp.Core.Models.Product;
using OneApp.Core.Models.Product.Device;
using OneApp.Logging;
using OneApp.Utilities;
using OneApp.Zenith.Api.Info;
using System;
using System.Collections.Generic;
using System.Threading.Tasks;

namespace OneApp.Zenith.Managers.Info;

public class ZenithDeviceInfoManager : IProductDeviceInfoManager, IDisposable
{
    private readonly ZenithInfoApi _infoApi;
    private readonly ProductInfo _productInfo;

    private static readonly ILogger _logger = LoggerFactory.CreateLogger(nameof(ZenithDeviceInfoManager));

    public ZenithDeviceInfoManager(ZenithInfoApi infoApi, ProductInfo productInfo)
    {
        _infoApi = infoApi;
        _productInfo = productInfo;
    }

    /// <summary>
    /// Reads the locally held name, not the device, so it changes after a successful
    /// SetFriendlyNameAsync; it is empty when no ProductInfo was given.
    /// </summary>
    public string DeviceName => _productInfo?.FriendlyName ?? string.Empty;

    public void Dispose()
    { }

    public async Task<DeviceInfoClass> GetDeviceInfoAsync()
    {
        var responseContent = await _infoApi.GetDeviceInfo();
        if (responseContent.IsSuccessful)
        {
            var zenithProduct = responseContent.Result;

            return new DeviceInfoClass
            {
                FriendlyNameIsEditable = true,
                Name = zenithProduct?.Name?.FriendlyName,
                HardwareRevision = zenithProduct?.Production.HardwareRevision,
                ProductName = zenithProduct?.Production.ProductDefaultName,
                TypeNumber = zenithProduct?.Production.TypeNumber,
                ItemNumber = zenithProduct?.Production.ItemNumber,
                SerialNumber = zenithProduct?.Production.SerialNumber
            };
        }

        _logger.Error($"Unable to get device info from product {responseContent.ResponseError}");
        // On failure an empty DeviceInfoClass is returned instead of null, so callers get an
        // object either way.
        return new DeviceInfoClass();
    }

    public Task<List<DevicePeripheralInfo>> GetDevicePeripheralsAsync() => DebugTask.ShouldNotBeCalledAsync<List<DevicePeripheralInfo>?>(null);

    public Task<List<Core.Models.Product.Info.ModuleInfo>> GetModulesInfoAsync() => DebugTask.ShouldNotBeCalledAsync<List<Core.Models.Product.Info.ModuleInfo>>([]);

    public async Task<bool> SetFriendlyNameAsync(string newFriendlyName)
    {
        var response = await _infoApi.SetFriendlyName(newFriendlyName);

        var success = response.IsSuccessful;
        // The local copy is changed only when the device accepted the name and ProductInfo exists;
        // RegisterForSynchronization follows that change.
        if (success && _productInfo != null)
        {
            _productInfo.FriendlyName = newFriendlyName;
            _productInfo.RegisterForSynchronization();
        }

        return success;
    }
}
