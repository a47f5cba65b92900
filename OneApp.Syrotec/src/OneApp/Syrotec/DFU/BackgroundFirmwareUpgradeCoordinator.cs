/*
 * Runs a background over-the-air firmware upgrade of a connected BLE product in two phases.
 * TransferUpdatePackageAsync opens an upgrade session and asks the device which partitions need
 * new data. It then streams each partition in MTU-sized clusters, guided by offsets the device
 * reports, and waits for on-device validation. InstallUpdateAsync opens the session again, reboots
 * and reconnects when the resume point calls for it, checks for the postReboot resume point and
 * commits the bank. Both phases share _currentDevice, which a connection-change subscription keeps
 * current and uses to move the error coordinator's UpgradeError handler to the new device; every
 * step reports through SetProgress and StateChanged.
 */
using System.Diagnostics;
using OneApp.Syrotec.Api;
using OneApp.Syrotec.Ble;
using OneApp.Syrotec.Ble.Protocol;
using OneApp.Syrotec.Managers.DFU;
using OneApp.Syrotec.Managers.DFU.FirmwareCoordinator;
using OneApp.Syrotec.Models.SoftwareUpdate;
using OneApp.Core.Interfaces.DFU;
using OneApp.Core.Interfaces.Managers.ABToggles;
using OneApp.Core.Interfaces.Services;
using OneApp.Core.Models.Ble;
using OneApp.Core.Models.Networking;
using OneApp.Core.Models.Product.Configurations;
using OneApp.Logging;
using OneApp.SharedPlatforms.Developer;
using OneApp.SharedPortableAudio;
using OneApp.SharedPortableAudio.Interfaces.Connection;
using OneApp.SharedPortableAudio.Models.SoftwareUpdate;
using OneApp.Utilities;
using OneApp.Utilities.Extensions;
using OneApp.Utilities.Threading;
using Plugin.BLE.Abstractions.Contracts;

namespace OneApp.Syrotec.DFU;

public class BackgroundFirmwareUpgradeCoordinator : FirmwareUpgradeCoordinatorBase, IDisposable
{
    /// <summary>
    /// Upper bound for the package size given to the transfer sink; the constructor clamps the
    /// negotiated MTU with Math.Min, so 512 becomes 247 while 185 stays 185.
    /// </summary>
    private const int MaxSyrotecOTAMtuValue = 247;
    /// <summary>
    /// Compared with the product type enum cast to int; a match picks the longer reboot wait (35 s
    /// instead of 15 s) and the longer reconnect timeout in RequestRebootInfoDfuBankAndReconnect.
    /// </summary>
    private const int ApolloPrototypeProductType = 28672;

    /// <summary>
    /// Timeout passed to every session initialization and to the commit request.
    /// </summary>
    protected readonly TimeSpan _defaultResponseWaitTimeOta = TimeSpan.FromSeconds(30);

    private readonly ILogger _log;

    protected readonly IPortableProductConnector _productConnector;
    protected readonly IABToggleManager _abToggleManager;
    protected readonly int _mtuSize;

    protected readonly IDisposable _connectionDisposable;

    /// <summary>
    /// Shared by both phases: it handles the device's UpgradeError events, receives each phase's
    /// CancellationTokenSource, and carries the stage flags this class sets
    /// (DidReceiveDfuIsDifferentIndication, IsInitDone, IsRebooting, IsCommitting).
    /// </summary>
    protected readonly ErrorCoordinator _errorCoordinator = new();

    /// <summary>
    /// Minimum time between two updates of EstimatedRemainingTimeInSec, unless a lower estimate
    /// arrives first; see SetProgress.
    /// </summary>
    private readonly TimeSpan _timeEstimationUpdateInterval = TimeSpan.FromSeconds(10);
    private readonly string _ownerName;

    private readonly Func<ICharacteristic, IBleDataSender> _dataSenderFactory;
    private readonly Stopwatch _stopwatch = new();
    private readonly BaldwinProductTypesEnum _baldwinProductType;

    private readonly CoordinatorExecutor _executor;
    private readonly FirmwareUpdateApi _firmwareUpdateApi;
    /// <summary>
    /// Replaced by the metadata passed to TransferUpdatePackageAsync, so InstallUpdateAsync works
    /// on whatever was set last; disposed in Dispose.
    /// </summary>
    protected ISyrotecFirmwareMetadata _firmwareMetadata;
    /// <summary>
    /// Starts as the device given to the constructor and is then replaced or set to null by the
    /// connection subscription; null makes HasConnectedDevice false and makes the characteristic
    /// getters return null.
    /// </summary>
    private IBaldwinUpgradeDevice? _currentDevice;
    /// <summary>
    /// Set to the partition count when a transfer starts and lowered by one as each partition's
    /// transfer begins.
    /// </summary>
    private int _partitionsLeft;
    private int _bytesTransferred;
    /// <summary>
    /// Time of the last accepted remaining-time estimate, used by SetProgress to throttle updates.
    /// </summary>
    private DateTime _lastEstimationUpdate;

