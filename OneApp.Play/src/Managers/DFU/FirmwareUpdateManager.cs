/*
 * Drives a Bluetooth LE firmware update of a portable audio product as a request-and-reply loop.
 * StartOrResumeUpdateAsync reads the product's update info once to wake it, and
 * SendNextCommandAsync then picks a write command from the state machine's current state and
 * writes it. Each FirmwareInfoChanged notification from the product turns the reported status into
 * a trigger, advances the state machine, updates progress, raises UpdateProgress and sends the
 * next command, so the product's replies set the pace of the transfer. A timer that is rearmed on
 * every send faults the update when replies stop. Outcomes are reported through the
 * TaskCompletionSource behind UpdateTask.
 */
using System;
using System.Linq;
using System.Threading;
using System.Threading.Tasks;
using OneApp.Core.Interfaces;
using OneApp.Core.Models.Product;
using OneApp.Core.Models.Product.Software;
using OneApp.Core.Models.SoftwareUpdate;
using OneApp.Logging;
using OneApp.Play.Managers.DFU.Exceptions;
using OneApp.SharedPlatforms.Interfaces.Ble;
using OneApp.SharedPortableAudio.Ble.DFU.Read;
using OneApp.SharedPortableAudio.Ble.DFU.Write;
using OneApp.SharedPortableAudio.Interfaces;
using OneApp.SharedPortableAudio.Interfaces.DFU;
using OneApp.SharedPortableAudio.Models.SoftwareUpdate;
using OneApp.Utilities.Extensions;
using OneApp.Utilities.Statemachines;
using OneApp.Utilities.Threading;
using PortableSoftwareUpdateStatesEnum = OneApp.SharedPortableAudio.Models.SoftwareUpdate.PortableSoftwareUpdateStatesEnum;
using PlayProductType = OneApp.Core.Models.Product.Configurations.PlayProductTypesEnum;

namespace OneApp.Play.Managers.DFU
{
    public class FirmwareUpdateManager : IPortableFirmwareUpdateManager
    {
        private static readonly ILogger _logger = LoggerFactory.CreateLogger(nameof(FirmwareUpdateManager));

        /// <summary>
        /// Pause before SendNextCommandAsync retries after a command could not be chosen or
        /// written.
        /// </summary>
        private const int BreakDurationIfWritingCharacteristicsFailedInMs = 300;
        /// <summary>
        /// Watchdog interval. Every send rearms the timer with this due time and period, so 25 s
        /// without a further send fires TimeOutFailUpdate, which then repeats every 25 s.
        /// </summary>
        private const int UpdateTimeoutInMs = 25000;
        private const int WriteDelay = 1;

        /// <summary>
        /// Created once and never replaced, so one manager reports a single outcome. After the task
        /// has completed, TrySetException calls return false and change nothing.
        /// </summary>
        private readonly TaskCompletionSource<bool> _updateCompletionSource = new TaskCompletionSource<bool>();
        /// <summary>
        /// Keeps a second start or resume out while one is still running.
        /// </summary>
        private readonly SynchronizedAccessGuard _isStartingOrResumingUpdateGuard = new SynchronizedAccessGuard();
        private readonly FirmwareUpdateManagerStateMachineFactory _stateFactory;
        private readonly ExtendedStateMachine<PortableSoftwareUpdateStatesEnum, SoftwareUpdateTrigger> _firmwareUpdateStateMachine;
        /// <summary>
        /// Fixed value, separate from the product's MtuSize, which is only logged. Append chunks
        /// are sized 10 below it.
        /// </summary>
        private readonly int _mtu = 100;
        private readonly IBlePortableAudioProduct _blePortableAudioProduct;
        private readonly SoftwareUpdatePerformanceMonitor _performanceMonitor;
        /// <summary>
        /// State for which the last command was sent. It is compared with the current state only to
        /// decide what gets logged.
        /// </summary>
        private PortableSoftwareUpdateStatesEnum _previousState = PortableSoftwareUpdateStatesEnum.Ready;
        private IPortableProductFirmwareUpdatePackage _firmwareUpdateInformation;
        private Timer _timer;
        /// <summary>
        /// True while the wake-up read runs. Product notifications that arrive during the read are
        /// ignored.
        /// </summary>
        private bool _isReadingToWakeUpProduct;
        /// <summary>
        /// Set by the first start command sent from Ready and never cleared, so a later start from
        /// Ready throws.
        /// </summary>
        private bool _hasStartedUpdate;
        /// <summary>
        /// Number of restarts still allowed after the product reports Error.
        /// StartOrResumeUpdateAsync resets it to 5.
        /// </summary>
        private int _retryCount;
        /// <summary>
        /// Time of the last write. It is used only to log the delay between a write and the
        /// product's reply.
        /// </summary>
        private DateTime _timestampWrite;

