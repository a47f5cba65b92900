/*
 * Runs one firmware update of a connected BLE product: initialize, then from the resume point the
 * device reports, optionally query and transfer partitions, wait for the device copy and an
 * optional proceed signal, reboot and reconnect, re-initialize, confirm no partition still needs
 * updating, and commit. Requests to the control characteristic go through a FirmwareUpdateApi
 * built on the messenger hub, and a CoordinatorExecutor built on that API supplies the
 * initializer, aborter, offset getter and validity checker. The connection subscription keeps
 * _currentDevice pointing at the connected product, so each characteristic lookup targets the
 * current device. ErrorCoordinator flags tell its error handler which phase is running.
 * SetProgress folds the timing calculator's estimate into the public state and raises
 * StateChanged. Any failure other than cancellation aborts the upgrade on the device and is
 * rethrown wrapped.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Threading;
using System.Threading.Tasks;
using OneApp.Syrotec.Ble;
using OneApp.Syrotec.Ble.Protocol;
using OneApp.Syrotec.Interfaces.Ble;
using OneApp.Syrotec.Managers.DFU;
using OneApp.Syrotec.Managers.DFU.FirmwareCoordinator;
using OneApp.Syrotec.Models.SoftwareUpdate;
using OneApp.Syrotec.Utilities;
using OneApp.Core.Interfaces.DFU;
using OneApp.Core.Interfaces.Managers.ABToggles;
using OneApp.Core.Interfaces.Services;
using OneApp.Core.Models.Ble;
using OneApp.Core.Models.Messaging;
using OneApp.Core.Models.Networking;
using OneApp.Core.Models.Product;
using OneApp.Utilities;
using OneApp.Utilities.Extensions;
using OneApp.Logging;
using OneApp.SharedPlatforms.Extensions;
using OneApp.SharedPortableAudio;
using OneApp.SharedPortableAudio.Factories;
using OneApp.SharedPortableAudio.Interfaces.Connection;
using OneApp.SharedPortableAudio.Models.SoftwareUpdate;
using OneApp.Utilities.Threading;
using ICharacteristic = Plugin.BLE.Abstractions.Contracts.ICharacteristic;

namespace OneApp.Syrotec.DFU
{
    /// <summary>
    /// One instance serves one upgrade run, because its proceed-signal completion source can only
    /// be completed once.
    /// </summary>
    public class FirmwareUpgradeCoordinator : FirmwareUpgradeCoordinatorBase, IDisposable
    {
        /// <summary>
        /// Seconds reserved in the time estimate for the final commit; added once in the
        /// constructor.
        /// </summary>
        private const int CommitDfuTimeInSec = 35;
        /// <summary>
        /// Seconds reserved per partition for its start handshake, e.g. 3 partitions add 75 s, and
        /// each acknowledged start removes 25 s again.
        /// </summary>
        private const int PartitionStartTimeInSec = 25;
        /// <summary>
        /// Response timeout used for both initialization calls and the commit.
        /// </summary>
        private readonly TimeSpan _defaultResponseWaitTimeOta = TimeSpan.FromSeconds(30);
        private readonly string _ownerName;
        private readonly ILogger _log;
        private readonly IPortableProductConnector _productConnector;
        private readonly ISyrotecFirmwareMetadata _firmwareMetadata;
        private readonly IABToggleManager _abToggleManager;
        /// <summary>
        /// Receives UpgradeError events from whichever device is current, and is given the inner
        /// cancellation source at the start of a run so it can cancel the run.
        /// </summary>
        private readonly ErrorCoordinator _errorCoordinator = new ErrorCoordinator();
        private readonly int _mtuSize;
        private readonly IDisposable _connectionDisposable;
        /// <summary>
        /// Messenger hub tokens collected here are removed in Dispose; the abort test subscription
        /// is added once per run.
        /// </summary>
        private readonly IList<TinyMessageSubscriptionToken> _subscriptions = [];
        private readonly ITinyMessengerHub _messengerHub;
        private readonly CoordinatorExecutor _executor;
        /// <summary>
        /// Completed by the first ProceedWithRebootMessage; TrySetResult makes later messages
        /// no-ops, so the first answer holds for this instance's lifetime, even if it arrives
        /// before anyone waits.
        /// </summary>
        private readonly TaskCompletionSource<bool> _proceedSignalCompletionSource = new();

        /// <summary>
        /// Replaced on every connection change and set to null while disconnected.
        /// </summary>
        private IBaldwinUpgradeDevice _currentDevice;
        /// <summary>
        /// Partitions whose start handshake has not yet been acknowledged in the current transfer.
        /// </summary>
        private int _partitionsLeft = 0;

        private readonly Func<ICharacteristic, IBleDataSender> _dataSenderFactory;
        private readonly Api.FirmwareUpdateApi _firmwareUpdateApi;

        internal FirmwareUpgradeCoordinator(
            IBaldwinUpgradeDevice upgradeDevice,
            IPortableProductConnector productConnector,
            ISyrotecFirmwareMetadata firmwareMetadata,
            IABToggleManager abToggleManager,
            int mtuSize,
            bool isSyrotec,
            ITinyMessengerHub messengerHub,
            Func<ICharacteristic, IBleDataSender> dataSenderFactory,
            string ownerName = "")
        {
            _productConnector = productConnector;
            _firmwareMetadata = firmwareMetadata;
            _abToggleManager = abToggleManager;
            _messengerHub = messengerHub;
            _ownerName = ownerName;

            // The lambda is evaluated on each use, so the API sees the live connection state
            // rather than the state at construction time.
            _firmwareUpdateApi = new Api.FirmwareUpdateApi(_messengerHub, () => _productConnector.ConnectedBleProduct?.DeviceState == DeviceConnectionState.Connected);
            
            _executor = new CoordinatorExecutor(_firmwareUpdateApi, ownerName);
            
            _log = LoggerFactory.CreateLogger($"{nameof(FirmwareUpgradeCoordinator)}[{ownerName}]");
            // The requested MTU passes through MtuSizeHandler first, and the resulting value sizes
            // every data package.
            _mtuSize = MtuSizeHandler.GetMaxOtaMtuValue(mtuSize, isSyrotec);
            _dataSenderFactory = dataSenderFactory ?? throw new ArgumentNullException(nameof(dataSenderFactory));
            _currentDevice = upgradeDevice;

            DeveloperProgressInfo.VersionToUpdateTo = firmwareMetadata.Version ?? string.Empty;

            // Uses += so the commit time is added on top of whatever extra time the calculator
            // already holds.
            UpdateTimeCalculator.AdditionalTimeNeededForCompletion += CommitDfuTimeInSec;
            SubscribeToProceedSignal();

            // On connect, the error handler is detached from the old device before the new product
            // is taken, so it is never attached twice. The device passed to the constructor gets
            // the handler only after a connected notification arrives.
            _connectionDisposable = _productConnector.ListenForConnectionChanges()
                .GuardedSubscribe(connected =>
                {
                    if (connected)
                    {
                        if (_currentDevice != null)
                        {
                            _currentDevice.UpgradeError -= _errorCoordinator.HandleUpgradeError;
                        }
                        // The cast yields null when the connected product is not an
                        // IBaldwinUpgradeDevice, which leaves the coordinator with no current
                        // device.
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
                        _currentDevice = null;
                        _log.Info($"{_currentDevice}: Product Connection change to disconnected, resetting current product to null");
                    }
                });
        }

        public event EventHandler StateChanged;

        /// <summary>
        /// -1 means no estimate yet; SetProgress always replaces -1 with the first computed value.
        /// </summary>
        public int EstimatedRemainingTimeInSec { get; private set; } = -1;

        public double TransferringProgress { get; private set; }

        public PortableSoftwareUpdateStatesEnum State { get; private set; }

        /// <summary>
        /// Reads the connector directly, not _currentDevice, so it reflects the BLE state even
        /// before the connection subscription has run.
        /// </summary>
        private bool HasConnectedDevice => _productConnector.ConnectedBleProduct?.DeviceState == DeviceConnectionState.Connected;

        /// <summary>
        /// Re-resolved from the current device on every access, so code that reads it after a
        /// reconnect gets the new device's characteristic; it returns null, with a warning logged,
        /// when there is no device.
        /// </summary>
        private BaldwinControlCharacteristic ControlCharacteristic
        {
            get
            {
                var controlCharacteristic = _currentDevice?.GetControlCharacteristic();
                if (controlCharacteristic == null)
                {
                    _log.Warn($"{_currentDevice}: No control characteristic is available. {nameof(HasConnectedDevice)}={HasConnectedDevice}");
                }

                return controlCharacteristic;
            }
        }
        
        /// <summary>
        /// Resolved the same way as the control characteristic, and used only to create the data
        /// sender at the start of a transfer.
        /// </summary>
        private BaldwinDataCharacteristic DataCharacteristic
        {
            get
            {
                var dataCharacteristic = _currentDevice?.GetDataCharacteristic();
                if (dataCharacteristic == null)
                {
                    _log.Warn($"{_currentDevice}: No data characteristic is available. {nameof(HasConnectedDevice)}={HasConnectedDevice}");
                }

                return dataCharacteristic;
            }
        }

        /// <summary>
        /// Disposes the firmware metadata and the connection listener, and unsubscribes every
        /// messenger token, including the proceed-signal subscription.
        /// </summary>
        public void Dispose()
        {
            _log.Info("Disposing");
            _firmwareMetadata.Dispose();
            _connectionDisposable.Dispose();
            foreach (var sub in _subscriptions)
            {
                _messengerHub.Unsubscribe(sub);
            }

            _subscriptions.Clear();
        }

        /// <summary>
        /// The caller's token is forwarded into an inner source that ErrorCoordinator can also
        /// cancel, so the device error handler can stop the run. The phase flags on
        /// ErrorCoordinator are set just around the steps they describe.
        /// </summary>
        public async Task ExecuteUpgradeProcessAsync(CancellationToken cancellationToken)
        {
            DeveloperProgressInfo.IsWaitingForSignalToProceedReboot = false;
            DeveloperProgressInfo.EndedTransferringTimestamp = DateTime.MinValue;
            DeveloperProgressInfo.StartedTransferringTimestamp = DateTime.MinValue;

            _log.Info($"{_currentDevice}: Start performing upgrade sequence for metadata: {_firmwareMetadata.Version} with release date: {_firmwareMetadata.ReleaseDate}, dfuId: {_firmwareMetadata.DfuId}");
            
            DeveloperProgressInfo.LatestState = "Starting";
            SetProgress(PortableSoftwareUpdateStatesEnum.Downloading);

            var innerCancellationTokenSource = new CancellationTokenSource();
            // Cancelling the caller's token cancels the inner source, but cancelling the inner one
            // does not affect the caller's token.
            cancellationToken.Register(() =>
            {
                innerCancellationTokenSource.Cancel();
            });
            _errorCoordinator.SetCancellationTokenSource(innerCancellationTokenSource);
            var activeToken = innerCancellationTokenSource.Token;
            try
            {
                // Caps the init/abort cycle at three passes.
                var restartsAllowed = 3;
                // A tester message can abort mid-run; it sets the state to Aborting and sends an
                // abort using the active token.
                _subscriptions.Add(_messengerHub.Subscribe<AbortSoftwareUpdateMessage_TestersOnly>(async _ =>
                {
                    DeveloperProgressInfo.LatestState = "Aborting";
                    SetProgress(PortableSoftwareUpdateStatesEnum.Aborting);
                    await _executor.Aborter.AbortOngoingUpgradeAsync(ControlCharacteristic, activeToken);
                }));

                resumePointt? resumePoint;
                // Each pass initializes, waits a second so a different-dfuId indication can reach
                // ErrorCoordinator, and aborts if one arrived. The loop repeats only while an
                // indication arrived and no resume point came back. A third pass leaves
                // restartsAllowed at 0, so the check below throws after three passes.
                do
                {
                    _log.Info($"Update initialization started");
                    // Cleared before each pass so only an indication raised by this initialization
                    // counts.
                    _errorCoordinator.DidReceiveDfuIsDifferentIndication = false;
                    DeveloperProgressInfo.LatestState = "Initializing";
                    resumePoint = await _executor.Initializer.InitializeUpgradeAsync(
                        ControlCharacteristic, 
                        () => _currentDevice, 
                        _firmwareMetadata, 
                        true, 
                        _defaultResponseWaitTimeOta, 
                        activeToken
                    );
                    _log.Info($"Update initialized");
                    await Task.Delay(TimeSpan.FromSeconds(1), activeToken);
                    if (_errorCoordinator.DidReceiveDfuIsDifferentIndication)
                    {
                        _log.Info($"{_currentDevice}: Device indicated upgrade in progress for another dfuId. Calling Aborting and restarting");
                        await _executor.Aborter.AbortOngoingUpgradeAsync(ControlCharacteristic, activeToken);
                    }
                    restartsAllowed--;
                } while(_errorCoordinator.DidReceiveDfuIsDifferentIndication && restartsAllowed > 0 && resumePoint == null);

                if (restartsAllowed <= 0)
                {
                    _log.Warn($"{_currentDevice}: Too many abort loops detected, cancelling");
                    throw new BaldwinFirmwareUpgradeException("Too many abort loops detected");
                }

                if (resumePoint == null)
                {
                    _log.Warn($"{_currentDevice}: Could not retrieve a resume point");
                    throw new BaldwinFirmwareUpgradeException("Could not retrieve a resume point");
                }

                // From here on ErrorCoordinator treats device errors as happening after
                // initialization.
                _errorCoordinator.IsInitDone = true;
                SetProgress(PortableSoftwareUpdateStatesEnum.Downloading);
                
                // Start runs the full path. preValidation and preReboot resume after the transfer,
                // and postReboot jumps straight to re-initialization. Error and any other value
                // throw, which triggers the abort in the catch block.
                switch (resumePoint)
                {
                    case resumePointt.Start:
                    {
                        var partitionsToUpdate = await QueryProductForPartitionsToUpdateAsync(_firmwareMetadata, activeToken, false);
                        // An empty list means nothing to flash: the validation-completed message
                        // is published and the run returns without reboot or commit.
                        if (partitionsToUpdate.Count == 0)
                        {
                            _log.Warn($"{_currentDevice}: No partitions are eligible for update, so this update can effective stop");
                            SetProgress(PortableSoftwareUpdateStatesEnum.Downloading);
                            ProcessUpdatedMessage();
                            return;
                        }

                        // Transfer progress spans 10 to 90, and the copy wait is passed 95.
                        await TransferPartitionsAsync(_firmwareMetadata, partitionsToUpdate, 10, 90, activeToken);
                        await WaitForDeviceCopyToCompleteAsync(activeToken, 95);
                        await WaitForValidationSuccessAsync(activeToken);

                        // IsRebooting covers only the reboot and reconnect call, so a disconnect
                        // there is not treated like a failure elsewhere.
                        _errorCoordinator.IsRebooting = true;
                        await RequestRebootInfoDfuBankAndReconnect(activeToken);
                        _errorCoordinator.IsRebooting = false;
                        break;
                    }
                    case resumePointt.preValidation or resumePointt.preReboot:
                    {
                        await WaitForDeviceCopyToCompleteAsync(activeToken, 70);
                        await WaitForValidationSuccessAsync(activeToken);
                        
                        _errorCoordinator.IsRebooting = true;
                        await RequestRebootInfoDfuBankAndReconnect(activeToken);
                        _errorCoordinator.IsRebooting = false;
                        break;
                    }
                    case resumePointt.postReboot:
                        // We want to proceed now, if we are already in a reboot state
                        break;
                    case resumePointt.Error:
                        throw new BaldwinFirmwareUpgradeException(
                            $"{_currentDevice}: Resumepoint indicated an error: {resumePoint}, so halting the upgrade process");
                    default:
                        throw new BaldwinFirmwareUpgradeException(
                            $"{_currentDevice}: Unexpected resumepoint returned: {resumePoint}, unsure how to handle this, so halting the upgrade process");
                }

                DeveloperProgressInfo.LatestState = "Initialize after reboot";
                _log.Info($"{_currentDevice}: After reboot, ensure upgrade process by init functionality");
                // After the reboot, the device must report postReboot; any other resume point
                // means the new bank was not entered as expected.
                var resumePointAfterReboot = await _executor.Initializer.InitializeUpgradeAsync(
                    ControlCharacteristic, 
                    () => _currentDevice, 
                    _firmwareMetadata, 
                    false, 
                    _defaultResponseWaitTimeOta, 
                    activeToken
                );
                if (resumePointAfterReboot != resumePointt.postReboot)
                {
                    throw new BaldwinFirmwareUpgradeException(
                        $"{_currentDevice}: Querying init status after reboot is expected to return the {resumePointt.postReboot} resume point, but returned: {resumePointAfterReboot}");
                }

                SetProgress(PortableSoftwareUpdateStatesEnum.Downloading);
                // Validation mode ignores the force setting, so only partitions the rebooted
                // device still reports as needing an upgrade are counted; an empty list means the
                // new bank matches the metadata.
                var partitionsNeedingUpdate = await QueryProductForPartitionsToUpdateAsync(_firmwareMetadata, activeToken, true);
                if (partitionsNeedingUpdate.Count == 0)
                {
                    // Marks the commit phase for ErrorCoordinator before the commit request is
                    // sent.
                    _errorCoordinator.IsCommitting = true;
                    _log.Info($"{_currentDevice} is about to commit dfu to the bank.");
                    await CommitDfuBankAsync(activeToken);

                    // Only the newer connector type is given UpdateFinishedSuccessfully; the other
                    // stays in Downloading, as the rest of the run does.
                    if (_productConnector is INewPortableProductConnector)
                    {
                        SetProgress(PortableSoftwareUpdateStatesEnum.UpdateFinishedSuccessfully);
                    }
                    else
                    {
                        Unfinished.Maintenance.
                            TODO("Why the heck do we set it to downloading - it is just legacy or can we introduce this new Completed");
                        SetProgress(PortableSoftwareUpdateStatesEnum.Downloading);
                    }

                    DeveloperProgressInfo.LatestState = "Upgrade completed";
                    _log.Info($"{_currentDevice}: Upgrade completed successfully");
                    return;
                }
                
                Unfinished.DE16.
                    TODO_BEFORE_RELEASE("ask Syrotec: abortUpgrade when this happens");
                // The throw below is caught by the handler that follows, so a mismatch after
                // reboot also ends in an abort request.
                _log.Warn($"{_currentDevice}: Expected all partitions on the newly booted DFU bank to match the upgraded partitions, so no upgradable partitions, but returned: {partitionsNeedingUpdate.Count}");
                throw new BaldwinFirmwareUpgradeException("Failed to upgrade the device, could not validate partitions after DFU reboot. Device should revert to old bank after timeout");
            }
            catch (Exception exc) when (exc is not (TaskCanceledException or OperationCanceledException))
            {
                // Handles every failure except cancellation: it aborts on the device, then sets
                // DidApplyUpdateAndRebootCommand to the opposite of the aborter's result, so a
                // true result clears the flag.
                SetProgress(PortableSoftwareUpdateStatesEnum.Aborting);
                _log.Warn(exc, $"{_currentDevice}: Failed while performing upgrade. Error message is {exc.Message}");
                // The aborter is told whether the apply-and-reboot command was already sent, and
                // it still uses the active token.
                var didApplyAndReboot = await _executor.Aborter.AbortOngoingUpgradeAsync(ControlCharacteristic, activeToken, DidApplyUpdateAndRebootCommand);
                _log.Info($"{_currentDevice}: Result of aborting after failure: {didApplyAndReboot}, {nameof(DidApplyUpdateAndRebootCommand)} is {DidApplyUpdateAndRebootCommand}. " 
                    + $"Resetting {nameof(DidApplyUpdateAndRebootCommand)} to {!didApplyAndReboot} if abort succeeded");
                DidApplyUpdateAndRebootCommand = !didApplyAndReboot;
                throw new BaldwinFirmwareUpgradeException("Failed while performing upgrade", exc);
            }
            catch (Exception exc)
            {
                _log.Warn(exc, $"Some exception were thrown");
                throw;
            }
        }

        /// <summary>
        /// Asks the device about each metadata partition in turn. A partition is selected when the
        /// device says it needs an upgrade, or, outside validation, when the A/B toggle or
        /// metadata.Force forces every partition.
        /// </summary>
        private async Task<List<Partition>> QueryProductForPartitionsToUpdateAsync(ISyrotecFirmwareMetadata firmwareMetadata,
            CancellationToken cancellationToken, bool isForValidation)
        {
            DeveloperProgressInfo.LatestState = "Querying products for partitions";

            _log.Info($"{_currentDevice}: Checking for status on partitions, {(isForValidation ? "for validating update" : "for determining upgrade partitions")}");
            var control = ControlCharacteristic;

            var forceUpdatePartition = _abToggleManager.AlwaysUpdateAllBaldwinPartitions.IsOn || firmwareMetadata.Force;

            var partitionsToUpgrade = new List<Partition>();
            foreach (var partition in firmwareMetadata.GetAllPartitions())
            {
                var upgradeIndt = await _firmwareUpdateApi.GetUpgradeRequiredAsync(control, partition, firmwareMetadata.Version, cancellationToken);
                // A non-success response throws here, which ends the whole query and propagates to
                // the caller.
                var partitionResult = upgradeIndt.GetDataOrThrowException();

                // When the device reports a partially upgraded state, an abort is sent, but the
                // partition is still evaluated normally afterwards.
                if (partitionResult?.Error == upgradeErrort.notFullyUpgraded)
                {
                    await _executor.Aborter.AbortOngoingUpgradeAsync(ControlCharacteristic, cancellationToken);
                }

                _log.Info($"{_currentDevice}: PartitionUpgrade check for {partition}, {nameof(partitionResult.upgradeRequired)}={partitionResult.upgradeRequired}");

                if (partitionResult.upgradeRequired || (forceUpdatePartition && !isForValidation))
                {
                    partitionsToUpgrade.Add(partition);
                }
            }

            _log.Info($"{_currentDevice}: Determined partitions to upgrade: [{string.Join(", ", partitionsToUpgrade)}]");
            return partitionsToUpgrade;
        }

        /// <summary>
        /// Sends the selected partitions one after another over the data characteristic, and waits
        /// for the device to confirm the offset after each cluster.
        /// </summary>
        private async Task TransferPartitionsAsync(ISyrotecFirmwareMetadata firmwareMetadata, IReadOnlyCollection<Partition> partitionsToUpdate, int startProgress, int endProgress, CancellationToken cancellationToken)
        {
            DeveloperProgressInfo.StartedTransferringTimestamp = DateTime.Now;
            var control = ControlCharacteristic;
            var dataCharacteristic = DataCharacteristic;

            var dataSender = _dataSenderFactory(dataCharacteristic.GetCharacteristic());
            // Order comes from CustomPartitionComparer on the partition type; OrderBy is lazy, so
            // the sort runs again for the debug count and for the loop.
            var sortedPartitions = partitionsToUpdate
                .OrderBy(x => x.Type, new CustomPartitionComparer());
            
            SetProgress(PortableSoftwareUpdateStatesEnum.Downloading);
            // Progress share per partition, e.g. 10 to 90 over 4 partitions gives 20 each; 0
            // partitions gives 0 to avoid division by zero.
            var progressPrPartition = partitionsToUpdate.Count == 0 ? 0 : (endProgress - startProgress) / (double)partitionsToUpdate.Count;
            _partitionsLeft = partitionsToUpdate.Count;
            
            // Calculator setup: total bytes across all partitions and 25 s of start overhead per
            // partition are set before ResetData clears the timing data.
            UpdateTimeCalculator.TotalBytesToTransfer = partitionsToUpdate.Sum(p => p.Length);
            UpdateTimeCalculator.AdditionalTimeNeededForCompletion += _partitionsLeft * PartitionStartTimeInSec;
            UpdateTimeCalculator.ResetData();
            var progress = (double)startProgress;
            var isFirstPartition = true;
            // Reset so progress and the first offset request start at zero.
            CurrentOffsetForCurrentPartition = 0;
            _log.Debug(() => $"Partitions count: {sortedPartitions.Count()}");
            foreach (var partition in sortedPartitions)
            {
                var start = DateTime.UtcNow;
                SetProgress(PortableSoftwareUpdateStatesEnum.Downloading);
                // Every partition after the first is announced with more=true; the closing
                // more=false is sent once after the loop.
                if (!isFirstPartition)
                {
                    DeveloperProgressInfo.LatestState = "Signal more data is coming";
                    var moreDataResponse = await _firmwareUpdateApi.UpgradeAdditionalPartAsync(control, true, cancellationToken);
                    moreDataResponse.GetDataOrThrowException();
                }
                else
                {
                    isFirstPartition = false;
                }

                DeveloperProgressInfo.LatestState = "Get upgrade start";
                // Retrieve upgradeStart
                var startTransferResponse = await _firmwareUpdateApi.GetUpgradeStartTransferAsync(control, partition, 
                    TimeSpan.FromSeconds(50), cancellationToken);
                startTransferResponse.GetDataOrThrowException();
                // Counts the partition as started and removes its reserved start time from the
                // estimate.
                _partitionsLeft--;
                UpdateTimeCalculator.AdditionalTimeNeededForCompletion -= PartitionStartTimeInSec;
                _log.Info($"{_currentDevice}: Starting transfer for partition: {partition.Name}, data length: {partition.Length}. MTU size: {_mtuSize}");
                // 7. second loop to handle data transfers
                var fileData = firmwareMetadata.GetPartitionBytes(partition);
                // The sink splits the partition bytes into MTU-sized packages grouped into
                // numbered clusters, and decides what to send next from the offsets the device
                // reports.
                var transferSink = new SyrotecDataTransferSink(fileData, _mtuSize);

                DeveloperProgressInfo.LatestState = "Transferring data";
                int clusterCounter = 0;
                // Each iteration checks the connection, writes one cluster, reads back the device
                // offset and feeds it to the sink. The loop ends when the sink reports completion,
                // or silently when the token is cancelled.
                while (!cancellationToken.IsCancellationRequested)
                {
                    if (_productConnector.ConnectedBleProduct?.DeviceState != DeviceConnectionState.Connected)
                    {
                        throw new BaldwinFirmwareUpgradeException("No longer connected before cluster sending");
                    }
                    
                    var clusterStart = DateTime.UtcNow;
                    var cluster = transferSink.GetNextDataPackageCluster(clusterCounter++);

                    _log.Debug(() => $"{_currentDevice}: {partition.Type}: Sending cluster({cluster})");
                    foreach (var p in cluster.Packages)
                    {
                        Unfinished.Maintenance.TODO("Investigate more, why we get a deadlock without InvokeOnMainThreadAsync?");
                        // Every package write runs through the main thread. The supplied predicate
                        // lets the sender stop waiting on backpressure once the product is no
                        // longer connected.
                        await UiContext.InvokeOnMainThreadAsync(() => dataSender.WriteWithBackpressureAsync(p.PackagePayload, cancellationToken,
                                 () => _productConnector.ConnectedBleProduct?.DeviceState == DeviceConnectionState.Connected)).ConfigureAwait(false);
                    }

                    // Checked after the whole cluster is written, before the offset request.
                    _executor.ValidityChecker.FailConnectionIfNeedBe(_productConnector);

                    // The previous offset is passed in, and the returned one is stored so
                    // SetProgress and the next request see it; registering it lets the sink resend
                    // from that point.
                    var (offset, dataSize) = await _executor.OffsetGetter.GetOffsetAsync(ControlCharacteristic, CurrentOffsetForCurrentPartition, _currentDevice, cancellationToken);
                    CurrentOffsetForCurrentPartition = offset;
                    transferSink.RegisterOffset(offset, dataSize);

                    // A speed sample is the cluster's payload bytes over the milliseconds since
                    // the cluster began, e.g. 4000 bytes in 500 ms.
                    UpdateTimeCalculator.AddNewSpeedObservation(cluster?.Packages.Sum(x => x.PackagePayload.Length) ?? 0, (int)DateTime.UtcNow.Subtract(clusterStart).TotalMilliseconds);

                    SetProgress(PortableSoftwareUpdateStatesEnum.Downloading);
                    _log.Debug(() => $"{_currentDevice}: {partition.Type}: Cluster #{cluster.ClusterNumber}, partition:{transferSink.PercentageDone:0.00}%, offsets: {offset}, transfer speed: {UpdateTimeCalculator.TransferSpeed:0.0}byte/s");

                    // On completion the confirmed offset is added to the downloaded total, and the
                    // per-partition offset returns to 0 for the next partition.
                    if (transferSink.IsComplete)
                    {
                        UpdateTimeCalculator.FirmwareDownloaded += transferSink.CurrentOffset;
                        CurrentOffsetForCurrentPartition = 0;
                        _log.Info($"{_currentDevice}: Transfer completed, Offset: {transferSink.CurrentOffset}");
                        break;
                    }
                }
                
                progress += progressPrPartition;

                // 3.2.4. Validate transfer
                var transferResult = await _firmwareUpdateApi.TransferDoneAsync(control, TimeSpan.FromSeconds(180), cancellationToken);

                var end = DateTime.UtcNow;
                var total = end.Subtract(start);
                _log.Info($"{_currentDevice}: Transfer result from device: {transferResult.timeMs}ms, {transferResult.numPackets} packages, {transferResult.numBytes} bytes, {transferResult.numOutOfSync} out of sync");
                _log.Info($"{_currentDevice}: PartitionSummary, data+commands: {partition.Type} => {total.TotalSeconds:0}s, {UpdateTimeCalculator.FirmwareDownloaded} bytes");
            }

            DeveloperProgressInfo.LatestState = "Transferring finished";
            SetProgress(PortableSoftwareUpdateStatesEnum.Downloading);
            _log.Info($"{_currentDevice}: All data transfers are complete, sending last signal with more=false");
            // more=false tells the device no further partitions follow; a non-success response
            // throws.
            var doneResponse = await _firmwareUpdateApi.UpgradeAdditionalPartAsync(control, false, cancellationToken);
            doneResponse.ThrowExceptionOnNonSuccess();
            DeveloperProgressInfo.EndedTransferringTimestamp = DateTime.Now;
        }

        /// <summary>
        /// Polls the device every 500 ms until it reports success, which publishes the
        /// validation-completed message. Failure or an unknown status throws.
        /// </summary>
        private async Task WaitForDeviceCopyToCompleteAsync(CancellationToken cancellationToken, double progress = 70)
        {
            DeveloperProgressInfo.LatestState = "Wait for device copy to complete";
            var control = ControlCharacteristic;
            
            SetProgress(PortableSoftwareUpdateStatesEnum.Downloading);
            _log.Info($"{_currentDevice}: Waiting for copy/validation is completed in device");
            while (!cancellationToken.IsCancellationRequested)
            {
                var result = await _firmwareUpdateApi.GetUpgradeValidationDoneAsync(control, cancellationToken);
                var validationDoneResult = result.GetDataOrThrowException();
                switch (validationDoneResult.Status)
                {
                    case upgradeStatust.UpgradeSuccess:
                        _log.Info($"{_currentDevice}: Validation done was success");
                        ProcessUpdatedMessage();
                        return;
                    
                    case upgradeStatust.UpgradeFailure:
                        _log.Info($"{_currentDevice}: upgradeStatust.UpgradeFailure {validationDoneResult.Error}");
                        throw new BaldwinFirmwareUpgradeException($"Failed software upgrade, validation returned unknown state: {validationDoneResult.Status} {validationDoneResult.Error}");

                    case upgradeStatust.UpgradeWait:
                        _log.Info($"{_currentDevice}: Validation not ready yet, waiting");
                        await Task.Delay(500, cancellationToken);
                        break;
                    
                    default:
                        throw new BaldwinFirmwareUpgradeException($"Failed software upgrade, validation returned unknown state: {result.Status}");
                }
            }
        }

        /// <summary>
        /// The message type depends on whether the current device is a case product, so listeners
        /// for each kind get their own message.
        /// </summary>
        private void ProcessUpdatedMessage()
        {
            if (_currentDevice is SyrotecCaseBleProduct)
            {
                _messengerHub.Publish(new SyrotecCaseProductValidationCompletedMessage(this, true));
            }
            else
            {
                _messengerHub.Publish(new SyrotecProductValidationCompletedMessage(this, true));
            }
        }

        /// <summary>
        /// Called by the constructor. Every call adds another subscription, and all of them
        /// complete the same source, so the first message decides.
        /// </summary>
        public void SubscribeToProceedSignal()
        {
            _subscriptions.Add(_messengerHub.Subscribe<ProceedWithRebootMessage>(message =>
            {
                _log.Info("sender is " + message.Sender?.ToString());
                if (message.CanProceed)
                {
                    _proceedSignalCompletionSource.TrySetResult(true);
                }
                else
                {
                    _proceedSignalCompletionSource.TrySetResult(false);
                }
            }));
        }

        /// <summary>
        /// Decides the reconnect timeout while the product is still connected, then sends
        /// apply-and-reboot, stops listening on the control characteristic, waits about 7 seconds
        /// and reconnects.
        /// </summary>
        private async Task RequestRebootInfoDfuBankAndReconnect(CancellationToken cancellationToken)
        {
            DeveloperProgressInfo.LatestState = "Rebooting";
            var control = ControlCharacteristic;
            
            SetProgress(PortableSoftwareUpdateStatesEnum.Rebooting);
            var productType = PortableAudioProductTypeFactory.GetByFoundProduct(_productConnector.ConnectedBleProduct);
            // Syrotec-capable products and Syrotec cases get the 120-second reconnect window
            // instead of 25 seconds.
            var isExtendedRebootRequired = productType?.Capabilities.TypeCapabilities.SupportsSyrotec == true || _productConnector.ConnectedBleProduct?.IsSyrotecCase() == true;

            _log.Info($"{_currentDevice}: Rebooting device...");
            await _firmwareUpdateApi.UpgradeApplyAndRebootAsync(control, cancellationToken);
            _log.Info($"{_currentDevice}: Reboot command issued, now waiting and then attempting to reconnect the device");
            
            _log.Info($"{_currentDevice} Stop listening for characteristic changes");
            // Set right after the command is sent, so a later failure tells the aborter that the
            // apply-and-reboot command already went out.
            DidApplyUpdateAndRebootCommand = true;
            await control.StopListeningForChangesAsync();

            // This first delay does not observe the cancellation token; the 5-second delay below
            // does.
            await Task.Delay(TimeSpan.FromSeconds(2));
            Unfinished.DE16.
                TODO_BEFORE_RELEASE("Ensure that no old Baldwin product requires this - check blame in old repo also for more info.Apparently DPIII (Explorer back in 2021, this was added for android) https://git.example/mobile/commit/f3bd046f8e545fb63790db992627b89b72d46f76");
            _log.Info($"{_currentDevice} (after reboot)");
            await Task.Delay(TimeSpan.FromSeconds(5), cancellationToken);
            _log.Info($"{_currentDevice}: Attempting to reconnect after reboot");
            
            var connectionTimeout = PortableAudioConnectionTimeouts.ConnectionTimeOut25Seconds;
            if (isExtendedRebootRequired)
            {
                _log.Debug(() => $"{_currentDevice}: Bumping timeout since it is syrotec" );
                connectionTimeout = PortableAudioConnectionTimeouts.ConnectionTimeOut120Seconds;
                // The newer connector also gets its next discovery and connection timeout
                // extended.
                if(_productConnector is INewPortableProductConnector newConnector)
                    newConnector.ExtendNextDiscoverAndConnectionTimeout();
            }

            _log.Info($"the {connectionTimeout}: timeout is set to for {_currentDevice}");
            // Fails the run when the connector does not report a true connect result within the
            // chosen timeout.
            if (!await _productConnector.Connect()
                .WaitWithTimeoutAsync(x => x, connectionTimeout, 5))
            {
                throw new BaldwinFirmwareUpgradeException($"{_currentDevice}: Could not reconnect the device after reboot");
            }

            // Even after Connect succeeds, the product may take time to report Connected, so this
            // allows up to 10 more polls 2 s apart, about 20 s.
            var waitCount = 10;
            while(!HasConnectedDevice && waitCount-- > 0)
            {
                await Task.Delay(TimeSpan.FromSeconds(2), cancellationToken);
            }
            if (!HasConnectedDevice)
            {
                throw new BaldwinFirmwareUpgradeException($"{_currentDevice}: Did not receive a connected device after reboot");
            }
            _log.Info($"{_currentDevice}: Device reconnected again");
        }

        /// <summary>
        /// Read by the catch block in ExecuteUpgradeProcessAsync to tell the aborter whether the
        /// reboot command was sent.
        /// </summary>
        private bool DidApplyUpdateAndRebootCommand { get; set; } = false;

        /// <summary>
        /// Applies only to products that support combined OTA; the others continue straight to
        /// reboot. It waits on the shared completion source, so a signal that arrived earlier is
        /// honoured at once.
        /// </summary>
        private async Task WaitForValidationSuccessAsync(CancellationToken cancellationToken)
        {
            if (_productConnector.ConnectedBleProduct?.SupportsCombinedOTA() != true)
            {
                return; // No need to wait for confirmation
            }
            
            DeveloperProgressInfo.LatestState = "Wait for signal";
            _log.Info($"{_currentDevice}: Waiting for signal to proceed with reboot...");

            DeveloperProgressInfo.IsWaitingForSignalToProceedReboot = true;
            // A false answer stops the run before the reboot command is sent.
            bool shouldProceed = await _proceedSignalCompletionSource.Task.WaitAsync(cancellationToken);
            DeveloperProgressInfo.IsWaitingForSignalToProceedReboot = false;
            if (!shouldProceed)
            {
                throw new BaldwinFirmwareUpgradeException("Proceed signal denied. Aborting reboot process.");
            }

            _log.Info($"{_currentDevice}: Proceed signal received. Continuing with reboot...");
        }

        /// <summary>
        /// Commits the running DFU bank with the default response wait; a non-success result throws
        /// and leads to an abort.
        /// </summary>
        private async Task CommitDfuBankAsync(CancellationToken cancellationToken)
        {
            DeveloperProgressInfo.LatestState = "Commit DFU bank";
            var control = ControlCharacteristic;

            _log.Info($"{_currentDevice}: Committing DFU bank");
            SetProgress(PortableSoftwareUpdateStatesEnum.Downloading);
            var commitResult = await _firmwareUpdateApi.UpgradeCommitAsync(control, _defaultResponseWaitTimeOta, cancellationToken);
            commitResult.ThrowExceptionOnNonSuccess();
        }
        
        /// <summary>
        /// Updates state, estimate and progress, then raises StateChanged synchronously on the
        /// caller's thread.
        /// </summary>
        private void SetProgress(PortableSoftwareUpdateStatesEnum state)
        {
            State = state;

            var newEstimatedRemainingTimeInSec = UpdateTimeCalculator.GetTimeEstimation(CurrentOffsetForCurrentPartition);

            // The estimate only moves down, apart from the initial -1, e.g. current 120 and new
            // 150 keeps 120, while new 90 replaces it.
            if (newEstimatedRemainingTimeInSec < EstimatedRemainingTimeInSec || EstimatedRemainingTimeInSec == -1)
            {
                Unfinished.Maintenance.TODO("This value is not very realistic");
                EstimatedRemainingTimeInSec = newEstimatedRemainingTimeInSec;
            }

            // Progress stays 0 until a transfer has set a nonzero byte total.
            TransferringProgress = UpdateTimeCalculator.TotalBytesToTransfer > 0
                ? UpdateTimeCalculator.CalculateProgress(CurrentOffsetForCurrentPartition)
                : 0;
            
            SetDebuggingInfo(_ownerName);

            // Success forces the remaining time to 0 whatever the calculator estimated.
            if (state == PortableSoftwareUpdateStatesEnum.UpdateFinishedSuccessfully)
            {
                EstimatedRemainingTimeInSec = 0;
            }
            
            StateChanged?.Invoke(this, EventArgs.Empty);
        }
    }
}