    /// <summary>
    /// Wires the collaborators and caps the MTU. It resets the time calculator's completion
    /// allowance and estimation threshold, and subscribes to connection changes so _currentDevice
    /// follows reconnects after a reboot.
    /// </summary>
    internal BackgroundFirmwareUpgradeCoordinator(
        IBaldwinUpgradeDevice upgradeDevice,
        IPortableProductConnector productConnector,
        ISyrotecFirmwareMetadata firmwareMetadata,
        IABToggleManager abToggleManager,
        ITinyMessengerHub tinyMessengerHub,
        int mtuSize,
        BaldwinProductTypesEnum productTypeEnum,
        Func<ICharacteristic, IBleDataSender> dataSenderFactory,
        string ownerName)
    {
        _log = DeveloperProductHelper.CreateLoggerWithOwnerName(nameof(BackgroundFirmwareUpgradeCoordinator), ownerName);
        _productConnector = productConnector;
        _firmwareMetadata = firmwareMetadata;
        _abToggleManager = abToggleManager;
        _mtuSize = Math.Min(mtuSize, MaxSyrotecOTAMtuValue);
        _currentDevice = upgradeDevice;
        _baldwinProductType = productTypeEnum;
        UpdateTimeCalculator.AdditionalTimeNeededForCompletion = 0;
        UpdateTimeCalculator.EstimationThreshold = -1;
        _ownerName = ownerName;
        _dataSenderFactory = dataSenderFactory;
        // Publishes the target version for developer diagnostics; a null version becomes an empty
        // string.
        DeveloperProgressInfo.VersionToUpdateTo = firmwareMetadata.Version ?? string.Empty;

        // The lambda runs on every call, so the API sees the live connection state rather than the
        // state at construction.
        _firmwareUpdateApi = new FirmwareUpdateApi(tinyMessengerHub, () => _productConnector.ConnectedBleProduct?.DeviceState == DeviceConnectionState.Connected);
        _executor = new CoordinatorExecutor(_firmwareUpdateApi);

        // The subscription lasts until Dispose. On each change it first unhooks the error handler
        // from the previous device, so the handler is never attached twice when the connector
        // reports connected repeatedly.
        _connectionDisposable = _productConnector
            .ListenForConnectionChanges()
            .GuardedSubscribe(connected =>
            {
                if (connected)
                {
                    if (_currentDevice != null)
                    {
                        _currentDevice.UpgradeError -= _errorCoordinator.HandleUpgradeError;
                    }
                    // The `as` cast yields null when the connected product is not an
                    // IBaldwinUpgradeDevice; the device is then treated like a disconnected one.
                    _currentDevice = _productConnector.ConnectedBleProduct as IBaldwinUpgradeDevice;
                    _log.Info($"Product Connection change to connected, new current product is: {_currentDevice}");
                    if (_currentDevice != null)
                    {
                        _currentDevice.UpgradeError += _errorCoordinator.HandleUpgradeError;
                    }
                }
                else
                {
                    if (_currentDevice != null)
                    {
                        _currentDevice.UpgradeError -= _errorCoordinator.HandleUpgradeError;
                    }
                    // Clearing the device here is what RequestRebootInfoDfuBankAndReconnect relies
                    // on: after the reboot it polls HasConnectedDevice until this subscription
                    // sets a new device.
                    _currentDevice = null;
                    _log.Info("Product Connection change to disconnected, resetting current product to null");
                }
            });
    }

    public event EventHandler? StateChanged;

    /// <summary>
    /// These `new` members hide the base class members of the same name, so code holding the object
    /// as FirmwareUpgradeCoordinatorBase reads the base values, not these.
    /// </summary>
    public new double Progress { get; protected set; }

    public new int EstimatedRemainingTimeInSec { get; private set; }

    public new PortableSoftwareUpdateStatesEnum State { get; protected set; }

    public new string VersionToUpdate => _firmwareMetadata?.Version ?? string.Empty;

    protected bool HasConnectedDevice => _currentDevice != null;

