/*
 * Reads and edits device-level information through the device API and maps the responses into core
 * models. Each query builds a request, returns null when the API or request is missing, and
 * otherwise executes it and copies fields out of the body. Renaming first sends the change to the
 * device and only then updates the local ProductInfo. That ProductInfo is then registered for
 * synchronization. Dispose holds no resources.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Threading.Tasks;
using OneApp.Dratedex.Api.Core;
using OneApp.Dratedex.Api.Device;
using Device = OneApp.Dratedex.Api.Device.Device;
using OneApp.Dratedex.Api.Device.Info;
using OneApp.Dratedex.Api.Device.Profiles.Module;
using OneApp.Dratedex.Extensions;
using OneApp.Core.Interfaces.Managers;
using OneApp.Core.Interfaces.Product;
using OneApp.Core.Models.DeviceInfo;
using OneApp.Core.Models.Product;
using OneApp.Core.Models.Product.Info;
using OneApp.Logging;

namespace OneApp.Dratedex.Managers.Info;

public class DratedexDeviceInfoManager : IProductDeviceInfoManager, IDisposable
{
    private static readonly ILogger _logger = LoggerFactory.CreateLogger("DratedexDeviceInfoManager");

    private readonly DeviceApi _deviceApi;
    private readonly ProductInfo _productInfo;

    public DratedexDeviceInfoManager(DeviceApi deviceApi, ProductInfo productInfo)
    {
        _productInfo = productInfo;
        _deviceApi = deviceApi;
    }

    /// <summary>
    /// Null when no ProductInfo was supplied.
    /// </summary>
    public string DeviceName => _productInfo?.FriendlyName;

    /// <summary>
    /// The local name changes only after the device accepted every request, so a failed rename
    /// leaves ProductInfo untouched.
    /// </summary>
    public async Task<bool> SetFriendlyNameAsync(string newFriendlyName)
    {
        bool productInfoUpdated = await PerformSetFriendlyNameOnDeviceAsync(newFriendlyName);
        if (productInfoUpdated && _productInfo is not null)
        {
            var productInfo = _productInfo;
            productInfo.FriendlyName = newFriendlyName;
            productInfo.RegisterForSynchronization();
        }

        return productInfoUpdated;
    }
    
    public async Task<DeviceInfoClass> GetDeviceInfoAsync()
    {
        var request = _deviceApi?.BuildDeviceRequest();
        if (request is null)
        {
            return null;
        }

        // Unlike the other queries, this one passes explicit arguments to ExecuteAsync.
        var deviceResponse = await request.ExecuteAsync(3, 300);
        if (deviceResponse.IsSuccessful)
        {
            Device output = deviceResponse.Body();
            return new DeviceInfoClass
            {
                FriendlyNameIsEditable = output.ProductFriendlyName?.Capabilities is not null,
                Name = output.ProductFriendlyName?.ProductFriendlyName
            };
        }

        return null;
    }

    public async Task<List<DevicePeripheralInfo>> GetDevicePeripheralsAsync()
    {
        var request = _deviceApi?.BuildDevicePeripheralsRequest();
        if (request is null)
        {
            return null;
        }

        var deviceResponse = await request.ExecuteAsync();
        // A failed response, or a body without a peripheral list, falls through to the null return
        // rather than an empty list.
        if (deviceResponse.IsSuccessful)
        {
            DevicePeripherals output = deviceResponse.Body();
            if (output?.Peripherals is not null)
            {
                return output.Peripherals.Select(s => new DevicePeripheralInfo
                {
                    Name = s.Name,
                    Id = s.Id,
                    ItemNumber = s.ProductId?.ItemNumber,
                    ProductType = s.ProductId?.ProductType,
                    SerialNumber = s.ProductId?.SerialNumber,
                    Type = s.Type,
                    TypeNumber = s.ProductId?.TypeNumber
                }).ToList();
            }
        }

        return null;
    }

    /// <summary>
    /// Null when the request cannot be built or the body has no modules.
    /// </summary>
    public async Task<List<ModuleInfo>> GetModulesInfoAsync()
    {
        var request = _deviceApi?.GetModulesInformationProfile();

        if (request is null)
        {
            return null;
        }

        // No success check here: the result depends only on whether the body and its module list
        // are present.
        var response = await request.ExecuteAsync();
        return response.Body()?.Modules?.Select(x => x.FromDto()).ToList();
    }

    public void Dispose()
    {
        //Do nothing
    }

    private async Task<bool> PerformSetFriendlyNameOnDeviceAsync(string newFriendlyName)
    {
        if (_deviceApi != null)
        {
            var isSuccess = true;
            // The rename is sent twice, each pass with a freshly built request. The &= keeps a
            // single failed pass from being masked: true then false gives false.
            for (int i = 0; i < 2; i++)
            {
                var request = _deviceApi.BuildModifyFriendlyNameRequest(newFriendlyName);
                if (request is null)
                {
                    // A request that cannot be built returns false at once, even if an earlier
                    // pass already succeeded on the device.
                    return false;
                }
                
                BnrResponse<Device> deviceResponse = await request.ExecuteAsync();
                isSuccess &= deviceResponse.IsSuccessful;
            }
            
            return isSuccess;
        }

        // Reached only when no device API was supplied.
        _logger.Warn($"No implementation for the product {_productInfo?.ProductType} on {nameof(PerformSetFriendlyNameOnDeviceAsync)}");
        return false;
    }
}
