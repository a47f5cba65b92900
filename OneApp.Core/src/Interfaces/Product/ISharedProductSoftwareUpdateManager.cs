/*
 * Runs a software update with progress callbacks and fetches full update info, if any. When
 * softwareVersionTarget is left null, no target version is passed.
 */
using System.Threading;
using OneApp.Core.Models.Product.Software;
using OneApp.Core.Models.SoftwareUpdate;

namespace OneApp.Core.Interfaces.Product
{
    public interface ISharedProductSoftwareUpdateManager
    {
        Task<SoftwareUpdateResult> RunUpdateProcessAsync(
          Action<SoftwareUpdateProgress> progressCallback,
          string softwareVersionTarget = null,
          bool withAnalytics = true, CancellationToken token = default);

        Task<FullSoftwareUpdateInfo> GetNewFullSoftwareUpdateInfoIfAnyAsync();
    }
}
