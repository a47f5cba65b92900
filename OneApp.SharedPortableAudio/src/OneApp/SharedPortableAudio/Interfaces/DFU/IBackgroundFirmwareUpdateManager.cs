/*
 * Contract for moving a downloaded firmware package onto a product in the background, then
 * installing it, aborting it, or asking the product for its update state. Implementations are
 * disposable.
 */
#nullable enable

using OneApp.Core.Models.SoftwareUpdate;
using OneApp.SharedPortableAudio.Models.SoftwareUpdate;

namespace OneApp.SharedPortableAudio.Interfaces.DFU;

public interface IBackgroundFirmwareUpdateManager : IDisposable
{
    Task InstallUpdateAsync(IPortableProductFirmwareUpdatePackage productFirmwareUpdatePackage, CancellationToken token = default);
    Task StartSoftwareUpdateTransferAsync(IPortableProductFirmwareUpdatePackage productFirmwareUpdatePackage, CancellationToken token, bool force = false);
    Task AbortSoftwareUpdateAsync(CancellationToken token = default);
    /// <summary>
    /// Returns a nullable state, so callers must handle the case where no state is reported.
    /// </summary>
    Task<PortableSoftwareUpdateStatesEnum?> GetSoftwareUpdateStateFromProductAsync(IPortableProductFirmwareUpdatePackage updateInfo, CancellationToken token = default);
}
