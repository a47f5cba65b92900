using System.Diagnostics;
using System.Linq;
using Plugin.BLE.Abstractions;
using Plugin.BLE.Abstractions.Contracts;
using Plugin.BLE.Abstractions.EventArgs;
using OneApp.Syrotec.Ble.Protocol;
using OneApp.Syrotec.Ble.WriteQueue;
using OneApp.Core.Models;
using OneApp.Logging;
using OneApp.Utilities.Extensions;
using OneApp.Utilities.Threading;
using static OneApp.Syrotec.Utilities.HostMessageNotificationDeveloperHelper;

namespace OneApp.Syrotec.Ble;

/// <summary>
/// Since writes must be in synch on Android (not iOS though), we need a single place for 'sending'
/// messages, hence we need a singleton for this class.
/// </summary>
public class BaldwinControlCharacteristic
{
    #region Internal Events ---------------------------------------------------

    internal event EventHandler<BaldwinNotificationEventArgs> NotificationReceived;
    internal event EventHandler<OperationFailedEventArgs> OperationFailed;
    #endregion

    #region Fields ------------------------------------------------------------

    private readonly BleWriteQueue _writeQueue = new();

    private readonly ILogger _log;
    private readonly Func<int> _mtuSizeFunc;
    private readonly AsyncLock _performRequestAsyncLock;
    private readonly AsyncLock _getCharacteristicsAsyncLock;

    /// <summary>
    /// Resolved lazily by GetCharacteristicsAsync; the task may yield null when the product lacks
    /// the characteristic.
    /// </summary>
    private readonly Task<ICharacteristic> _characteristicTask;
    private readonly ReceivedProtocolFrameSink _receivedProtocolFrameSink;
    private readonly string _ownerNameForLogging;

    private ICharacteristic _characteristic;
    private CancellationTokenSource _productDisconnectedDuringWriteCancellationTokenSource;
    /// <summary>
    /// Set only while a request/response is in flight; OnValueUpdated gives each completed message
    /// to it first and raises NotificationReceived only if it declines.
    /// </summary>
    private IBaldwinTransmission _currentTransmission;
    #endregion

    #region Properties --------------------------------------------------------

    /// <summary>
    /// Passed to every new transmission; it can be changed between requests.
    /// </summary>
    public uint? Key { get; set; }
    #endregion

    #region Construction And Destruction --------------------------------------

    /// <summary>
    /// Initialize a new instance of the <see cref="BaldwinControlCharacteristic"/> class.
    /// </summary>
    /// <param name="characteristicTask"></param>
    /// <param name="mtuSizeFunc"></param>
    /// <param name="ownerNameForLogging">The characteristic is instantiated per <see cref="IBaldwinService"/> instance - hence any passed value is for logging only.
    /// Hence an empty string is defaulted; this could for instance be the serial number of the owner service.</param>
    public BaldwinControlCharacteristic(Task<ICharacteristic> characteristicTask, Func<int> mtuSizeFunc, uint? key, string ownerNameForLogging = "")
    {
        _ownerNameForLogging = ownerNameForLogging;
        _log = LoggerFactory.CreateLogger("BaldwinControlCharacteristic [owner=" + ownerNameForLogging + "]");
        _mtuSizeFunc = mtuSizeFunc;
        _performRequestAsyncLock = new AsyncLock();
        _getCharacteristicsAsyncLock = new AsyncLock();
        _receivedProtocolFrameSink = new();
        _characteristicTask = characteristicTask.ThrowIfObjectIsNull();

        Key = key;
    }
    #endregion

    #region Public Methods ----------------------------------------------------

    /// <summary>
    /// Stop peripheral notifications and/or indications.
    /// </summary>
    public async Task StopListeningForChangesAsync()
    {
        // Only unhooks when GetCharacteristicsAsync has already subscribed; the pending-write
        // token is cancelled either way so an in-flight transmission stops.
        if (_characteristic is not null)
        {
            _characteristic.ValueUpdated -= OnValueUpdated;
            await _characteristic.StopUpdatesAsync();
        }

        _productDisconnectedDuringWriteCancellationTokenSource?.Cancel();
    }

    /// <summary>
    /// Reads the CCC descriptor. That descriptor is not possible performed via this <see cref="ICharacteristic"/> -
    /// because the watch refuses to perform ccc descriptor read. CCC descriptors are subscriber configurations - but
    /// since we cannot access it, we will try to query it anywhere.
    /// </summary>
    public async Task<ResultBlockWithException<byte[]>> ReadCccDescriptorForBondingAsync()
    {
        // Uses the task directly instead of GetCharacteristicsAsync, so a bonding check does not
        // start notifications or change the write type.
        var characteristic = await _characteristicTask;
        if (characteristic is null)
        {
            _log.Error("No characteristic to use");
            return ResultBlockWithException<byte[]>.Failed();
        }

        // 0x2902 is the standard Client Characteristic Configuration descriptor UUID; reading it
        // needs an encrypted link, which is what makes it usable as a bonding probe.
        Guid cccDescriptorGuid = Guid.ParseExact("00002902-0000-1000-8000-00805f9b34fb", "d");
        var descriptor = await characteristic.GetDescriptorAsync(cccDescriptorGuid);
        if (descriptor is null)
        {
            _log.Error("No descriptor to use");
            return ResultBlockWithException<byte[]>.Failed();
        }

        try
        {
            _log.Info("Reading CCC descriptor");
            var result = await descriptor.ReadAsync();
            // A null result is logged as empty but still returned as success with a null value;
            // IsBondingValidAsync rejects that case only on Android.
            _log.Info("Finished reading CCC descriptor; result=" + string.Join(", ", result ?? []));
            return ResultBlockWithException<byte[]>.Success(result);
        }
        catch (Exception exception)
        {
            _log.Warn(exception, "Error while reading CCC descriptor");
            // The exception is kept so the iOS path can check it for missing peer pairing
            // information.
            return ResultBlockWithException<byte[]>.Failed(exception, null);
        }
    }

