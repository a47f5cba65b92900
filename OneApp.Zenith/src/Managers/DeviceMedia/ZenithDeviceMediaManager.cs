/*
 * Lets the app read and replace the list of media devices stored on a Zenith product through
 * ZenithDeviceMediaApi. Reading returns only the friendly names, and falls back to an empty list
 * on failure. Writing deletes the stored list when given an empty product list. Otherwise it
 * converts each product to a ZenithMediaDevice, puts the whole list, then marks the first entry
 * active.
 */
using OneApp.SharedPlatforms.Interfaces.Managers;
using System;
using System.Collections.Generic;
using System.Linq;
using System.Threading.Tasks;
using OneApp.Core.Extensions;
using OneApp.Core.Interfaces;
using OneApp.Core.Models.Product;
using OneApp.Logging;
using OneApp.Zenith.Api.DeviceMedia;

namespace OneApp.Zenith.Managers.DeviceMedia;

public class ZenithDeviceMediaManager : IDeviceMediaManager
{
    private readonly ZenithDeviceMediaApi _zenithApi;
    private readonly ILogger _logger = LoggerFactory.CreateLogger(nameof(ZenithDeviceMediaManager));

    public ZenithDeviceMediaManager(ZenithDeviceMediaApi zenithApi)
    {
        _zenithApi = zenithApi;
    }

    public async Task<List<string>> GetDeviceMediaListAsync()
    {
        var response = await _zenithApi.GetDeviceMediaList();
        if (!response.IsSuccessful)
        {
            _logger.Warn($"Unable to get media items: {response.ResponseError}");
            return [];
        }

        // A successful response with a null Result still yields an empty list rather than null.
        return response.Result?.Select(x => x.FriendlyName).ToList() ?? [];
    }

    public async Task<bool> SetDeviceMediaItemAsync(List<IProduct> products)
    {
        try
        {
            // A null list does not take this branch, because null?.Count == 0 evaluates to false.
            if (products?.Count == 0)
            {
                var deleteResponse = await _zenithApi.DeleteDeviceMediaList();
                return deleteResponse.IsSuccessful;
            }

            var apiMediaDevices = new ZenithMediaDeviceList();
            products
                ?.Select(x => new ZenithMediaDevice()
                {
                    ApiType = x.ProductType is { ProductSoftware: ProductSoftware.ENEL_EPS }
                        ? ZenithMediaDeviceApiType.EpsAPI
                        : ZenithMediaDeviceApiType.ZenithAPI,
                    FriendlyName = x.FriendlyName,
                    Hostname = x.ProductInfo?.Hostname,
                })
                .ForEach(apiMediaDevices.Add);

            apiMediaDevices.ForEach(d => _logger.Info($"HALO Setting device {d.FriendlyName} ({d.ApiType}) using hostname: {d.Hostname}"));
            var response = await _zenithApi.PutDeviceMediaOnProduct(apiMediaDevices);
            if (response.IsSuccessful)
            {
                // We do not care whether it was successful
                var deviceOnPeck = apiMediaDevices[0];
                // The first device in the put list becomes active, and this call's result is
                // ignored, so true is returned once the put succeeds.
                await _zenithApi.SetActiveDevice(deviceOnPeck);

                return true;
            }

        }
        catch (Exception e)
        {
            // Any exception from the API calls or the mapping is logged here, and the method then
            // returns false.
            _logger.Warn($"Unable to set media item {e}");
        }

        return false;
    }
}
