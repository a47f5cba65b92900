/*
 * Runs a background firmware update of a BLE product through a coordinator object that the product
 * itself creates. Transfer and install each read and validate the package, make sure a coordinator
 * built for the same firmware version exists, and run their step while a nested relay forwards the
 * coordinator's state events to UpdateProgressCallback. Reset then disposes the coordinator after
 * transfer and install, whether they succeed or throw, so the _coordinator field holds state
 * mostly while a step runs. GetSoftwareUpdateStateFromProductAsync separately asks the connected
 * product where an interrupted update stands and maps that answer to a shared update state.
 */
using OneApp.Syrotec.DFU;
using OneApp.Syrotec.Managers.DeviceInfo;
using OneApp.Syrotec.Ble.Protocol;
using OneApp.Syrotec.Api;
using OneApp.Core.Interfaces.Managers.ABToggles;
using OneApp.Core.Interfaces.Services;
using OneApp.Core.Models.Ble;
using OneApp.Core.Models.SoftwareUpdate;
using OneApp.Logging;
using OneApp.SharedPlatforms.Developer;
using OneApp.SharedPlatforms.Interfaces.Ble;
using OneApp.SharedPortableAudio;
using OneApp.SharedPortableAudio.Interfaces.Connection;
using OneApp.SharedPortableAudio.Interfaces.DFU;
using OneApp.SharedPortableAudio.Models.SoftwareUpdate;
using OneApp.Utilities.Extensions;
using System;
using System.Threading;
using System.Threading.Tasks;
using OneApp.Core.Models.Product.Software;
using Task = System.Threading.Tasks.Task;
using OneApp.Core.Constants;

namespace OneApp.Syrotec.Managers.DFU.Background;

public class SyrotecBackgroundFirmwareUpdateManager : IBackgroundFirmwareUpdateManager
{
    private readonly ILogger _logger;
    private readonly IPortableProductConnector _productConnector;
    private readonly IABToggleManager _abToggleManager;
    private readonly ITinyMessengerHub _tinyMessengerHub;
    private readonly IBleProduct _bleProduct;
    /// <summary>
    /// Built by SetBackgroundFirmwareUpgradeCoordinator and cleared by Reset; InstallUpdateAsync
    /// reuses a non-null instance as it is, without reading the package again.
    /// </summary>
    private BackgroundFirmwareUpgradeCoordinator? _coordinator;

    public SyrotecBackgroundFirmwareUpdateManager(IBleProduct bleProduct, IABToggleManager toggleManager, IPortableProductConnector productConnector, ITinyMessengerHub tinyMessengerHub)
    {
        _logger = DeveloperProductHelper.CreateLoggerWithOwnerName(nameof(SyrotecBackgroundFirmwareUpdateManager), bleProduct.FriendlyName);
        _bleProduct = bleProduct;
        _productConnector = productConnector;
        _abToggleManager = toggleManager;
        _tinyMessengerHub = tinyMessengerHub;
    }

    /// <summary>
    /// Receives the initial zero-progress report from StartSoftwareUpdateTransferAsync and every
    /// coordinator state change relayed through SetProgressAndState.
    /// </summary>
    public Action<BackgroundSoftwareUpdateProgressInfo>? UpdateProgressCallback { get; set; }

    public void Dispose()
    {
        _coordinator?.Dispose();
        _coordinator = null;
    }

