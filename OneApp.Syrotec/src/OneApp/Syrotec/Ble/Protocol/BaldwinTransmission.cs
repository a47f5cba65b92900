/*
 * Runs one request/response exchange with a Baldwin device over a BLE characteristic.
 * PerformTransmissionAsync builds a hostToBaldwinMsg, sets the optional key and applies the
 * request modifier. It serializes the message, splits it into MTU-sized frames and writes them one
 * at a time through the BLE scheduler. If a response is expected, it then waits on a completion
 * source. HandleResponse completes that source when an incoming baldwinToHostMsg parses as this
 * transmission's response type. The send loop and HandleResponse also share a termination flag.
 * Every outcome, including exceptions and cancellation, comes back as a BaldwinResponse status
 * rather than a thrown error.
 */
namespace OneApp.Syrotec.Ble.Protocol
{
    using System;
    using System.Threading;
    using System.Threading.Tasks;
    using OneApp.Logging;
    using OneApp.SharedPlatforms.Ble;
    using OneApp.Utilities;
    using OneApp.Utilities.Threading;
    using Plugin.BLE.Abstractions.Contracts;

    /// <summary>
    /// Represents the end-to-end transmission from a request to the response
    /// </summary>
    internal class BaldwinTransmission<TResponse> : IDisposable, IBaldwinTransmission
            where TResponse : class
    {
        private static readonly ILogger _log = LoggerFactory.CreateLogger("BaldwinTransmission");
        /// <summary>
        /// Completed only by HandleResponse and awaited in PerformTransmissionAsync. It is created
        /// once per instance, so a transmission produces at most one result.
        /// </summary>
        private readonly TaskCompletionSource<TResponse> _resultCompletionSource;
        /// <summary>
        /// Must return null for messages that are not this transmission's response; any non-null
        /// return is taken as the response.
        /// </summary>
        private readonly Func<baldwinToHostMsg, TResponse> _responseParserFunc;
        /// <summary>
        /// Used when PerformTransmissionAsync gets no explicitWaitTime.
        /// </summary>
        private readonly TimeSpan _defaultResponseWaitTime = TimeSpan.FromSeconds(4);
        /// <summary>
        /// Passed to ProtocolFraming.SplitIntoProtocolFrames as the frame size limit.
        /// </summary>
        private readonly int _mtuSize;
        /// <summary>
        /// Fills in the request body after the key has been set, so it can still overwrite the key.
        /// </summary>
        private readonly Action<hostToBaldwinMsg> _requestModifier;
        private readonly string _ownerNameForLogging;

        /// <summary>
        /// The actual GATT characteristic to send Baldwin frames to
        /// </summary>
        private ICharacteristic _characteristic;

        private bool _shouldRestartTransmission;
        /// <summary>
        /// Set by HandleResponse when the device reports an unrecognized command. The send loop
        /// reads it after each frame.
        /// </summary>
        private bool _shouldTerminateTransmission;
        /// <summary>
        /// Receives exceptions thrown while frames are being sent. Dispose sets it to null.
        /// </summary>
        private Action<Exception> _exceptionCallback;

        internal BaldwinTransmission(
            ICharacteristic characteristic,
            int mtuSize,
            Action<hostToBaldwinMsg> requestModifier,
            Func<baldwinToHostMsg, TResponse> responseParserFunc,
            Action<Exception> exceptionCallback,
            uint? key,
            string ownerNameForLogging = "")
        {
            this._characteristic = characteristic;
            this._mtuSize = mtuSize;
            this._requestModifier = requestModifier;
            this._responseParserFunc = responseParserFunc;
            this._exceptionCallback = exceptionCallback;
            this._ownerNameForLogging = ownerNameForLogging;
            this._resultCompletionSource = new TaskCompletionSource<TResponse>();
            this.Key = key;
            // For example, a TResponse named Foo gives "Transmission[Foo]".
            this.Name = "Transmission[" + typeof(TResponse).Name + "]";
        }

        public string Name { get; }

        public uint? Key { get; }

        /// <summary>
        /// Only drops the characteristic and callback references; the completion source and flags
        /// are left as they are.
        /// </summary>
        public void Dispose()
        {
            this._characteristic = null;
            this._exceptionCallback = null;
        }

        /// <summary>
        /// Performs the transmission of a request and returns the task for awaiting the response
        /// </summary>
        public async Task<BaldwinResponse<TResponse>> PerformTransmissionAsync(
            CancellationToken token,
            CancellationToken lastTransmissionCancellationToken,
            Action<CancellationTokenSource> callbackNewTransmissionCancellationSource,
            bool isFireAndForget,
            TimeSpan? explicitWaitTime = null,
            Func<bool> isConnectedFunc = null,
            string debuggingIdentifier = "")
        {
            // Both catch blocks below turn errors into response statuses, so callers test
            // IsSuccess instead of catching.
            try
            {
                _log.Info("Perform transmission '" + this._ownerNameForLogging + "' started; response=" + typeof(TResponse).Name);
                // If an earlier transmission was cancelled, this throws before anything is sent,
                // and the result is a Cancelled status.
                lastTransmissionCancellationToken.ThrowIfCancellationRequested();

                var requestBase = new hostToBaldwinMsg();
                // When Key is null, the request keeps the message's default key value.
                if (this.Key.HasValue)
                {
                    requestBase.Key = this.Key.Value;
                }

                this._requestModifier(requestBase);
                var byteRequest = BaldwinProtocolSerializer.ConvertToWireFormat(requestBase);

                var protocolFrames = ProtocolFraming.SplitIntoProtocolFrames(
                    byteRequest,
                    this._mtuSize);

                // A fresh source is made for each transmission and handed to the caller, so the
                // caller can cancel both this send and the response wait.
                var newTransmissionCancellationTokenSource = new CancellationTokenSource();
                CancellationToken newToken = newTransmissionCancellationTokenSource.Token;
                callbackNewTransmissionCancellationSource?.Invoke(newTransmissionCancellationTokenSource);

                // A false result covers write errors, a termination requested by HandleResponse,
                // and exceptions caught in the send loop.
                var writeResult = await this.SendProtocolFramesAsync(protocolFrames, newToken, isConnectedFunc, debuggingIdentifier);

                // The caller's token is not passed to the write or the wait. It is only checked
                // here, so a cancellation raised during the write gives Cancelled even if the
                // write succeeded.
                newToken.ThrowIfCancellationRequested();
                token.ThrowIfCancellationRequested();

                if (writeResult == false)
                {
                    _log.Info("Failed to perform write to control endpoint for response type: owner=" + this._ownerNameForLogging + ", response=" + typeof(TResponse).Name);
                    return new BaldwinResponse<TResponse>(
                        BaldwinResponseStatus.FailedToWriteToCharacteristic,
                        $"Failed to perform a write operation to the control characteristic");
                }

                // Returns without waiting for a response. The FireAndForgetSuccess status makes
                // IsSuccess true even though Data is null.
                if (isFireAndForget)
                {
                    _log.Info($"Perform transmission ended; " +
                        $"Fire-n-forget completed for request type: owner={this._ownerNameForLogging}, response={typeof(TResponse).Name}, returning null");
                    return new BaldwinResponse<TResponse>(BaldwinResponseStatus.FireAndForgetSuccess, null);
                }

                _log.Info("Awaits notifications for response to arrive; " + this._ownerNameForLogging + ", response=" + typeof(TResponse).Name);

                var timeOut = explicitWaitTime ?? this._defaultResponseWaitTime;

                // Any non-success result from the waiter is reported as a Timeout status.
                var waiterResult = await BackgroundTask.WaitWithTimeoutAsync(this._resultCompletionSource.Task, timeOut, newToken);
                if (!waiterResult.IsSuccess)
                {
                    _log.Info($"Timed out ({timeOut}) waiting for successful completion of write for response type: " +
                        $"owner={this._ownerNameForLogging}, response={typeof(TResponse).Name}");
                    return new BaldwinResponse<TResponse>(
                        BaldwinResponseStatus.Timeout,
                        $"Did not receive response notification for {typeof(TResponse).Name} within {timeOut.TotalSeconds}sec: " +
                            $"owner={this._ownerNameForLogging}, response={typeof(TResponse).Name}");
                }

                _log.Info("Perform transmission '" + this._ownerNameForLogging + "' ended; response=" + typeof(TResponse).Name);
                // The data is non-null here, because HandleResponse only completes the source with
                // a non-null parsed response.
                return new BaldwinResponse<TResponse>(waiterResult.Data);
            }
            catch (OperationCanceledException)
            {
                // Catches cancellation from either token and from the waiter, and reports it as
                // Cancelled rather than Failure.
                _log.Info($"Cancellation during WriteAsync and received notifications back characteristic for response type: {typeof(TResponse)}");
                return new BaldwinResponse<TResponse>(BaldwinResponseStatus.Cancelled,
                           "CancellationToken was raised: " +
                           "owner=" + this._ownerNameForLogging + ", response=" + typeof(TResponse).Name);
            }
            catch (Exception e)
            {
                // Any other exception, including one thrown by the request modifier or the
                // serializer, becomes a Failure status carrying the exception message.
                _log.Warn(e, $"Failed to perform WriteAsync and received notifications back characteristic for response type: {typeof(TResponse)}");
                return new BaldwinResponse<TResponse>(
                    BaldwinResponseStatus.Failure,
                    $"Failed to perform request/response on characteristic: " +
                        $"owner={this._ownerNameForLogging}, response={typeof(TResponse).Name}. Exception message: {e.Message}");
            }
        }

        /// <summary>
        /// Handles the Baldwin Protocol Response and calls a completion or exception depending on response
        /// </summary>
        public bool HandleResponse(baldwinToHostMsg message)
        {
            // The message counts as handled, but no result is set. Remaining frames are skipped,
            // and the send then reports FailedToWriteToCharacteristic. If every frame had already
            // been written, the waiter runs until it times out.
            if (message?.commandNotRecognizedInd != null)
            {
                // abort the rest of the frame sends
                this._shouldTerminateTransmission = true;
                return true;
            }

            // A null message is never passed to the parser and gives false.
            var actualResponse = message != null ? this._responseParserFunc(message) : null;
            if (actualResponse != null)
            {
                // TrySetResult ignores any later matching message, yet this method still returns
                // true for it.
                this._resultCompletionSource.TrySetResult(actualResponse);
                return true;
            }

            // False means the message was neither an unrecognized-command indication nor a
            // response this parser accepts.
            return false;
        }

        /// <summary>
        /// Sends the protocol frames to the device control characteristic and awaits completion
        /// </summary>
        private async Task<bool> SendProtocolFramesAsync(ProtocolFrame[] protocolFrames, CancellationToken token, Func<bool> isConnectedFunc = null, string debuggingIdentifier ="")
        {
            // The lambda form builds the log text only when debug logging runs.
            _log.Debug(() => $"Start transmission of {protocolFrames.Length} frames for response type ${typeof(TResponse).Name}; owner={this._ownerNameForLogging}");

            var restartCount = 0;
            try
            {
                for (var frameIndex = 0; frameIndex < protocolFrames.Length; frameIndex++)
                {
                    var frameToSend = protocolFrames[frameIndex];

                    // After Dispose the characteristic is null, so no write happens for this
                    // frame.
                    if (this._characteristic != null)
                    {
                        // Each write is queued through the shared BleScheduler together with the
                        // connection check and identifier. Any non-zero result ends the send as
                        // failed.
                        var writeResult = await BleScheduler.Instance.EnqueueAsync(() => this._characteristic.WriteAsync(frameToSend.FrameData, token), debuggingIdentifier, isConnectedFunc);
                        if (writeResult != 0)
                        {
                            _log.Info(
                                $"Failed in transmission during frame {frameIndex + 1} of {protocolFrames.Length} for response type ${typeof(TResponse).Name}; owner={this._ownerNameForLogging}");
                            return false;
                        }
                    }

                    // Checked after every frame write, so an unrecognized-command indication stops
                    // the remaining frames as soon as the current write returns.
                    if (this._shouldTerminateTransmission)
                    {
                        _log.Info(
                            $"Terminating transmission after transmission of frame {frameIndex + 1} of {protocolFrames.Length} for response type ${typeof(TResponse).Name}; owner={this._ownerNameForLogging}");
                        return false;
                    }

                    if (this._shouldRestartTransmission)
                    {
                        // The count is checked before it is incremented, so up to 11 restarts are
                        // carried out and the 12th request gives up.
                        if (restartCount > 10)
                        {
                            _log.Warn(
                                $"Restarted frame transmission {restartCount} times, abandoning transmission for response type ${typeof(TResponse).Name}; owner={this._ownerNameForLogging}");
                            return false;
                        }

                        restartCount++;
                        _log.Warn(
                        $"Detected the need to restart transmission of frames, performing restart: {restartCount} for response type ${typeof(TResponse).Name}; owner={this._ownerNameForLogging}");
                        frameIndex = 0;
                        this._shouldRestartTransmission = false;
                    }
                }
            }
            catch (Exception ex)
            {
                // An exception here goes to the callback and the send is reported as failed.
                this._exceptionCallback?.Invoke(ex);
                // The exception is reported only through the callback; PerformTransmissionAsync
                // sees just the false result.
                return false;
            }

            _log.Debug(() => $"Successfully transmitted {protocolFrames.Length} frames for response type ${typeof(TResponse).Name}; owner={this._ownerNameForLogging}");
            return true;
        }
    }
}
