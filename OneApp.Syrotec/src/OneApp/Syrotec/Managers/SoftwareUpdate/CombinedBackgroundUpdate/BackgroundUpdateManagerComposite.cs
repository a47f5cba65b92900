/*
 * Drives a background firmware update for one product in three phases: loading update information
 * and the package, transferring the package in the background, and installing it. Product,
 * connector and update-information lookups are injected as delegates and read again on each call.
 * Each load, transfer, install and reconnect asks the factory for a new disposable update manager,
 * which reports back through ProgressUpdated. Shared state is the cached package,
 * CurrentUpdateInfo, CurrentUpdateState and a lock-guarded flag that blocks overlapping starts,
 * and every state change is raised through TransferStateChanged. A finished transfer leaves the
 * state at AwaitingUserTrigger, and InstallUpdateAsync then installs the cached package.
 */
using System;
using System.Threading;
using System.Threading.Tasks;
using OneApp.Syrotec.Managers.Connection;
using OneApp.Syrotec.Models.SoftwareUpdate;
using OneApp.Core.Interfaces;
using OneApp.Core.Models.Product;
using OneApp.Core.Models.Product.Software;
using OneApp.Core.Models.SoftwareUpdate;
using OneApp.Logging;
using OneApp.SharedPlatforms.Developer;
using OneApp.SharedPlatforms.Interfaces.Ble;
using OneApp.SharedPlatforms.Interfaces.Software;
using OneApp.SharedPortableAudio;
using OneApp.SharedPortableAudio.Interfaces.Connection;
using OneApp.SharedPortableAudio.Interfaces.DFU;
using OneApp.SharedPortableAudio.Models.SoftwareUpdate;
using OneApp.Utilities.Extensions;

namespace OneApp.Syrotec.Managers.SoftwareUpdate.CombinedBackgroundUpdate;

public class BackgroundUpdateManagerComposite
{
    private readonly OneApp.Logging.ILogger _logger;
    private readonly IFirmwareUpdateFactory _firmwareUpdateFactory;
    private readonly ProductInfo _productInfo;
    /// <summary>
    /// May be null if the factory has none for this product; then loading never downloads a package
    /// and leaves the state unchanged.
    /// </summary>
    private readonly IFirmwareUpdateCheckManager? _firmwareUpdateCheckManager;
    private readonly Func<IBleProduct?> _bleProductProvider;
    private readonly Func<IPortableProductConnector?> _productConnectorProvider;

    /// <summary>
    /// Supplies update information for an optional target version; its result becomes
    /// CurrentUpdateInfo.
    /// </summary>
    private readonly Func<string?, Task<IPortableProductFirmwareUpdateInformation?>> _getUpdateInformation;
    /// <summary>
    /// Cached package, reused across calls and replaced only when its version differs from
    /// CurrentUpdateInfo.Version; ResetState does not clear it.
    /// </summary>
    private IPortableProductFirmwareUpdatePackage? _softwareUpdatePackage;
    /// <summary>
    /// Set under _startLock by StartOrResumeUpdateIfNeededAsync, so a second overlapping call
    /// returns at once instead of starting another transfer.
    /// </summary>
    private bool _transferInProgress;
    private readonly Lock _startLock = new();
    /// <summary>
    /// ForceStopSoftwareUpdateTransfer cancels an in-flight transfer through this source's token; a
    /// new source is created before each transfer because a cancelled source stays cancelled.
    /// </summary>
    private CancellationTokenSource _interruptUpdateTokenSource = new();
    
    public IPortableProductFirmwareUpdateInformation? CurrentUpdateInfo { get; private set; }
    public CommonSoftwareUpdateStatesEnum CurrentUpdateState { get; private set; }
    public event EventHandler<SoftwareUpdateProgress>? TransferStateChanged;

    public BackgroundUpdateManagerComposite(
        IFirmwareUpdateFactory firmwareUpdateFactory, ProductInfo productInfo,
        Func<IBleProduct?> bleProductProvider,
        Func<IPortableProductConnector?> productConnectorProvider,
        Func<string?, Task<IPortableProductFirmwareUpdateInformation?>> getUpdateInformation, string ownerName)
    {
        _logger = DeveloperProductHelper.CreateLoggerWithOwnerName("SyrotecPortableAudioProduct", ownerName);
        _firmwareUpdateFactory = firmwareUpdateFactory;
        _productInfo = productInfo;
        _bleProductProvider = bleProductProvider;
        _productConnectorProvider = productConnectorProvider;
        _getUpdateInformation = getUpdateInformation;
        
        // Resolved once at construction, so the check manager stays fixed for this productInfo.
        _firmwareUpdateCheckManager = _firmwareUpdateFactory.GetUpdateCheckManager(productInfo);
    }
    