    /// <summary>
    /// Fired and and-forget performing write. This only awaits the write operation - not any write-reads.
    /// </summary>
    internal async Task PerformWriteFireAndForgetWithoutLockAsync(hostToBaldwinMsg message, CancellationToken token = default, string debuggingIdentifier = "")
    {
        try
        {
            // Since this is fire and forget - we should never throw exceptions

            var characteristic = await GetCharacteristicsAsync();
            // A null characteristic skips the write silently; every exception is caught below, so
            // this method never throws.
            if (characteristic?.ThrowIfObjectIsNull() is not null)
            {
                _log.Debug(() => $"Started fire and forget: identifier={debuggingIdentifier}, owner={_ownerNameForLogging}");

                var frames = ProtocolFraming.SplitIntoProtocolFrames(
                    BaldwinProtocolSerializer.ConvertToWireFormat(message), _mtuSizeFunc());
                token.ThrowIfCancellationRequested();

                foreach (var currentFrame in frames)
                {
                    // Each frame is awaited before the next is started, so frames are written in order.
                    await characteristic.WriteAsync(currentFrame.FrameData, token);

                    // Cancellation stops later frames from being written.
                    token.ThrowIfCancellationRequested();
                }

                _log.Debug(() => $"Finished fire and forget: identifier={debuggingIdentifier}, owner={_ownerNameForLogging}");
            }
        }
        catch (Exception exception)
        {
            _log.Error($"Error while performing fire and forget write: {exception.Message}");
        }
    }

    /// <summary>
    /// Writes a single command (message in Baldwin terms) and listen for any response sent on Baldwin format.
    /// This is an atomic action; only one command/response can make out a transaction - hence for each command issued,
    /// this responder awaits a response to it.
    /// Lastly, since Android can only support one transaction per time, this writer is expected to be singleton; hence
    /// for several writers - the caller will call this method on a scheduler (task scheduler).
    /// </summary>
    internal async Task<BaldwinResponse<TResponse>> PerformRequestResponseAsync<TResponse>(Action<hostToBaldwinMsg> requestModifier,
                                                                                   Func<baldwinToHostMsg, TResponse> responseParser,
                                                                                   TimeSpan? explicitWaitTime = null,
                                                                                   CancellationToken token = default,
                                                                                   bool isFireAndForget = false,
                                                                                   BaldwinWriteType writeType = BaldwinWriteType.Default,
                                                                                   Func<bool> isConnectedFunc = null)
        where TResponse : class
    {
        var characteristic = await GetCharacteristicsAsync();

        // Checks the field, not the local; both hold the same value after GetCharacteristicsAsync,
        // and null means the product has no such characteristic.
        if (_characteristic is null)
        {
            _log.Debug(() => $"Could not obtain characteristic for response {typeof(TResponse).Name}. Product does not support this property.");
            return new BaldwinResponse<TResponse>(BaldwinResponseStatus.RequestNotPerformed, "Unable to obtain Characteristic");
        }

        token.ThrowIfCancellationRequested();

        // _writeQueue.PerformWrite will ensure the actions are possible only performed sequentially, as required by
        // the Baldwin protocol.
        return await _writeQueue.PerformWrite(writeType, async () =>
        {
            // _performRequestAsyncLock will ensure the actions are only performed sequentially on this characteristic. The lock
            // must be higher in the hierachy than '_writeQueue', since the write queue may forcefully apply blocking-writes which
            // may yet again will do request responses.
            using var writeLock = await _performRequestAsyncLock.LockAsync();

            // The MTU is read for each request, so a renegotiated MTU changes how the next message
            // is split into frames.
            using var transmission = new BaldwinTransmission<TResponse>(characteristic, _mtuSizeFunc.Invoke(), requestModifier, responseParser, OnTransmissionFailure, Key, _ownerNameForLogging);

            try
            {
                _currentTransmission = transmission;

                // The transmission may replace the disconnect token source through this callback,
                // and StopListeningForChangesAsync cancels whichever source is current.
                return await transmission.PerformTransmissionAsync(token, _productDisconnectedDuringWriteCancellationTokenSource?.Token ?? CancellationToken.None,
                    newTokenSource => _productDisconnectedDuringWriteCancellationTokenSource = newTokenSource,
                    isFireAndForget, explicitWaitTime, isConnectedFunc);
            }
            finally
            {
                // Cleared before the sink is reset, so a late frame is not handed to a finished
                // transmission and partial frames don't leak into the next request.
                _currentTransmission = null;
                // Same lock as OnValueUpdated, so a reset never runs in the middle of assembling
                // an incoming frame.
                lock (_receivedProtocolFrameSink)
                {
                    // Reset all receiver states to avoid disturbance in the next iterations
                    _receivedProtocolFrameSink.Reset();
                }
            }
        });
    }
    #endregion

