using OneApp.Core.Models.Product.Software;
using OneApp.Core.Models.SoftwareUpdate;

namespace OneApp.Core.Interfaces.Product.Software
{
    /// <summary>
    /// Contract for updating firmware from a package supplied by the caller.
    /// </summary>
    public interface ILocalFileProductSoftwareUpdateManager
    {
        Task<SoftwareUpdateResult> RunUpdateProcessFromLocalPackageAsync(
            Action<SoftwareUpdateProgress> progressCallback,
            IPortableProductFirmwareUpdatePackage localUpdatePackage,
            CancellationToken token = default);
    }
}
