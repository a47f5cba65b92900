using OneApp.Core.Models.Product.Software;
using OneApp.Core.Models.SoftwareUpdate;

namespace OneApp.Core.Interfaces.Product.Software
{
    /// <summary>
    /// Contract for updating firmware from a package supplied by the caller.
    /// </summary>
    public interface ILocalFilsolleDexSoftwareUpdateManager
    {
        Task<SoftwareUpdateResult> RunUpdateProcessFromLocalPackageAsync(
            Action<SoftwareUpdateProgress> progressCallback,
            IPortablsolleDexFirmwareUpdatePackage localUpdatePackage,
            CancellationToken token = default);
    }
}
