/*
 * Groups the device-media calls: reading the media device list, putting a list on the product,
 * setting the active device and deleting the list. Each method passes a lambda to the shared
 * request executor, which calls one async operation on the api object it supplies, and returns the
 * executor's task.
 */
using System.Collections.Generic;
using System.Threading.Tasks;

namespace OneApp.Zenith.Api.DeviceMedia;

public class ZenithDeviceMediaApi
{
    private readonly ZenithRequestExecutor _executor;

    /// <summary>
    /// Internal, so only code in this assembly, such as ZenithApi, creates it with the executor it
    /// shares.
    /// </summary>
    internal ZenithDeviceMediaApi(ZenithRequestExecutor executor)
    {
        this._executor = executor;
    }

    public Task<ZenithResponse<ICollection<ZenithMediaDevice>>> GetDeviceMediaList()
    {
        return _executor.Execute(api => api.GetDevicesMediaListAsync());
    }

    public Task<ZenithEmptyResponse> PutDeviceMediaOnProduct(ZenithMediaDeviceList list)
    {
        return _executor.Execute(api => api.PutDevicesMediaListAsync(list));
    }

    public Task<ZenithEmptyResponse> SetActiveDevice(ZenithMediaDevice device)
    {
        return _executor.Execute(api => api.PutDevicesMediaActiveAsync(device));
    }

    public Task<ZenithEmptyResponse> DeleteDeviceMediaList()
    {
        return _executor.Execute(api => api.DeleteDevicesMediaListAsync());
    }
}
