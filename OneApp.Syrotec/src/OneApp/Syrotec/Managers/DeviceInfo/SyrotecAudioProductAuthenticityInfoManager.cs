/*
 * Provides authenticity verification and production data for the portable audio product by passing
 * its DeviceInfoApi to a shared SyrotecSharedProductAuthInfoManager. When the product is missing
 * or not a SyrotecPortableAudioProduct, null is passed in place of the API.
 */
using OneApp.Syrotec.Managers.CommonAuthenticity;
using OneApp.Syrotec.Models.DeviceAuthenticity;
using OneApp.Logging;
using OneApp.SharedPortableAudio.Managers;
using System.Threading;
using System.Threading.Tasks;
using OneApp.Core.Models.DeviceAuthenticity;

namespace OneApp.Syrotec.Managers.DeviceInfo;

public class SyrotecAudioProductAuthenticityInfoManager : PortableAudioProductManagerBase, ISyrotecAuthenticityInfoManager
{
    private readonly SyrotecSharedProductAuthInfoManager _sharedSyrotecDeviceAuthInfoManager = new();

    /// <summary>
    /// Null for any product that is not a SyrotecPortableAudioProduct.
    /// </summary>
    private SyrotecPortableAudioProduct? Product => PortableProduct as SyrotecPortableAudioProduct;

    #region ISyrotecAuthenticityInfoManager

    public Task<DeviceVerificationResult> GetDeviceAuthAsync(bool isUserAction, CancellationToken token = default)
        => _sharedSyrotecDeviceAuthInfoManager.GetDeviceAuthAsync(Product?.DeviceInfoApi, isUserAction, token);

    public Task<DeviceProductionData> GetProductionDataAsync(CancellationToken token = default) =>
        _sharedSyrotecDeviceAuthInfoManager.GetProductionDataAsync(Product?.DeviceInfoApi, token);
    #endregion

    protected override Task InitAsync() => Task.CompletedTask;
}