    /// <summary>
    /// Looks up the characteristic on every access and returns null with a warning when there is no
    /// device; most callers apply `!`, so a missing device surfaces in the callee.
    /// </summary>
    protected BaldwinControlCharacteristic? ControlCharacteristic
    {
        get
        {
            var characteristic = _currentDevice?.GetControlCharacteristic();
            if (characteristic == null)
            {
                _log.Warn($"No control characteristic is available. {nameof(HasConnectedDevice)}={HasConnectedDevice}");
            }

            return characteristic;
        }
    }

    protected BaldwinDataCharacteristic? DataCharacteristic
    {
        get
        {
            var characteristic = _currentDevice?.GetDataCharacteristic();
            if (characteristic == null)
            {
                _log.Warn($"No data characteristic is available. {nameof(HasConnectedDevice)}={HasConnectedDevice}");
            }

            return characteristic;
        }
    }

    // cleanup
    public void Dispose()
    {
        _firmwareMetadata.Dispose();
        _connectionDisposable.Dispose();
    }

    /// <summary>
    /// Phase one: opens the session, checks that the resume point is Start, then transfers the
    /// partitions and waits for the device to copy and validate them. Any failure sets the Error
    /// state and is rethrown wrapped in BaldwinFirmwareUpgradeException.
    /// </summary>
    public async Task TransferUpdatePackageAsync(ISyrotecFirmwareMetadata metadata, CancellationToken token)
    {
        // Replaces the metadata from the constructor; later calls, including InstallUpdateAsync,
        // use this instance.
        _firmwareMetadata = metadata;
        _log.Info($"Start performing upgrade sequence for metadata: {_firmwareMetadata.Version} with release date: {_firmwareMetadata.ReleaseDate}, " +
            $"dfuId: {_firmwareMetadata.DfuId}");
        SetProgress(PortableSoftwareUpdateStatesEnum.TransferInProgress);
        // A local source fed by the caller's token, so the error coordinator can cancel the run
        // without owning the caller's token.
        var localCts = new CancellationTokenSource();
        token.Register(localCts.Cancel);
        _errorCoordinator.SetCancellationTokenSource(localCts);
        try
        {
            var activeToken = localCts.Token;
            // Allows at most three initialization passes. A pass repeats only if the device
            // reported a different dfuId and no resume point came back. After three such passes
            // the counter is 0, and the check below aborts and throws whatever the third pass
            // returned.
            var restartsAllowed = 3;
            resumePointt? resumePoint;

            do
            {
                _errorCoordinator.DidReceiveDfuIsDifferentIndication = false;
                resumePoint = await _executor.Initializer.InitializeUpgradeAsync(
                    controlCharacteristic: ControlCharacteristic!,
                    getCurrentDevice: () => _currentDevice,
                    _firmwareMetadata,
                    allowTimedOutRequests: true,
                    explicitTimeout: _defaultResponseWaitTimeOta,
                    cancellationToken: activeToken,
                    backgroundOta: true,
                    allowRecursion: true);

                // Gives UpgradeError events raised during initialization time to set
                // DidReceiveDfuIsDifferentIndication before the flag is read.
                await Task.Delay(TimeSpan.FromSeconds(1), activeToken);

                // abort incomplete update, firmware cleanup
                if (_errorCoordinator.DidReceiveDfuIsDifferentIndication)
                {
                    _log.Info("Device indicated upgrade in progress for another dfuId. Calling Aborting and restarting");

                    await _executor.Aborter.AbortOngoingUpgradeAsync(ControlCharacteristic!, activeToken);
                }
                restartsAllowed--;
            } while (_errorCoordinator.DidReceiveDfuIsDifferentIndication && restartsAllowed > 0 && resumePoint == null);

            // Also reached when the third pass returned a resume point, because the counter is
            // decremented on every pass.
            if (restartsAllowed <= 0)
            {
                _log.Warn("Too many abort loops detected, cancelling");

                await _executor.Aborter.AbortOngoingUpgradeAsync(ControlCharacteristic!, activeToken);
                throw new BaldwinFirmwareUpgradeException("Too many abort loops detected");
            }

            if (resumePoint is null)
            {
                _log.Warn("Could not retrieve a resume point");
                throw new BaldwinFirmwareUpgradeException("Could not retrieve a resume point");
            }

            // Tells the error coordinator that the session handshake is done before data transfer
            // starts.
            _errorCoordinator.IsInitDone = true;

            // transfer since device has reported no data
            if (resumePoint == resumePointt.Start)
            {
                // An empty list, which occurs when no partition needs updating and forcing is off,
                // ends the phase as Completed with nothing sent.
                var partitions = await QueryProductForPartitionsToUpdateAsync(_firmwareMetadata, activeToken);
                if (partitions.Count == 0)
                {
                    _log.Warn("No partitions are eligible for update, so this update can effective stop");
                    SetProgress(PortableSoftwareUpdateStatesEnum.Completed);
                    return;
                }

                // transfer all partitions
                const int MaxProgressForTransferPesTask = 90;
                // The 10 and 90 bounds only set the per-partition step; Progress itself comes from
                // UpdateTimeCalculator in SetProgress.
                await TransferPartitions(_firmwareMetadata, partitions, 10, MaxProgressForTransferPesTask, activeToken);

                // TransferComplete is set only after the device reports validation success.
                await WaitForDeviceCopyToComplete(activeToken);

                SetProgress(PortableSoftwareUpdateStatesEnum.TransferComplete);
            }
            else
            {
                throw new BaldwinFirmwareUpgradeException($"Expected resume start but resume point was {resumePoint}");
            }
        }
        catch (Exception e)
        {
            SetProgress(PortableSoftwareUpdateStatesEnum.Error);
            _log.Warn(e, $"Failed while transfering software update {_firmwareMetadata.Version} in background. Error message is {e.Message}");
            throw new BaldwinFirmwareUpgradeException("Failed while performing upgrade", e);
        }
    }