    /// <summary>
    /// Throws when either provider returns null, and sets InternalError when the factory yields no
    /// manager. Otherwise it refreshes CurrentUpdateInfo. Only when an update exists does it
    /// download the package if needed and ask the product which update state it is in.
    /// </summary>
    public async Task LoadProductStateForAvailableUpdateAsync(string? specificVersion = "")
    {
        var bleProduct = _bleProductProvider();
        var connector = _productConnectorProvider();
        if (bleProduct == null || connector == null)
        {
            throw new Exception("Background OTA install failed - product or connector is null");
        }
                
        // The manager receives ProgressUpdated, so its reports update CurrentUpdateState and fire
        // TransferStateChanged; it is disposed when the method returns.
        using var manager =
            _firmwareUpdateFactory.GetBackgroundFirmwareUpdateManager(_productInfo, bleProduct, connector,
                                                                      ProgressUpdated);

        if (manager == null)
        {
            _logger.Info($"Failed to get firmware update manager during status loading");
            UpdateState(CommonSoftwareUpdateStatesEnum.InternalError);

            return;
        }

        CurrentUpdateInfo = await _getUpdateInformation(specificVersion);

        if (CurrentUpdateInfo?.HasUpdate == true && _firmwareUpdateCheckManager != null)
        {
            UpdateState(CommonSoftwareUpdateStatesEnum.DownloadingSoftwarePackageToMobile);

            // Check that we have not accidentally got here twice in a row - once is enough
            if (_softwareUpdatePackage == null || _softwareUpdatePackage.NewSoftwareVersion != CurrentUpdateInfo?.Version)
            {
                _softwareUpdatePackage = await _firmwareUpdateCheckManager.DownloadUpdatePackageAsync(CurrentUpdateInfo, "");
            }
            
            // Asks the product how far it has got with this package; a null answer maps to the
            // enum's default value.
            var stateFromProductAsync = await manager.GetSoftwareUpdateStateFromProductAsync(_softwareUpdatePackage, CancellationToken.None);
            
            var mappedProductState = stateFromProductAsync?.MapSoftwareUpdateStateToCommon();
            
            UpdateState(mappedProductState.GetValueOrDefault());
        }
    }

    /// <summary>
    /// Loads the package first if none is cached, connects if needed, then installs. Returns true
    /// on success and false when there is no manager or no connection can be made; other failures
    /// set a state and are rethrown.
    /// </summary>
    public async Task<bool> InstallUpdateAsync(string? specificVersion = "")
    {
        var bleProduct = _bleProductProvider();
        var connector = _productConnectorProvider();
        using var manager =
            _firmwareUpdateFactory.GetBackgroundFirmwareUpdateManager(_productInfo, bleProduct, connector,
                                                                      ProgressUpdated);
        
        if (manager == null)
        {
            _logger.Info($"Failed to get firmware update manager during installation");
            UpdateState(CommonSoftwareUpdateStatesEnum.InternalError);
            return false;
        }

        try
        {
            if (_softwareUpdatePackage == null)
            {
                await LoadProductStateForAvailableUpdateAsync(specificVersion);
            }
            
            // Loading leaves the package null when there is no update or no check manager. That
            // ends here in an exception, which the catch below turns into InternalError and an
            // abort.
            if (_softwareUpdatePackage == null)
            {
                throw new Exception($"Cannot proceed with installation, software package is null");
            }
            
            UpdateState(CommonSoftwareUpdateStatesEnum.StartingTransfer);

            if (!await EnsureProductConnectionAsync())
            {
                _logger.Warn($"Could not connect to product before installation");
                UpdateState(CommonSoftwareUpdateStatesEnum.InternalError);
                return false;
            }
            
            await manager.InstallUpdateAsync(_softwareUpdatePackage, CancellationToken.None);
            _logger.Info("Update completed successfully");
            // The state goes back to None after a completed install.
            UpdateState(CommonSoftwareUpdateStatesEnum.None);
            return true;
        }
        catch (Exception e)
        {
            // When the inner exception is a reconnection failure, the state is set to
            // ReconnectionFailed; CurrentUpdateInfo is kept and the manager is not aborted.
            if (e.InnerException is BaldwinFirmwareUpgradeReconnectionException)
            {
                _logger.Error(e, "Could not reconnect after reboot");
                UpdateState(CommonSoftwareUpdateStatesEnum.ReconnectionFailed);
                throw;
            }

            _logger.Error($"Update installation failed: {e}");
            ResetState();
            UpdateState(CommonSoftwareUpdateStatesEnum.InternalError);

            // The abort runs with the current interrupt token rather than CancellationToken.None.
            await manager.AbortSoftwareUpdateAsync(_interruptUpdateTokenSource.Token);
            throw;
        }
    }
    