    /// <summary>
    /// The force flag is stored on the firmware metadata only after validation. The outer finally
    /// disposes the firmware on every exit, including all of the exceptions thrown below.
    /// </summary>
    public async Task StartSoftwareUpdateTransferAsync(IPortableProductFirmwareUpdatePackage productFirmwareUpdatePackage, CancellationToken token, bool force = false)
    {
        _logger.Info("Starting software update transfer");
        // Reported before the package is read, so listeners see the transfer as started even if
        // validation then throws.
        UpdateProgressCallback?.Invoke(new BackgroundSoftwareUpdateProgressInfo(OneApp.SharedPortableAudio.Models.SoftwareUpdate.PortableSoftwareUpdateStatesEnum.SoftwareTransferInProgress, progressInDecimals: 0, developerSoftwareProgressInfo: null));
        // Read outside the try block: if reading throws there is no firmware object to dispose.
        var firmware = SyrotecFirmwareMetadata.ReadFirmwareFile(productFirmwareUpdatePackage.Data);
        try
        {
            firmware.Validate();
            firmware.Force = force;
            _logger.Info("Firmware has been validated");

            // Products of any other type skip this reconnect step and go straight to coordinator
            // creation.
            if (_bleProduct is SyrotecPortableAudioProduct { IsBleConnected: false })
            {
                _logger.Error("Ble product is not connected - trying to connect");
                // Reconnects only when the product is an SyrotecPortableAudioProduct that reports
                // itself disconnected, waiting up to ten seconds.
                bool connectedToProduct = await _productConnector.ConnectToBleProduct(_bleProduct, ref token)
                    .WaitWithTimeoutAsync(b => b, PortableAudioConnectionTimeouts.ConnectionTimeOut10Seconds, null);

                if (!connectedToProduct)
                {
                    throw new Exception("Connection to ble product failed - stopping update process");
                }
            }

            // Replaces any earlier coordinator; false only when the product is not an
            // IBaldwinUpgradeDevice.
            if (!SetBackgroundFirmwareUpgradeCoordinator(firmware))
            {
                throw new Exception("Stopping software update process - failed to set coordinator");
            }

            // With the null-conditional, a null coordinator is compared as a null version and also
            // ends in this branch.
            if (_coordinator?.VersionToUpdate != firmware.Version)
            {
                if (_coordinator != null)
                {
                    _logger.Error("version mismatch in the coordinator and firmware - stopping update process");
                    _coordinator.Dispose();
                    _coordinator = null;
                }
                throw new Exception("Stopping software update process - mismatch between coordinator and firmware version");
            }

            _logger.Error("Starting update process");

            // The inner finally runs Reset before the relay is disposed; the relay keeps its own
            // reference, so it still unsubscribes from the now-disposed coordinator.
            using (new ProgressAndStateRelay(_coordinator!, SetProgressAndState))
            {
                try
                {
                    await _coordinator!.TransferUpdatePackageAsync(firmware, token);
                }
                catch (Exception e)
                {
                    _logger.Warn("Exception happened during transfer: " + e.Message);
                    // Rethrowing keeps the original exception for the caller; Reset in the finally
                    // still runs.
                    throw;
                }
                finally
                {
                    Reset();
                }
            }
        }
        finally
        {
            firmware?.Dispose();
        }
    }

    /// <summary>
    /// When a coordinator already exists it installs directly; otherwise the package is read,
    /// validated and a new coordinator built, as in the transfer step.
    /// </summary>
    public async Task InstallUpdateAsync(IPortableProductFirmwareUpdatePackage productFirmwareUpdatePackage, CancellationToken token = default)
    {
        if (_coordinator == null)
        {
            _logger.Info("Starting installation process");
            var firmware = SyrotecFirmwareMetadata.ReadFirmwareFile(productFirmwareUpdatePackage.Data);
            firmware.Validate();
            _logger.Info("Firmware has been validated during installation");

            // The null check also covers a product factory that returns no coordinator.
            if (!SetBackgroundFirmwareUpgradeCoordinator(firmware) || _coordinator == null)
            {
                throw new Exception("Failed to set bg fw coordinator - stopping installation process");
            }

            if (_coordinator?.VersionToUpdate != firmware.Version)
            {
                _coordinator?.Dispose();
                _coordinator = null;
                throw new Exception("version mismatch in the coordinator and firmware - stopping installation process");
            }
        }

        // After the block above, the coordinator is non-null here.
        if (_coordinator != null)
        {
            using (new ProgressAndStateRelay(_coordinator, SetProgressAndState))
            {
                try
                {
                    await _coordinator.InstallUpdateAsync(token);
                }
                catch (Exception e)
                {
                    _logger.Error("Installation failed for reason: " + e.Message);
                    throw;
                }
                finally
                {
                    _logger.Info("cleaning up firmware installation");
                    // Runs on success and on failure, so a failed install leaves no coordinator
                    // behind.
                    Reset();
                }
            }

        }
    }

    /// <summary>
    /// Finds a coordinator mostly while a transfer or install is still running, since both reset it
    /// when they end; otherwise it logs and returns without error.
    /// </summary>
    public async Task AbortSoftwareUpdateAsync(CancellationToken token = default)
    {
        if (_coordinator == null)
        {
            _logger.Error("Cannot execute abort because coordinator is null");
            return;
        }

        if (_coordinator != null)
        {
            using (new ProgressAndStateRelay(_coordinator, SetProgressAndState))
            {
                await _coordinator.AbortOngoingUpgradeAsync(token);
                // Skipped if AbortOngoingUpgradeAsync throws, which leaves the coordinator in
                // place.
                Reset();
            }
        }
    }