        public event EventHandler UpdateProgress;

        public PortableSoftwareUpdateStatesEnum CurrentUpdateState => _firmwareUpdateStateMachine.State;

        /// <summary>
        /// Share of the package the product has acknowledged, from 0 to 1, set by SetProgress.
        /// </summary>
        public double TransferringProgressInDecimals { get; private set; }

        public int EstimatedRemainingTimeInSec { get; set; }

        public DeveloperSoftwareUpdateProgress DeveloperSoftwareProgressInfo { get; }

        public Task UpdateTask => _updateCompletionSource.Task;


        /// <summary>
        /// Subscribes to FirmwareInfoChanged at once, so product notifications reach the manager
        /// from construction on. Dispose removes the subscription.
        /// </summary>
        public FirmwareUpdateManager(IBlePortableAudioProduct blePortableAudioProduct, ProductInfo productInfo)
        {
            _blePortableAudioProduct = blePortableAudioProduct;
            _logger.Info("Creating firmware update manager");
            _performanceMonitor = new SoftwareUpdatePerformanceMonitor("FirmwareUpdateManager", _mtu);
            _stateFactory = new FirmwareUpdateManagerStateMachineFactory(_blePortableAudioProduct);
            _firmwareUpdateStateMachine = _stateFactory.CreateFirmwareUpdateStateMachine();
            _blePortableAudioProduct.FirmwareInfoChanged += HandleFirmwareUpdateStateNotification;
        }

        /// <summary>
        /// Stores the package that the command factory and the progress calculation read. It
        /// returns false when a start is already running or starting failed; in the second case
        /// UpdateTask carries the exception.
        /// </summary>
        public async Task<bool> TriggerUpdateAsync(IPortableProductFirmwareUpdatePackage productFirmwareUpdatePackage, CancellationToken cancellationToken = default, bool force = false)
        {
            _firmwareUpdateInformation = productFirmwareUpdatePackage.ThrowIfParameterIsNull(nameof(productFirmwareUpdatePackage));
            return await TryStartOrResumeUpdateAsync(true);
        }

        public void Dispose()
        {
            if (_blePortableAudioProduct is not null)
            {
                _blePortableAudioProduct.FirmwareInfoChanged -= HandleFirmwareUpdateStateNotification;
            }

            if (_timer is not null)
            {
                _timer?.Dispose();
                _timer = null;
            }
        }

        /// <summary>
        /// Errors such as a lost connection fault UpdateTask instead of propagating, so the caller
        /// sees only false.
        /// </summary>
        private async Task<bool> TryStartOrResumeUpdateAsync(bool isTriggering)
        {
            try
            {
                if (!_isStartingOrResumingUpdateGuard.TryAccessGuard())
                {
                    _logger.Warn(
                        "You are starting or resuming while already starting or resuming.");
                    return false;
                }

                // The connection is checked before anything is written. Throwing here lets the
                // catch fault UpdateTask.
                if (!_blePortableAudioProduct.IsBleConnected)
                {
                    throw new OTALostBluetoothConnectionException();
                }

                return await StartOrResumeUpdateAsync();
            }
            catch (Exception exception)
            {
                _updateCompletionSource.TrySetException(exception);
                _logger.Error(exception, exception.Message);
                return false;
            }
            finally
            {
                var message = isTriggering ? "Triggering finished" : "Not from trigger";
                _logger.Info(message);
                _isStartingOrResumingUpdateGuard.Exit();
            }
        }