    /// <summary>
    /// Uses the control characteristic of the current device; the caller's token is used directly,
    /// not linked to the error coordinator.
    /// </summary>
    public Task<bool> AbortOngoingUpgradeAsync(CancellationToken activeToken)
    {
        return _executor.Aborter.AbortOngoingUpgradeAsync(ControlCharacteristic!, activeToken);
    }

    /// <summary>
    /// Phase two: opens the session with the same retry loop as the transfer. For preValidation or
    /// preReboot it waits for validation, reboots and reconnects; for postReboot it skips that. In
    /// both cases it then opens the session again, requires postReboot and commits.
    /// </summary>
    public async Task InstallUpdateAsync(CancellationToken token)
    {
        _log.Info($"Start installation for version: {_firmwareMetadata.Version} with release date: {_firmwareMetadata.ReleaseDate}, " +
            $"dfuId: {_firmwareMetadata.DfuId}");
        var localCts = new CancellationTokenSource();
        token.Register(localCts.Cancel);
        _errorCoordinator.SetCancellationTokenSource(localCts);
        try
        {
            var activeToken = localCts.Token;
            var restartsAllowed = 3;
            resumePointt? resumePoint;

            do
            {
                _log.Info("Starting upgrade initialization");
                _errorCoordinator.DidReceiveDfuIsDifferentIndication = false;
                resumePoint = await _executor.Initializer.InitializeUpgradeAsync(
                    controlCharacteristic: ControlCharacteristic!,
                    getCurrentDevice: () => _currentDevice,
                    _firmwareMetadata,
                    allowTimedOutRequests: true,
                    explicitTimeout: _defaultResponseWaitTimeOta,
                    cancellationToken: activeToken,
                    backgroundOta: true,
                    allowRecursion: true);
                if (resumePoint != null)
                {
                    _log.Info($"Finished upgrade initialization, resume point is {resumePoint}");
                }

                // Same pause as in the transfer phase, so a different-dfuId indication can arrive
                // before the flag is checked.
                await Task.Delay(TimeSpan.FromSeconds(1), activeToken);

                if (_errorCoordinator.DidReceiveDfuIsDifferentIndication)
                {
                    _log.Info("Device indicated upgrade in progress for another dfuId. Calling Aborting and restarting");

                    await _executor.Aborter.AbortOngoingUpgradeAsync(ControlCharacteristic!, activeToken);
                }
                // abort incomplete update if needed
                restartsAllowed--;
            } while (_errorCoordinator.DidReceiveDfuIsDifferentIndication && restartsAllowed > 0 && resumePoint == null);

            if (restartsAllowed <= 0)
            {
                _log.Warn("Too many abort loops detected, cancelling");

                await _executor.Aborter.AbortOngoingUpgradeAsync(ControlCharacteristic!, activeToken);
                throw new BaldwinFirmwareUpgradeException("Too many abort loops detected");
            }

            if (resumePoint is null)
            {
                _log.Warn("Could not retrieve a resume point");
                throw new BaldwinFirmwareUpgradeException("Could not retrieve a resume point");
            }

            _errorCoordinator.IsInitDone = true;
            _log.Info("Upgrade initialization done");

            // A postReboot resume point means the reboot already happened, for example after an
            // interrupted install, so execution falls through to the post-reboot initialization.
            if (resumePoint is resumePointt.preValidation or resumePointt.preReboot)
            {
                await WaitForDeviceCopyToComplete(activeToken);
                // The flag is cleared only if the reboot and reconnect succeed; on an exception it
                // stays true.
                _errorCoordinator.IsRebooting = true;
                await RequestRebootInfoDfuBankAndReconnect(activeToken);
                _errorCoordinator.IsRebooting = false;
                // This pause is not tied to the token, so cancellation during it is only seen by
                // the next awaited call.
                await Task.Delay(500);
            }
            else if (resumePoint != resumePointt.postReboot)
            {
                if (resumePoint == resumePointt.Error)
                {
                    throw new BaldwinFirmwareUpgradeException($@"Resumepoint indicated an error: {resumePoint}, so halting the upgrade process");
                }

                throw new BaldwinFirmwareUpgradeException($"Unexpected resumepoint returned: {resumePoint} while performing installation, so halting the upgrade process");
            }

            _log.Info("Starting initialization after reboot");
            // Initialization on the reconnected device; here timed-out requests are not allowed,
            // unlike the first pass.
            var currentResumePoint = await _executor.Initializer.InitializeUpgradeAsync(
                controlCharacteristic: ControlCharacteristic!,
                getCurrentDevice: () => _currentDevice,
                _firmwareMetadata,
                allowTimedOutRequests: false,
                explicitTimeout: _defaultResponseWaitTimeOta,
                cancellationToken: activeToken,
                backgroundOta: true,
                allowRecursion: true);
            _log.Info($"Initialization after reboot finished with resume point - {currentResumePoint}");

            if (currentResumePoint != resumePointt.postReboot)
            {
                throw new BaldwinFirmwareUpgradeException($"Querying init status after reboot is expected to return the postReboot resume point, but returned: {currentResumePoint}");
            }

            // Set before the commit and never cleared in this class.
            _errorCoordinator.IsCommitting = true;
            _log.Info("Commiting DFU bank");
            await CommitDfuBank(activeToken);

            SetProgress(PortableSoftwareUpdateStatesEnum.Completed);
            _log.Info("Upgrade completed successfully");
        }
        catch (Exception e)
        {
            SetProgress(PortableSoftwareUpdateStatesEnum.Error);
            _log.Warn(e, $"Failed while installing software update {_firmwareMetadata.Version} in background. Error message is {e.Message}");
            throw new BaldwinFirmwareUpgradeException("Failed while performing upgrade", e);
        }
    }

