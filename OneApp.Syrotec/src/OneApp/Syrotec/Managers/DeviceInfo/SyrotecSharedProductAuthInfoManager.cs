/*
 * Fetches authenticity and production data from a product's DeviceInfoApi. A null API returns null
 * instead of calling it.
 */
using OneApp.Syrotec.Api;
using OneApp.Syrotec.Managers.Product.Verifications;
using OneApp.Syrotec.Models.DeviceAuthenticity;
using OneApp.Core.Models.DeviceAuthenticity;
using System.Globalization;

namespace OneApp.Syrotec.Managers.DeviceInfo;

class SyrotecSharedProductAuthInfoManager
{
    public async Task<DeviceVerificationResult> GetDeviceAuthAsync(DeviceInfoApi deviceInfoApi, bool isUserAction, CancellationToken token = default)
    {
        if (deviceInfoApi == null)
            return null;
        // The current UTC time is sent as text in the pattern yyyy-MM-ddTHH:mm:ss, with T and Z
        // written literally. The invariant culture keeps digits and separators the same on every
        // device locale.
        var currentTime = DateTime.UtcNow.ToString("yyyy-MM-ddTHH:mm:ssZ", CultureInfo.InvariantCulture);

        return await deviceInfoApi.GetDeviceAuthAsync(currentTime, isUserAction, token);
    }

    public async Task<DeviceProductionData?> GetProductionDataAsync(DeviceInfoApi deviceInfoApi, CancellationToken token = default)
    {
        if (deviceInfoApi == null)
            return null;

        return await deviceInfoApi.GetProductionDataAsync(token);
    }
}