    /// <summary>
    /// Reads the package only for its DfuId, and queries the connector's currently connected
    /// product rather than _bleProduct. Returns null when that product is not an
    /// IBaldwinUpgradeDevice, has no control characteristic, answers unsuccessfully, or its
    /// response data cannot be read.
    /// </summary>
    public async Task<PortableSoftwareUpdateStatesEnum?> GetSoftwareUpdateStateFromProductAsync(IPortableProductFirmwareUpdatePackage updateInfo, CancellationToken token = default)
    {
        using (var firmware = SyrotecFirmwareMetadata.ReadFirmwareFile(updateInfo.Data))
        {
            firmware.Validate();
            if (_productConnector.ConnectedBleProduct is IBaldwinUpgradeDevice syrotecBleProduct)
            {
                var controlCharacteristic = syrotecBleProduct.GetControlCharacteristic();
                if (controlCharacteristic == null)
                {
                    _logger.Error("couldn't get control characteristic - failed to get update state from product");
                    return null;
                }

                // The online check is evaluated against whichever product the connector holds at
                // the moment it is called.
                var api = new FirmwareUpdateApi(_tinyMessengerHub, () => _productConnector.ConnectedBleProduct.DeviceState == DeviceConnectionState.Online);
                _logger.Info($"Upgrade init requested");
                // The request waits at most 30 seconds for the product's answer.
                var rsp = await api.GetUpgradeInitAsync(controlCharacteristic, firmware.DfuId, true, TimeSpan.FromSeconds(30), token);
                _logger.Info($"Upgrade init done with status - {rsp.Data}");

                if (!rsp.IsSuccess)
                {
                    _logger.Error($"Resume point request not successful");
                    return null;
                }

                try
                {
                    // GetDataOrThrowException throwing lands in the catch below and yields null.
                    var resumePoint = rsp.GetDataOrThrowException().resumePoint;
                    _logger.Info($"Resume point is {resumePoint}");

                    return ConvertResumePoint(resumePoint);
                }
                catch (Exception e)
                {
                    _logger.Error(e, "Could not get resume state from product.");
                    return null;
                }
            }
        }
        return null;
    }

    /// <summary>
    /// Disposes the previous coordinator first so only one is subscribed to the product at a time;
    /// when the product is not an IBaldwinUpgradeDevice, any existing coordinator is left
    /// untouched.
    /// </summary>
    private bool SetBackgroundFirmwareUpgradeCoordinator(ISyrotecFirmwareMetadata firmware)
    {
        if (_bleProduct is IBaldwinUpgradeDevice productBle)
        {
            if(_coordinator != null)
            {
                _coordinator.Dispose();
                _coordinator = null;
            }
            _coordinator = productBle.CreateBackgroundFirmwareUpgradeCoordinator(firmware, _productConnector, _abToggleManager);
            return true;
        }

        _logger.Error("Failed to create background firmware upgrade coordinator - syrotecBleProduct is not a IBaldwinUpgradeDevice");
        return false;
    }

    private void Reset()
    {
        _coordinator?.Dispose();
        _coordinator = null;
    }

    /// <summary>
    /// Start maps to DownloadingPackage; preReboot, postReboot, preValidation and Commit all map to
    /// SoftwareTransferComplete; Error maps to Error; any other value maps to Idle. For example a
    /// product answering preValidation is reported as having its transfer complete.
    /// </summary>
    private PortableSoftwareUpdateStatesEnum ConvertResumePoint(resumePointt resumePoint)
    {
        switch (resumePoint)
        {
            case resumePointt.Start:
                return PortableSoftwareUpdateStatesEnum.DownloadingPackage;

            case resumePointt.preReboot:
            case resumePointt.postReboot:
            case resumePointt.preValidation:
            case resumePointt.Commit:
                return PortableSoftwareUpdateStatesEnum.SoftwareTransferComplete;

            case resumePointt.Error:
                return PortableSoftwareUpdateStatesEnum.Error;

            default:
                return PortableSoftwareUpdateStatesEnum.Idle;
        };
    }

    /// <summary>
    /// Adapts the relay's three values into the progress info type that UpdateProgressCallback
    /// expects.
    /// </summary>
    void SetProgressAndState(double progressInDecimals, PortableSoftwareUpdateStatesEnum state, DeveloperSoftwareUpdateProgress? progress)
    {
        UpdateProgressCallback?.Invoke(new BackgroundSoftwareUpdateProgressInfo(state, progressInDecimals, progress));
    }

    /// <summary>
    /// Subscribes to StateChanged on construction and unsubscribes on Dispose, so used in a using
    /// block it limits forwarding to one step. Each event reads Progress, State and
    /// DeveloperProgressInfo from the coordinator at that moment, not from the event arguments.
    /// </summary>
    private class ProgressAndStateRelay : IDisposable
    {
        private readonly BackgroundFirmwareUpgradeCoordinator _coordinator;
        private readonly Action<double, PortableSoftwareUpdateStatesEnum, DeveloperSoftwareUpdateProgress?> _stateFunc;

        public ProgressAndStateRelay(BackgroundFirmwareUpgradeCoordinator coordinator, Action<double, PortableSoftwareUpdateStatesEnum, DeveloperSoftwareUpdateProgress?> stateFunc)
        {
            _coordinator = coordinator;
            _stateFunc = stateFunc;
            _coordinator.StateChanged += HandleCoordinatorStateChanged;
        }

        public void Dispose() => _coordinator.StateChanged -= HandleCoordinatorStateChanged;

        private void HandleCoordinatorStateChanged(object? sender, EventArgs e)
        {
            _stateFunc.Invoke(_coordinator.Progress, _coordinator.State, _coordinator.DeveloperProgressInfo);
        }
    }
}
