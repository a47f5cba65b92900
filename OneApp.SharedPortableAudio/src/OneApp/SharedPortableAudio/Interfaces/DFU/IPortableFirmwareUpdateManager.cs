/*
 * Contract for a foreground firmware update. TriggerUpdateAsync starts it and returns whether it
 * succeeded, and UpdateTask tracks the running work. UpdateProgress carries no data, so listeners
 * reread the state, transfer progress, remaining time and developer details.
 */
using OneApp.Core.Models.Product.Software;
using OneApp.Core.Models.SoftwareUpdate;
using OneApp.SharedPortableAudio.Models.SoftwareUpdate;

namespace OneApp.SharedPortableAudio.Interfaces.DFU;

public interface IPortableFirmwareUpdateManager : IDisposable
{
    event EventHandler UpdateProgress;

    PortableSoftwareUpdateStatesEnum CurrentUpdateState { get; }

    double TransferringProgressInDecimals { get; }

    int EstimatedRemainingTimeInSec { get; set; }

    DeveloperSoftwareUpdateProgress DeveloperSoftwareProgressInfo { get; }

    Task UpdateTask { get; }
    
    Task<bool> TriggerUpdateAsync(IPortableProductFirmwareUpdatePackage productFirmwareUpdatePackage, CancellationToken cancellationToken = default, bool force = false);
}