    /// <summary>
    /// Asks the device, one partition at a time, whether it needs the target version. It retries
    /// timeouts and adds a partition when the device says so, or when forcing is on and the call is
    /// not for validation. Forcing comes from the AB toggle or the metadata's Force flag.
    /// </summary>
    private async Task<List<Partition>> QueryProductForPartitionsToUpdateAsync(ISyrotecFirmwareMetadata firmwareMetadata,
                                                                                      CancellationToken cancellationToken,
                                                                                      bool isForValidation = false)
    {
        _log.Info("Checking for status on partitions, " + (isForValidation ? "for validating update" : "for determining upgrade partitions"));

        var control = ControlCharacteristic;
        var forceUpdatePartition = _abToggleManager.AlwaysUpdateAllBaldwinPartitions.IsOn || firmwareMetadata.Force;
        var partitionsToUpgrade = new List<Partition>();
        foreach (var partition in firmwareMetadata.GetAllPartitions())
        {
            var response = await _firmwareUpdateApi.GetUpgradeRequiredAsync(control!, partition, firmwareMetadata.Version, cancellationToken);
            if (response.Status == BaldwinResponseStatus.Timeout)
            {
                // Up to two extra calls after a first timeout: the second call leaves tryAgain at
                // 1, a third leaves 0; if that still times out, GetDataOrThrowException below
                // throws for the timeout.
                var tryAgain = 2;
                do
                {
                    response = await _firmwareUpdateApi.GetUpgradeRequiredAsync(control!, partition, firmwareMetadata.Version, cancellationToken);
                    tryAgain--;
                } while (response.Status == BaldwinResponseStatus.Timeout && tryAgain > 0);
            }

            var upgradePartToUpgradeRspt = response.GetDataOrThrowException();
            _log.Info($"PartitionUpgrade check for {partition}, upgradeRequired={upgradePartToUpgradeRspt.upgradeRequired}");
            if (upgradePartToUpgradeRspt.upgradeRequired || (forceUpdatePartition && !isForValidation))
            {
                partitionsToUpgrade.Add(partition);
            }
        }

        _log.Info("Determined partitions to upgrade: [" + string.Join(", ", partitionsToUpgrade) + "]");
        return partitionsToUpgrade;
    }