        private async Task<bool> StartOrResumeUpdateAsync()
        {
            _logger.Info($"Starting update for {_blePortableAudioProduct.BLEName} mtu size {_blePortableAudioProduct.MtuSize}");
            // The timer is created without a due time; SendNextCommandAsync arms it.
            _timer = new Timer(TimeOutFailUpdate);
            _retryCount = 5;
            // The wake-up read has to finish before the first command is sent, and notification
            // handling is suppressed while it runs.
            await ReadToWakeUpProductAsync();
            return await SendNextCommandAsync();
        }

        /// <summary>
        /// Chooses the command for the current state and writes it. Any exception is retried after
        /// 300 ms with one attempt fewer, so the default of 3 allows up to four tries. After that,
        /// UpdateTask is faulted and false is returned.
        /// </summary>
        private async Task<bool> SendNextCommandAsync(int attempts = 3)
        {
            try
            {
                // Rearms the watchdog on every send, so each reply that leads to a new send pushes
                // the timeout back.
                _timer?.Change(UpdateTimeoutInMs, UpdateTimeoutInMs);

                var commandFactory = new DfuWriteCommandFactory(_firmwareUpdateInformation);
                var stateChanged = _previousState != CurrentUpdateState;
                var currentUpdateState = CurrentUpdateState;

                if (stateChanged)
                {
                    _logger.Debug(() => $"Sending next command {currentUpdateState}");
                }

                IOtaWrite commandToWrite;
                switch (currentUpdateState)
                {
                    case PortableSoftwareUpdateStatesEnum.Ready:
                        commandToWrite = CreateStartCommandAndEnsureNoDoublets(commandFactory);
                        break;

                    case PortableSoftwareUpdateStatesEnum.Requesting:
                    case PortableSoftwareUpdateStatesEnum.Processing:
                        // In both states the transfer continues when the product's identifier
                        // matches this package; otherwise it starts over.
                        commandToWrite = GetAppendCommandOrStartOtherUpdate(commandFactory);
                        break;

                    case PortableSoftwareUpdateStatesEnum.Transferring:
                        // After Transferring is reached, the kick-off command is sent.
                        commandToWrite = commandFactory.GetDfuKickOffCommand();
                        break;

                    case PortableSoftwareUpdateStatesEnum.Completed:
                        // Finishes UpdateTask with true and writes nothing more.
                        _updateCompletionSource.SetResult(true);
                        return true;

                    case PortableSoftwareUpdateStatesEnum.Fail:
                        _logger.Warn("SW Update failed, attempting to start it again");
                        // The state machine is reset with StartOver before the start command is
                        // sent again.
                        await _firmwareUpdateStateMachine.LockedFireAsync(SoftwareUpdateTrigger.StartOver);
                        commandToWrite = commandFactory.GetStartWriteCommand();
                        break;

                    case PortableSoftwareUpdateStatesEnum.Paused:
                        _logger.Info("The product is in a paused state , and we do not know what command to send");
                        // Faults UpdateTask without throwing, so the retry in the catch block is
                        // not used for a pause.
                        ThrowOTAPausedException();
                        return false;

                    default:
                        // A state with no case here, such as Unknown, throws into the catch block
                        // and is retried like a failed write.
                        throw new InvalidOperationException("The product is in an unrecognized state.");
                }

                if (stateChanged)
                {
                    _logger.Info($"State changed. Command to write: {commandToWrite.GetType()}");
                }

                // Recorded before the write, so a retry of the same state is not logged again as a
                // change.
                _previousState = currentUpdateState;
                await WriteCommandAsync(commandToWrite);

                return true;
            }
            catch (Exception exception)
            {
                _logger.Warn(exception, $"Failed to set update state to {CurrentUpdateState}");
                if (attempts > 0)
                {
                    await Task.Delay(BreakDurationIfWritingCharacteristicsFailedInMs);
                    return await SendNextCommandAsync(attempts - 1);
                }

                _updateCompletionSource.TrySetException(exception);
                return false;
            }
        }

