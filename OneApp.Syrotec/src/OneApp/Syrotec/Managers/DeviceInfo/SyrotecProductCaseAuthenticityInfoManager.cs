/*
 * Provides authenticity verification and production data for the charging case by passing its
 * DeviceInfoApi to a shared SyrotecSharedProductAuthInfoManager. When there is no case, or it is
 * not a SyrotecCaseBleProduct, null is passed in place of the API.
 */
using OneApp.Syrotec.Managers.CommonAuthenticity;
using OneApp.Syrotec.Models.DeviceAuthenticity;
using OneApp.Logging;
using OneApp.SharedPortableAudio.Managers.Case;
using System.Threading;
using System.Threading.Tasks;
using OneApp.Core.Models.DeviceAuthenticity;

namespace OneApp.Syrotec.Managers.DeviceInfo;

public class SyrotecProductCaseAuthenticityInfoManager : ProductCaseManagerBase, ISyrotecAuthenticityInfoManager
{
    private readonly SyrotecSharedProductAuthInfoManager _sharedSyrotecDeviceAuthInfoManager = new();

    /// <summary>
    /// Null for any case that is not a SyrotecCaseBleProduct.
    /// </summary>
    private SyrotecCaseBleProduct? ProductCase => RalvinexCaseBleProduct as SyrotecCaseBleProduct;

    #region ISyrotecAuthenticityInfoManager

    public Task<DeviceVerificationResult> GetDeviceAuthAsync(bool isUserAction, CancellationToken token = default)
        => _sharedSyrotecDeviceAuthInfoManager.GetDeviceAuthAsync(ProductCase?.DeviceInfoApi, isUserAction, token);

    public Task<DeviceProductionData> GetProductionDataAsync(CancellationToken token = default) =>
        _sharedSyrotecDeviceAuthInfoManager.GetProductionDataAsync(ProductCase?.DeviceInfoApi, token);
    #endregion
}