    /// <summary>
    /// Sends every partition to the device: it starts each partition's transfer, then loops over
    /// getting the device offset, sending the next cluster and recording speed and progress.
    /// Afterwards it signals that no more partitions follow.
    /// </summary>
    private async Task TransferPartitions(ISyrotecFirmwareMetadata firmwareMetadata, IReadOnlyCollection<Partition> partitionsToUpdate,
                                         int startProgress, int endProgress, CancellationToken cancellationToken)
    {
        var dataCharacteristic = DataCharacteristic;
        var control = ControlCharacteristic;
        IBleDataSender dataSender = _dataSenderFactory(dataCharacteristic?.GetCharacteristic()!);

        Func<bool> isConnected = () => _productConnector.ConnectedBleProduct?.DeviceState == DeviceConnectionState.Connected;

        // Missing characteristics only log and return without throwing, so the caller goes on to
        // wait for validation.
        if (dataCharacteristic == null || control == null)
        {
            _log.Error("Failed getting characteristics for software update");
            return;
        }

        // Ordered by partition type with CustomPartitionComparer, so the device receives
        // partitions in a fixed order regardless of metadata order.
        var orderedPartitions = partitionsToUpdate.OrderBy(x => x.Type, new CustomPartitionComparer());

        SetProgress(PortableSoftwareUpdateStatesEnum.TransferInProgress);

        // With start 10, end 90 and four partitions each partition adds 20; an empty list gives 0
        // so there is no division by zero.
        var progressPerPartition = partitionsToUpdate.Count == 0 ? 0 : (double)(endProgress - startProgress) / partitionsToUpdate.Count;
        // Total bytes across all partitions, so UpdateTimeCalculator's progress and estimates
        // cover the whole upgrade rather than one partition.
        UpdateTimeCalculator.TotalBytesToTransfer = partitionsToUpdate.Sum(p => p.Length);
        UpdateTimeCalculator.ResetData();
        _partitionsLeft = partitionsToUpdate.Count;

        double currentProgress = startProgress;
        var isFirstPartition = true;
        _stopwatch.Start();
        _bytesTransferred = 0;
        _lastEstimationUpdate = DateTime.UtcNow;
        foreach (var partition in orderedPartitions)
        {
            var partitionStartTime = DateTime.UtcNow;
            // The first partition is opened by the session initialization; each later one must
            // first be announced with UpgradeAdditionalPartAsync(true). The loop ends with a final
            // call using false.
            if (isFirstPartition)
            {
                isFirstPartition = false;
            }
            else
            {
                var firstStartTransfer = await _firmwareUpdateApi.UpgradeAdditionalPartAsync(control, true, cancellationToken);
                firstStartTransfer.GetDataOrThrowException();
            }

            // Starting a partition may take long on the device, hence the 50-second timeout; a
            // failed response throws.
            var startTransfer = await _firmwareUpdateApi.GetUpgradeStartTransferAsync(control!, partition, TimeSpan.FromSeconds(50), cancellationToken);
            _ = startTransfer.GetDataOrThrowException();

            _partitionsLeft -= 1;
            var partitionBytes = firmwareMetadata.GetPartitionBytes(partition);
            // The sink cuts the partition bytes into packages of at most _mtuSize bytes and groups
            // them into clusters.
            var transferSink = new SyrotecDataTransferSink(partitionBytes, _mtuSize, 4);

            int clusterCount = 0;
            // Repeats until the sink is complete or the token is cancelled; on cancellation the
            // loop just exits and TransferDone is still sent for the partition.
            while (!cancellationToken.IsCancellationRequested)
            {
                var startTime = DateTime.UtcNow;

                // The device's current offset and window decide where the next cluster starts, so
                // any data the device did not take is sent again.
                var (offset, window) = await _executor.OffsetGetter.GetOffsetAsync(ControlCharacteristic!, CurrentOffsetForCurrentPartition, _currentDevice!, cancellationToken);
                _log.Debug(() => $@"Received offset: {offset}");
                transferSink.RegisterOffset(offset, window);

                var cluster = transferSink.GetNextDataPackageCluster(clusterCount++);
                _log.Debug(() => $"{partition.Type}: Sending cluster({cluster})");
                foreach (var package in cluster.Packages)
                {
                    // Each write runs on the main thread and is awaited before the next one, so
                    // packages leave in order; isConnected lets the sender stop waiting for
                    // backpressure once the device is gone.
                    await UiContext.InvokeOnMainThreadAsync(async () => await dataSender.WriteWithBackpressureAsync(package.PackagePayload, cancellationToken, isConnected)).ConfigureAwait(false);
                }

                _log.Debug(() => $"{_currentDevice}: {partition.Type}: Cluster #{cluster.ClusterNumber}, partition:{transferSink.PercentageDone:0.00}%, offsets: {offset}, transfer speed: {UpdateTimeCalculator.TransferSpeed:0.0}byte/s");

                _bytesTransferred += cluster.NumberOfBytes;
                _log.Info($@"_currentOffset is: {CurrentOffsetForCurrentPartition}. Setting to GetOffset: {offset}");
                // The base class offset that SetProgress reads; it follows the device-reported
                // offset, not the number of bytes sent.
                CurrentOffsetForCurrentPartition = offset;

                // Despite its name this holds the cluster's payload byte count; together with the
                // cluster's elapsed milliseconds it forms one speed sample.
                var transferredInMilliseconds = cluster.Packages?.Sum(x => x.PackagePayload.Length) ?? 0;
                UpdateTimeCalculator.AddNewSpeedObservation(transferredInMilliseconds, (int)(DateTime.UtcNow - startTime).TotalMilliseconds);

                SetProgress(PortableSoftwareUpdateStatesEnum.TransferInProgress);
                _log.Debug(() => $"{partition.Type}: Cluster #{cluster.ClusterNumber}, progress:{transferSink.PercentageDone:0.00}%, offsets: {offset}, current speed: {UpdateTimeCalculator.TransferSpeed} byte/s");

                // On completion the partition's final offset is added to the running downloaded
                // total and the offset is reset to 0, so progress for the next partition does not
                // count these bytes twice.
                if (transferSink.IsComplete)
                {
                    UpdateTimeCalculator.FirmwareDownloaded += CurrentOffsetForCurrentPartition;
                    CurrentOffsetForCurrentPartition = 0;
                    _log.Info($"Transfer completed, Offset: {transferSink.CurrentOffset}");
                    break;
                }
            }

            currentProgress += progressPerPartition;
            // The device's transfer statistics are only logged; the result is not checked.
            var transferDone = await _firmwareUpdateApi.TransferDoneAsync(control, TimeSpan.FromSeconds(5), cancellationToken);
            var duration = DateTime.UtcNow.Subtract(partitionStartTime);
            _log.Info($"Transfer result from device: {transferDone.timeMs}ms, {transferDone.numPackets} packages, {transferDone.numBytes} bytes, {transferDone.numOutOfSync} out of sync");
            _log.Info($"PartitionSummary, data+commands: {partition.Type} => {duration.TotalSeconds:0}s, {UpdateTimeCalculator.FirmwareDownloaded} bytes");
        }

        SetProgress(PortableSoftwareUpdateStatesEnum.TransferInProgress);

        _log.Info("All data transfers are complete, sending last signal with more=false");
        _stopwatch.Stop();
        // more=false tells the device that no more partitions follow this one.
        await _firmwareUpdateApi.UpgradeAdditionalPartAsync(control, false, cancellationToken);
    }