        /// <summary>
        /// For FreeWayPlay products, data chunks are written without response and every other
        /// command with response. All other product types use the default write type.
        /// </summary>
        private Task WriteCommandAsync(IOtaWrite command)
        {
            _timestampWrite = DateTime.UtcNow;
            return _blePortableAudioProduct.PlayProductType != PlayProductType.FreeWayPlay
                ? _blePortableAudioProduct.WriteFirmwareUpdateAsync(command, CancellationToken.None, Plugin.BLE.Abstractions.CharacteristicWriteType.Default)
                : _blePortableAudioProduct.WriteFirmwareUpdateAsync(command, CancellationToken.None, command is AppendDfuData ? Plugin.BLE.Abstractions.CharacteristicWriteType.WithoutResponse : Plugin.BLE.Abstractions.CharacteristicWriteType.WithResponse);
        }

        private async Task ReadToWakeUpProductAsync()
        {
            _isReadingToWakeUpProduct = true;
            // Awaiting the value's task performs the read that wakes the product. The flag is
            // cleared only if the read completes without throwing.
            await _blePortableAudioProduct.FirmwareUpdateInfo.ValueTask;
            _isReadingToWakeUpProduct = false;
        }

        /// <summary>
        /// Only the first Ready state of this manager may send a start command. A second one
        /// throws, SendNextCommandAsync retries it, and after the retries run out UpdateTask
        /// faults.
        /// </summary>
        private IOtaWrite CreateStartCommandAndEnsureNoDoublets(DfuWriteCommandFactory commandFactory)
        {
            if (_hasStartedUpdate)
            {
                throw new Exception("Is trying to start several updates.");
            }
            _hasStartedUpdate = true;
            return commandFactory.GetStartWriteCommand();
        }

        private IOtaWrite GetAppendCommandOrStartOtherUpdate(DfuWriteCommandFactory commandFactory)
        {
            // The product's latest update info decides whether the transfer continues or restarts.
            var firmwareUpdateInfo = _blePortableAudioProduct.FirmwareUpdateInfo.GetValue();

            if (firmwareUpdateInfo != null)
            {
                byte[] identifier = firmwareUpdateInfo.UpdateIdentifier;

                // Resuming is allowed only when the identifier reported by the product equals this
                // package's IdentifierHash byte for byte.
                if (_firmwareUpdateInformation.IdentifierHash.AsSpan().SequenceEqual(identifier))
                {
                    // The chunk size passed is 100 - 10 = 90. The product's reported info is
                    // passed along to the factory.
                    return commandFactory.GetAppendDfuDataCommand(firmwareUpdateInfo, _mtu - 10);
                }

                try
                {
                    // Both identifiers are logged as dash-separated decimal bytes. A logging
                    // failure is caught, so it cannot stop the restart below.
                    string productIdentifierAsString = string.Concat(identifier?.Select(x => x + "-"));
                    string packageIdentifierAsString = string.Concat(_firmwareUpdateInformation.IdentifierHash?.Select(x => x + "-"));

                    _logger.Debug(() => $"Product Identifier: {productIdentifierAsString}, Package Identifier: {packageIdentifierAsString}");
                }
                catch (Exception exception)
                {
                    _logger.Error(exception, "Failed to log change of update info");
                }

                // The product holds a different update, so this package starts over with a start
                // command.
                return commandFactory.GetStartWriteCommand();
            }

            _logger.Warn("Firmware update info is null");
            // Thrown into SendNextCommandAsync, which retries until its attempts are used up.
            throw new ArgumentException("FirmwareUpdateInfo is null - the property probably haven't been initialized");
        }