    /// <summary>
    /// Transfers only when the state after the check is SoftwareTransferAvailable or
    /// TransferInterrupted; otherwise it returns without transferring. Re-entry is blocked twice,
    /// by the TransferInProgress state and by the _transferInProgress flag.
    /// </summary>
    public async Task StartOrResumeUpdateIfNeededAsync(string? softwareVersionTarget = null)
    {
        try
        {
            if (CurrentUpdateState == CommonSoftwareUpdateStatesEnum.TransferInProgress)
            {
                _logger.Info("Couldn't start update - already in progress");
                return;
            }

            // Test and set happen under one lock, so of two overlapping callers only the first
            // proceeds and the later one returns.
            using (_startLock.EnterScope())
            {
                if (_transferInProgress)
                {
                    return;
                }

                _transferInProgress = true;
            }

            // The flag is cleared on this early return as well, so a later call can try again.
            if (!await CheckIfCanStartOrResumeUpdate(softwareVersionTarget))
            {
                using (_startLock.EnterScope())
                {
                    _transferInProgress = false;
                    return;
                }
            }

            if (CurrentUpdateState is CommonSoftwareUpdateStatesEnum.SoftwareTransferAvailable or CommonSoftwareUpdateStatesEnum.TransferInterrupted)
            {
                _logger.Info("All checks went through, starting update transferring");
                _interruptUpdateTokenSource = new CancellationTokenSource();
                // The package is non-null here because CheckIfCanStartOrResumeUpdate returns true
                // only when a package is cached.
                await StartSoftwareUpdateTransferAsync(_softwareUpdatePackage!);
            }
            
            using (_startLock.EnterScope())
            {
                _transferInProgress = false;
                return;
            }
        }
        catch (Exception e)
        {
            // Any failure from the check or the transfer ends in InternalError, with the flag and
            // update info cleared before rethrowing. A transfer failure already reported as
            // TransferInterrupted is overwritten here.
            UpdateState(CommonSoftwareUpdateStatesEnum.InternalError);
            _transferInProgress = false;
            ResetState();
            _logger.Error(e, "Failure during background software update");
            throw;
        }
    }

    /// <summary>
    /// Cancels only when the state is TransferInProgress, recording TransferInterrupted before
    /// cancelling; the start flag is cleared in every case.
    /// </summary>
    public void ForceStopSoftwareUpdateTransfer()
    {
        if (CurrentUpdateState == CommonSoftwareUpdateStatesEnum.TransferInProgress)
        {
            UpdateState(CommonSoftwareUpdateStatesEnum.TransferInterrupted);
            ResetState();

            _interruptUpdateTokenSource?.Cancel();
        }
        else
        {
            _logger.Warn("Trying to force stop OTA transfer while not transferring...");
        }
        
        _transferInProgress = false;
    }
    
    /// <summary>
    /// Installs the cached package with a new manager, without calling
    /// EnsureProductConnectionAsync. Returns false when there is no package or no manager, and
    /// rethrows other failures after clearing the update info.
    /// </summary>
    public async Task<bool> ReconnectAndCompleteUpdateAsync()
    {
        var bleProduct = _bleProductProvider();
        var connector = _productConnectorProvider();
        using var manager =
            _firmwareUpdateFactory.GetBackgroundFirmwareUpdateManager(_productInfo, bleProduct, connector,
                                                                      ProgressUpdated);

        if (_softwareUpdatePackage == null)
        {
            _logger.Info($"Could not complete update, package is null");
            return false;
        }

        try
        {
            _logger.Info("Attempting to reconnect and complete the update");

            if (manager == null)
            {
                _logger.Warn("Firmware update manager is null during reconnect");
                return false;
            }

            await manager.InstallUpdateAsync(_softwareUpdatePackage, CancellationToken.None);
            return true;
        }
        catch (Exception ex)
        {
            ResetState();
            _logger.Error(ex, "Unexpected error happened while attempting to reconnect and complete the update");
            throw;
        }
    }