    /// <summary>
    /// Polls the device's validation status every 500 ms. Success returns, failure aborts the
    /// session and throws, and any other status throws. If the token is already cancelled when the
    /// loop condition is checked, the method returns without throwing.
    /// </summary>
    private async Task WaitForDeviceCopyToComplete(CancellationToken cancellationToken)
    {
        var control = ControlCharacteristic;
        _log.Info("Waiting for copy/validation is completed in device");
        while (!cancellationToken.IsCancellationRequested)
        {
            var response = await _firmwareUpdateApi.GetUpgradeValidationDoneAsync(control!, cancellationToken);
            var validationStatus = response.GetDataOrThrowException();

            switch (validationStatus.Status)
            {
                case upgradeStatust.UpgradeSuccess:
                    _log.Info("Validation done was success");
                    return;
                case upgradeStatust.UpgradeFailure:
                    _log.Info($"upgradeStatust.UpgradeFailure {validationStatus.Error}");
                    await _executor.Aborter.AbortOngoingUpgradeAsync(control!, cancellationToken);
                    throw new BaldwinFirmwareUpgradeException($"Failed software upgrade, validation returned unknown state: {validationStatus.Status} {validationStatus.Error}");
                case upgradeStatust.UpgradeWait:
                    _log.Info("Validation not ready yet, waiting");
                    await Task.Delay(500, cancellationToken);
                    break;
                default:
                    throw new BaldwinFirmwareUpgradeException($"Failed software upgrade, validation returned unknown state: {response.Status}");
            }
        }
    }