        private void HandleFirmwareUpdateStateNotification(object sender, OtaRead e)
        {
            // True for each data acknowledgement while the state is Processing. That case skips
            // the debug log, so routine per-chunk replies are not logged one by one.
            var stateIsTransferringButProductIsInObsoleteState = e.Status == OtaStatus.OtaDataOk && CurrentUpdateState == PortableSoftwareUpdateStatesEnum.Processing;

            if (!stateIsTransferringButProductIsInObsoleteState)
            {
                _logger.Debug(() => $"Device OTA status changed to {_blePortableAudioProduct.FirmwareUpdateInfo.GetValue().Status}, CurrentUpdateState: {CurrentUpdateState}");
            }

            if (e.Status == OtaStatus.OtaDataOk)
            {
                // Each acknowledged data chunk is counted in the performance monitor.
                _performanceMonitor.PackageDelivered();
            }

            ExecuteUpdateStepFromNotification();
        }

        /// <summary>
        /// Handles one product reply in order. A failed MTU exchange faults the update at once,
        /// even during the wake-up read; otherwise replies are ignored during the read. After that,
        /// Error is retried, Paused faults the update, and any other status advances the state
        /// machine and sends the next command.
        /// </summary>
        private async void ExecuteUpdateStepFromNotification()
        {
            _logger.Debug(() => $"Time between write and indication: {DateTime.UtcNow.Subtract(_timestampWrite).TotalMilliseconds} ms");

            var firmwareUpdateInfo = _blePortableAudioProduct.FirmwareUpdateInfo.GetValue();
            var productIsInFailedState = firmwareUpdateInfo.Status == OtaStatus.Error && firmwareUpdateInfo.ErrorCode == OtaErrorCode.BleMtuExchangeFailed;

            if (productIsInFailedState)
            {
                _logger.Warn($"Product is in fail state: {firmwareUpdateInfo.ErrorCode} product: {_blePortableAudioProduct?.BLEName}");
                _updateCompletionSource.TrySetException(new OTAProductIsInAFailedStateException());
                return;
            }

            if (_isReadingToWakeUpProduct)
            {
                _logger.Info($"Will not react on the notification during initial reading, status: {firmwareUpdateInfo.Status}.");
                return;
            }

            if (firmwareUpdateInfo.Status == OtaStatus.Error)
            {
                _logger.Info($"Product went into a failed state, errorCode: {firmwareUpdateInfo.ErrorCode} product: {_blePortableAudioProduct?.BLEName}");

                // The decrement happens after the comparison, so with the count at 5, errors one
                // to five restart (5 > 0 through 1 > 0). The sixth error sees 0 and faults
                // UpdateTask.
                if (_retryCount-- > 0)
                {
                    _logger.Info($"Ota error for {_blePortableAudioProduct.BLEName} retry count {_retryCount}");
                    await AttempToRestartOta(firmwareUpdateInfo);
                }
                else
                {
                    _updateCompletionSource.TrySetException(new OTAProductIsInAFailedStateException());
                }
            }
            else if (firmwareUpdateInfo.Status == OtaStatus.Paused)
            {
                ThrowOTAPausedException();
            }
            else
            {
                // SetProgress and the trigger both read the product's current status, not the
                // notification's argument.
                var trigger = firmwareUpdateInfo.Status.ToFirmwareUpdateTrigger();
                SetProgress();
                // The state machine is fired before SendNextCommandAsync, so the next command is
                // chosen from the state this reply leads to.
                await _firmwareUpdateStateMachine.LockedFireAsync(trigger);
                UpdateProgress?.Invoke(this, EventArgs.Empty);
                await SendNextCommandAsync();
            }
        }

