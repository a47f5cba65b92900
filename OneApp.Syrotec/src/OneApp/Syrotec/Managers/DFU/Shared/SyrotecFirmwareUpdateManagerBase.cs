/*
 * Runs a firmware update in the background and republishes its progress. TriggerUpdateAsync resets
 * the state, starts the update sequence without awaiting it and returns at once. The sequence
 * parses and validates the package, lets the subclass connect, then asks the subclass for a
 * coordinator and runs it. While it runs, a relay forwards each coordinator StateChanged to
 * SetProgressAndState. That method updates the public properties and then raises the callback and
 * the UpdateProgress event. Subclasses supply the connection step and the coordinator.
 */
using System;
using System.Threading;
using System.Threading.Tasks;
using OneApp.Syrotec.DFU;
using OneApp.Core.Interfaces;
using OneApp.Core.Interfaces.Managers.ABToggles;
using OneApp.Core.Models.Product.Software;
using OneApp.Core.Models.SoftwareUpdate;
using OneApp.Logging;
using OneApp.SharedPlatforms.Interfaces.Ble;
using OneApp.SharedPortableAudio.Interfaces.Connection;
using OneApp.SharedPortableAudio.Interfaces.DFU;
using OneApp.SharedPortableAudio.Models.SoftwareUpdate;
using OneApp.Utilities.Threading;

namespace OneApp.Syrotec.Managers.DFU.Shared;

public abstract class SyrotecFirmwareUpdateManagerBase
{
    private readonly ILogger _log;
    private readonly IBleProduct _bleProduct;
    private readonly IPortableProductConnector _productConnector;
    private readonly IABToggleManager _abToggleManager;

    protected SyrotecFirmwareUpdateManagerBase(IPortableProductConnector productConnector, IABToggleManager abToggleManager, IBleProduct bleProduct, string owner)
    {
        // The owner string is part of the logger name, so log lines from different owners can be
        // told apart.
        _log = LoggerFactory.CreateLogger("SyrotecFirmwareUpdateManagerBase[owner=" + owner + "])");

        _bleProduct = bleProduct;
        _productConnector = productConnector;
        _abToggleManager = abToggleManager;
    }

    /// <summary>
    /// Replaced by the coordinator's own object on every state change.
    /// </summary>
    public DeveloperSoftwareUpdateProgress DeveloperSoftwareProgressInfo { get; private set; } = new DeveloperSoftwareUpdateProgress();
    /// <summary>
    /// Init-only; it is invoked just before the UpdateProgress event on each state change.
    /// </summary>
    public Action UpdateProgressCallback { get; init; }

    public event EventHandler UpdateProgress;

    public PortableSoftwareUpdateStatesEnum CurrentUpdateState { get; private set; }
    public double TransferringProgressInDecimals { get; private set; }
    public int EstimatedRemainingTimeInSec { get; set; }
    public Task UpdateTask { get; private set; }

    /// <summary>
    /// Always returns true, whatever the outcome; callers follow the result through UpdateTask,
    /// CurrentUpdateState and the progress notifications.
    /// </summary>
    public Task<bool> TriggerUpdateAsync(IPortableProductFirmwareUpdatePackage productFirmwareUpdatePackage, CancellationToken cancellationToken = default, bool force = false)
    {
        TransferringProgressInDecimals = 0;
        CurrentUpdateState = PortableSoftwareUpdateStatesEnum.Initializing;

        // Because the sequence is async, a failure in reading or validating the package is stored
        // in the task rather than thrown here. It then surfaces only through the warning handler
        // below.
        UpdateTask = PerformUpdateSequenceAgainstSyrotecProduct(productFirmwareUpdatePackage, force, cancellationToken);
        BackgroundTask.RunNonBlocking(UpdateTask, exc =>
        {
            _log.Warn(exc, "Failed while running upgrade for Syrotec product " + _bleProduct.FriendlyName + ". Error message: " + exc.Message);
        });

        return Task.FromResult(true);
    }

    protected abstract Task<bool> PerformConnectionProcessAsync(CancellationToken cancellationToken);

    protected abstract FirmwareUpgradeCoordinator GetFirmwareUpgradeCoordinator(ISyrotecFirmwareMetadata firmwareMetadata, IPortableProductConnector productConnector, IABToggleManager abToggleManager);

    private async Task PerformUpdateSequenceAgainstSyrotecProduct(IPortableProductFirmwareUpdatePackage portableProductFirmwareUpdatePackage, bool force, CancellationToken cancellationToken)
    {
        // The metadata is disposed when the sequence ends; Force is applied only after validation
        // passes.
        using var firmware = SyrotecFirmwareMetadata.ReadFirmwareFile(portableProductFirmwareUpdatePackage?.Data);
        firmware.Validate();
        firmware.Force = force;

        var result = await PerformConnectionProcessAsync(cancellationToken);
        // A failed connection ends the sequence quietly, leaving the state at Initializing.
        if (result == false)
        {
            return;
        }

        using var syrotecFirmwareUpgradeCoordinator = GetFirmwareUpgradeCoordinator(firmware, _productConnector, _abToggleManager);
        // A null coordinator also ends the sequence without any state change.
        if (syrotecFirmwareUpgradeCoordinator == null)
        {
            return;
        }

        // Declared after the coordinator, so it is disposed first and unsubscribes before the
        // coordinator itself is disposed.
        using var progressAndStateRelay = new ProgressAndStateRelay(syrotecFirmwareUpgradeCoordinator, SetProgressAndState);
        await syrotecFirmwareUpgradeCoordinator.ExecuteUpgradeProcessAsync(cancellationToken);
    }

    private void SetProgressAndState(int estimatedTime, double transferringProgress, PortableSoftwareUpdateStatesEnum state, DeveloperSoftwareUpdateProgress developerProgressInfo)
    {
        CurrentUpdateState = state;
        EstimatedRemainingTimeInSec = estimatedTime;
        // The coordinator reports percent, stored here as a fraction: 45 becomes 0.45.
        TransferringProgressInDecimals = transferringProgress / 100;
        DeveloperSoftwareProgressInfo = developerProgressInfo;

        UpdateProgressCallback?.Invoke();
        UpdateProgress?.Invoke(this, EventArgs.Empty);
    }

    public void Dispose()
    {
    }

    /// <summary>
    /// Subscribes to the coordinator in its constructor and unsubscribes in Dispose; on each event
    /// it reads the coordinator's current values and passes them on.
    /// </summary>
    private class ProgressAndStateRelay : IDisposable
    {
        private readonly FirmwareUpgradeCoordinator _coordinator;
        private readonly Action<int, double, PortableSoftwareUpdateStatesEnum, DeveloperSoftwareUpdateProgress> _stateFunc;

        public ProgressAndStateRelay(FirmwareUpgradeCoordinator coordinator, Action<int, double, PortableSoftwareUpdateStatesEnum, DeveloperSoftwareUpdateProgress> stateFunc)
        {
            _coordinator = coordinator;
            _stateFunc = stateFunc;
            _coordinator.StateChanged += HandleCoordinatorStateChanged;
        }

        public void Dispose()
        {
            _coordinator.StateChanged -= HandleCoordinatorStateChanged;
        }

        private void HandleCoordinatorStateChanged(object sender, EventArgs e)
        {
            _stateFunc(_coordinator.EstimatedRemainingTimeInSec, _coordinator.TransferringProgress, _coordinator.State, _coordinator.DeveloperProgressInfo);
        }
    }
}