    /// <summary>
    /// The state becomes TransferInProgress before connecting, and that is the state
    /// StartOrResumeUpdateIfNeededAsync and ForceStopSoftwareUpdateTransfer test.
    /// </summary>
    private async Task StartSoftwareUpdateTransferAsync(IPortableProductFirmwareUpdatePackage package)
    {
        // The token is captured before any await, so a source replaced by a later start does not
        // affect this transfer.
        var interruptToken = _interruptUpdateTokenSource.Token;
        var bleProduct = _bleProductProvider();
        var connector = _productConnectorProvider();
        using var manager =
            _firmwareUpdateFactory.GetBackgroundFirmwareUpdateManager(_productInfo, bleProduct, connector,
                                                                      ProgressUpdated);
        UpdateState(CommonSoftwareUpdateStatesEnum.TransferInProgress);

        try
        {
            if (!await EnsureProductConnectionAsync())
            {
                _logger.Error($"Product not connected before firmware package transfer");
                UpdateState(CommonSoftwareUpdateStatesEnum.TransferInterrupted);
                return;
            }

            if (manager == null)
            {
                _logger.Error($"Failed to get firmware update manager during update start");
                UpdateState(CommonSoftwareUpdateStatesEnum.InternalError);
                return;
            }

            await manager.StartSoftwareUpdateTransferAsync(package, interruptToken);
            _logger.Info("Update transfer is complete");
            // After the transfer the state is AwaitingUserTrigger; installation is a separate
            // InstallUpdateAsync call.
            UpdateState(CommonSoftwareUpdateStatesEnum.AwaitingUserTrigger);
        }
        catch (Exception ex)
        {
            ResetState();
            UpdateState(CommonSoftwareUpdateStatesEnum.TransferInterrupted);
            _logger.Error($"Exception happened during background update transfer: {ex.Message}");
            throw;
        }
    }
    
    /// <summary>
    /// Reloads when the info or the package is missing or their versions differ, then reports
    /// whether a package is available. The check fails when HasUpdate is false or no package is
    /// cached; a null CurrentUpdateInfo fails it only if the package is also null.
    /// </summary>
    public async Task<bool> CheckIfCanStartOrResumeUpdate(string? softwareVersionTarget = null)
    {
        if (CurrentUpdateInfo == null || _softwareUpdatePackage == null || _softwareUpdatePackage?.NewSoftwareVersion != CurrentUpdateInfo.Version)
        {
            await LoadProductStateForAvailableUpdateAsync(softwareVersionTarget);
        }
        
        if (CurrentUpdateInfo?.HasUpdate == false || _softwareUpdatePackage == null)
        {
            _logger.Info($"Update info or software update package is missing");
            UpdateState(CommonSoftwareUpdateStatesEnum.SoftwareInformationUnavailable);
            return false;
        }
        
        return true;
    }

    /// <summary>
    /// Passed to every update manager as its progress callback. It maps the reported state, stores
    /// it and forwards the decimal progress with the third argument fixed at -1.
    /// </summary>
    public void ProgressUpdated(BackgroundSoftwareUpdateProgressInfo softwareUpdateProgressInfo)
    {
        CurrentUpdateState = softwareUpdateProgressInfo.CurrentUpdateState.MapSoftwareUpdateStateToCommon();
        var progressEventArgs = new SoftwareUpdateProgress(
                                                           CurrentUpdateState,
                                                           softwareUpdateProgressInfo.ProgressInDecimals,
                                                           -1,
                                                           softwareUpdateProgressInfo
                                                               .DeveloperSoftwareProgressInfo);

        TransferStateChanged?.Invoke(this, progressEventArgs);
    }
    
    private async Task<bool> EnsureProductConnectionAsync()
    {
        var connector = _productConnectorProvider();

        // Only a PortableAudioProductConnectionManager that reports it is disconnected triggers a
        // connect; any other connector type, or null, counts as connected.
        if (connector is PortableAudioProductConnectionManager { IsConnected: false })
        {
            // The predicate accepts only a true result from Connect, and the wait is bounded by
            // ConnectionTimeOut25Seconds.
            return await connector.Connect(CancellationToken.None)
                                   .WaitWithTimeoutAsync(
                                                         x => x == true, PortableAudioConnectionTimeouts.ConnectionTimeOut25Seconds);
        }

        return true;
    }
    
    /// <summary>
    /// State-only notifications carry -1 for both numeric values and no developer progress info.
    /// </summary>
    private void UpdateState(CommonSoftwareUpdateStatesEnum updateState)
    {
        CurrentUpdateState = updateState;
        TransferStateChanged?.Invoke(this, new SoftwareUpdateProgress(updateState, -1, -1, null));
    }

    /// <summary>
    /// Clears only the update info; the cached package stays, so later calls reuse it when the
    /// reloaded version matches.
    /// </summary>
    private void ResetState()
    {
        CurrentUpdateInfo = null;
    }
}