    #region Private Methods ---------------------------------------------------

    private async Task<ICharacteristic> GetCharacteristicsAsync()
    {
        // The lock stops concurrent callers from each calling StartUpdatesAsync and adding
        // OnValueUpdated twice.
        using (await _getCharacteristicsAsyncLock.LockAsync())
        {
            // Check again if they were set, in the case they were awaited in the beginning.
            if (_characteristic is not null)
            {
                return _characteristic;
            }

            _characteristic = await _characteristicTask;

            if (_characteristic is not null)
            {
                // Writes without response match the framed protocol, where replies come back as
                // notifications rather than write acknowledgements.
                _characteristic.WriteType = CharacteristicWriteType.WithoutResponse;
                // Updates start before the handler is attached, so a value that arrives in between
                // is not handled.
                await _characteristic.StartUpdatesAsync();
                _characteristic.ValueUpdated += OnValueUpdated;
            }

            return _characteristic;
        }
    }

    private void OnTransmissionFailure(Exception exception)
    {
        OperationFailed?.Invoke(this, new OperationFailedEventArgs(exception));
    }

    private void OnValueUpdated(object sender, CharacteristicUpdatedEventArgs e)
    {
        byte[] payload = e.Characteristic.Value;
        ReceivedPayloadResult receivedResult;
        // Notifications can arrive on a platform thread while a request's finally block resets the
        // sink, so assembly is serialised with it.
        lock (_receivedProtocolFrameSink)
        {
            receivedResult = ConvertFromWireFormat(payload, _receivedProtocolFrameSink);
        }

        if (receivedResult.HasCompletedMessage)
        {
            // Captured once because the request path may set the field to null at any moment.
            var currentTransmissionAsCaptured = _currentTransmission;
            _log.Debug(() => $@"Response assembled to a complete bwd->host message. Current transmission is '{currentTransmissionAsCaptured?.Name}'");

            if (currentTransmissionAsCaptured is not null && currentTransmissionAsCaptured.HandleResponse(receivedResult.CompletedMessage))
            {
                _log.Debug(() => $@"Current transmission handled the message; notification={GetReceivedNotificationAsText(receivedResult.CompletedMessage)}");
                return;
            }

            NotificationReceived?.Invoke(this, new BaldwinNotificationEventArgs(receivedResult.CompletedMessage));
        }
    }

    private ReceivedPayloadResult ConvertFromWireFormat(byte[] payloadContainingbaldwinToHostMsg, ReceivedProtocolFrameSink receivedProtocolFrameSink)
    {
        var receivedResult = new ReceivedPayloadResult();

        try
        {
            // One notification carries one frame; the sink collects frames until a full message is
            // present and is then reset for the next one.
            var parsed = ProtocolFraming.ParseIncomingProtocolFrame(payloadContainingbaldwinToHostMsg);
            if (parsed.Status == ReceivedFrameStatus.Accepted)
            {
                var protocolFrameAddResult = receivedProtocolFrameSink.AcceptFrame(parsed);
                if (protocolFrameAddResult)
                {
                    if (receivedProtocolFrameSink.IsComplete)
                    {
                        _log.Debug(() => $@"Data reception completed, received {receivedProtocolFrameSink.ReceivedPayload?.Length} bytes in {receivedProtocolFrameSink.Frames}");

                        receivedResult.CompletedMessage = BaldwinProtocolSerializer.GetBaldwinToHostMessage(receivedProtocolFrameSink.ReceivedPayload);
                        receivedProtocolFrameSink.Reset();
                    }
                }
                else
                {
                    // A frame the sink refuses is dropped, but frames already collected are kept.
                    _log.Warn($"Could not add incoming data to an ongoing frame-sink: {parsed}. This frame is discarded");
                }
            }
            else
            {
                _log.Warn($"Failed to parse incoming data: {parsed}");
            }
        }
        catch (Exception exception)
        {
            _log.Debug(() => $@"Payload: {string.Join(" ", payloadContainingbaldwinToHostMsg.Select(b => $"{b}"))}");
            _log.Warn("Failed to deserialize and/or parse baldwin notification message. Error message: " + exception.Message);

            if (Debugger.IsAttached)
            {
                Debugger.Break();
            }
        }

        return receivedResult;
    }
    #endregion

    #region Helper Classes ----------------------------------------------------

    private class ReceivedPayloadResult
    {
        public baldwinToHostMsg CompletedMessage { get; set; }

        public bool HasCompletedMessage => CompletedMessage is not null;
    }
    #endregion
}
