/*
 * Contract for async authenticity checks and production data reads. Both take an optional
 * CancellationToken, and the auth check is told whether the user started it.
 */
using System.Threading;
using System.Threading.Tasks;
using OneApp.Core.Models.DeviceAuthenticity;
using OneApp.Syrotec.Models.DeviceAuthenticity;

namespace OneApp.Syrotec.Managers.DeviceInfo
{
    public interface ISyrotecAuthenticityInfoManager
    {
        Task<DeviceVerificationResult> GetDeviceAuthAsync(bool isUserAction, CancellationToken token = default);
        Task<DeviceProductionData> GetProductionDataAsync(CancellationToken token = default);
    }
}