        /// <summary>
        /// The Error status goes through the same trigger path as a normal reply. The next command
        /// therefore comes from whichever state that trigger leads to.
        /// </summary>
        private async Task AttempToRestartOta(OtaRead firmwareUpdateInfo)
        {
            var trigger = firmwareUpdateInfo.Status.ToFirmwareUpdateTrigger();

            SetProgress();
            await _firmwareUpdateStateMachine.LockedFireAsync(trigger);
            UpdateProgress?.Invoke(this, EventArgs.Empty);
            await SendNextCommandAsync();
        }

        private async Task HandleTooManyFailedStatesLoggedAsync()
        {
            OtaErrorCode errorCode = _blePortableAudioProduct.FirmwareUpdateInfo.GetValue().ErrorCode;
            _logger.Warn($"Too many failedStates registered, status errorCode: {errorCode}");
            _updateCompletionSource.TrySetException(new OTAProductIsInAFailedStateException());
            await _blePortableAudioProduct.DisconnectAsync();
        }

        /// <summary>
        /// Timer callback. Runs only when no send has rearmed the timer within the interval. It
        /// checks the product's state for a pause first, then the connection, and otherwise reports
        /// a timeout.
        /// </summary>
        private void TimeOutFailUpdate(object state)
        {
            _logger.Warn("FailUpdate: Didn't get a reply in time product: " + _blePortableAudioProduct?.BLEName);
            if (FirmwareUpdateManagerHelper.GetSoftwareUpdateStateFromProduct(_blePortableAudioProduct) == PortableSoftwareUpdateStatesEnum.Paused)
            {
                ThrowOTAPausedException();
            }
            else if (!_blePortableAudioProduct.IsBleConnected)
            {
                _updateCompletionSource.TrySetException(new OTALostBluetoothConnectionException());
            }
            else
            {
                _updateCompletionSource.TrySetException(new OTATimeoutOnRecievingUpdateNotificationException());
            }
        }

        private void ThrowOTAPausedException()
        {
            _logger.Warn("The product is in a paused state (Maybe another phone is playing music over bluetooth to it, or it might be turned off but still advertising a BLE connection)");
            _updateCompletionSource.TrySetException(new OTAPausedDuringUpdateException());
        }

        /// <summary>
        /// Progress follows the product's current status. It is 1 once the image is validated or
        /// complete, 0 when ready, unchanged while paused, and 0 with a warning for any other
        /// status.
        /// </summary>
        private void SetProgress()
        {
            switch (_blePortableAudioProduct.FirmwareUpdateInfo.GetValue().Status)
            {
                case OtaStatus.OtaDataOk:
                    SetDownloadingProgress();
                    break;

                case OtaStatus.OtaImageValidated:
                case OtaStatus.ImageTransferCompleteReboot:
                    TransferringProgressInDecimals = 1;
                    break;

                case OtaStatus.Ready:
                case OtaStatus.ReadyForDownload:
                    TransferringProgressInDecimals = 0;
                    break;

                case OtaStatus.Paused:
                    break;

                default:
                    _logger.Warn($"Odd state for progress: {_blePortableAudioProduct.FirmwareUpdateInfo.GetValue().Status}");
                    TransferringProgressInDecimals = 0;
                    break;
            }
        }

        private void SetDownloadingProgress()
        {
            TransferringProgressInDecimals = GetCurrentProgress();
        }

        /// <summary>
        /// Progress is the product's reported offset divided by the package length. For example, an
        /// offset of 45000 in a 90000-byte package gives 0.5. A null offset gives 0.
        /// </summary>
        private double GetCurrentProgress()
        {
            double progress = 0;
            if (_blePortableAudioProduct.FirmwareUpdateInfo.GetValue().Offset?.Value != null)
            {
                progress = _blePortableAudioProduct.FirmwareUpdateInfo.GetValue().Offset.Value / (double)_firmwareUpdateInformation.Length;
            }
            else
            {
                _logger.Warn("Offset is null");
            }
            return progress;
        }
    }
}