    /// <summary>
    /// Reboots the device into the new bank and then waits for it to come back. It drops the
    /// connection, waits, reconnects with retries, and then waits until the connection subscription
    /// provides a device. It throws BaldwinFirmwareUpgradeReconnectionException if none appears.
    /// </summary>
    private async Task RequestRebootInfoDfuBankAndReconnect(CancellationToken cancellationToken)
    {
        var control = ControlCharacteristic;

        SetProgress(PortableSoftwareUpdateStatesEnum.ReadyForDisconnect);

        _log.Info("Rebooting device...");
        var rebootTriggered = await _firmwareUpdateApi.UpgradeApplyAndRebootAsync(control!, cancellationToken);
        _log.Info($"Reboot command issued ({rebootTriggered}), now waiting and then attempting to reconnect the device");

        // Gives the device a moment to act on the reboot command before the app drops the
        // connection; this wait is not cancellable.
        await Task.Delay(TimeSpan.FromSeconds(2));

        SetProgress(PortableSoftwareUpdateStatesEnum.Installing);

        _productConnector.Disconnect(ref cancellationToken, force: true);
        _log.Info("Disconnect called");
        // Waits 35 s for the product type matching ApolloPrototypeProductType and 15 s otherwise
        // before trying to reconnect.
        await Task.Delay((int)_baldwinProductType == ApolloPrototypeProductType ? TimeSpan.FromSeconds(35) : TimeSpan.FromSeconds(15), cancellationToken);

        _log.Info("Attempting to reconnect after reboot");
        var timeOut = (int)_baldwinProductType == ApolloPrototypeProductType ? PortableAudioConnectionTimeouts.ConnectionTimeOut35Seconds : PortableAudioConnectionTimeouts.ConnectionTimeOut25Seconds;
        // The do-while with a post-decrement runs three attempts: counter 2, then 1, then 0, where
        // `0 > 0` ends the loop.
        var connectionRetries = 2;
        var connected = false;
        do
        {
            // Each connect attempt gets a default token, so cancelling the upgrade does not stop a
            // reconnect in progress.
            var connectToken = default(CancellationToken);
            connected = await _productConnector.Connect(ref connectToken).WaitWithTimeoutAsync(x => x, timeOut);
            if (connected)
            {
                break;
            }
        } while (connectionRetries-- > 0);

        // A failed reconnect only logs here; the HasConnectedDevice wait below decides whether to
        // throw.
        if (!connected)
        {
            _log.Warn("Could not reconnect after reboot");
        }

        // Up to ten checks two seconds apart, about 20 s, for the connection subscription to set
        // _currentDevice.
        var waitCount = 10;

        while (!HasConnectedDevice && waitCount-- > 0)
        {
            await Task.Delay(TimeSpan.FromSeconds(2), cancellationToken);
        }

        if (!HasConnectedDevice)
        {
            throw new BaldwinFirmwareUpgradeReconnectionException("Did not receive a connected device after reboot");
        }

        _log.Info("Device reconnected again");
    }

    /// <summary>
    /// Makes the new bank permanent; a response other than success throws.
    /// </summary>
    private async Task CommitDfuBank(CancellationToken cancellationToken)
    {
        var control = ControlCharacteristic;
        _log.Warn("Committing DFU bank now");

        var response = await _firmwareUpdateApi.UpgradeCommitAsync(control!, _defaultResponseWaitTimeOta, cancellationToken);
        response.ThrowExceptionOnNonSuccess();
        return;
    }

    /// <summary>
    /// Records the state, computes progress from the current offset, and updates the remaining-time
    /// estimate when at least 10 s have passed, when the new value is lower, or when the current
    /// value is -1. Example: showing 120 s, a value of 130 s four seconds later is ignored, while
    /// 110 s is taken at once.
    /// </summary>
    private void SetProgress(PortableSoftwareUpdateStatesEnum state)
    {
        if (state != State)
        {
            _log.Info($"New software update state: {state}");
        }

        State = state;

        Progress = UpdateTimeCalculator.CalculateProgress(CurrentOffsetForCurrentPartition);

        var estimatedRemainingTimeInSec = UpdateTimeCalculator.GetTimeEstimation(CurrentOffsetForCurrentPartition);
        var hasEstimationChangedForBetter = estimatedRemainingTimeInSec < EstimatedRemainingTimeInSec;
        var isFirstPartition = EstimatedRemainingTimeInSec == -1;

        if (DateTime.UtcNow.Subtract(_lastEstimationUpdate) >= _timeEstimationUpdateInterval || hasEstimationChangedForBetter || isFirstPartition)
        {
            EstimatedRemainingTimeInSec = estimatedRemainingTimeInSec;
            _lastEstimationUpdate = DateTime.UtcNow;
        }

        SetDebuggingInfo(_ownerName);

        // Raised after every call, even when the state did not change, so listeners also get
        // progress updates.
        StateChanged?.Invoke(this, EventArgs.Empty);
    }
}
