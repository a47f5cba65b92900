/*
 * Sends device-information, maintenance and authentication requests over a BLE control
 * characteristic, and turns the replies into app-level values. Each request is built from two
 * lambdas: one fills a field of the outgoing message, the other picks the matching field from the
 * reply. Reads are wrapped into result blocks and writes go through a safe-write helper, while
 * replies are converted into MAC bytes, production data, verification results or case-bonding
 * states. Production data is read in one request when that succeeds, and otherwise chunk by chunk,
 * with each chunk retried under a Polly pipeline. Device authentication subscribes to the
 * characteristic's notifications before it sends its request, and it may wait up to 20 seconds for
 * an indication when the device reports that it is busy awaiting user action.
 */
using System.Security.Cryptography;
using OneApp.Syrotec.Ble;
using OneApp.Syrotec.Ble.Protocol;
using OneApp.Syrotec.Ble.WriteQueue;
using OneApp.Syrotec.Models.DeviceAuthenticity;
using OneApp.Core.Managers;
using OneApp.Core.Models;
using OneApp.Core.Models.DeviceAuthenticity;
using OneApp.Core.Extensions.LazyResultBlock;
using OneApp.Core.Interfaces.Services;
using OneApp.Core.Models.Lazy;
using OneApp.Core.Models.Common;
using OneApp.Logging;
using OneApp.SharedPortableAudio.Models.Api;
using OneApp.Utilities.Threading;
using Polly;
using Polly.Retry;
using System;
using System.Diagnostics;
using System.Linq;
using System.Text;
using System.Text.RegularExpressions;
using BuildTypes = OneApp.Core.Models.Common.BuildTypes;
using LazyExtension = OneApp.Core.Models.Lazy.LazyResultExtensions;
using System.Threading.Tasks;
using System.Threading;
using OneApp.Core.Models.Enums;

namespace OneApp.Syrotec.Api
{
    /// <summary>
    /// Wraps one control characteristic, which carries every request and response here and also
    /// raises the notifications that device authentication listens to.
    /// </summary>
    internal class DeviceInfoApi : BaldwinApi
    {
        static readonly ILogger _logger = LoggerFactory.CreateLogger($"{nameof(DeviceInfoApi)}");

        /// <summary>
        /// Builds the retry pipeline for one production-data chunk. A result is retried when it is
        /// missing or does not carry an OK status.
        /// </summary>
        class ProductionDataRetryPolicy
        {
            /// <summary>
            /// Create a retry policy for checking and retrying status of the data production retrieve
            /// </summary>
            /// <returns></returns>
            public ResiliencePipeline<authDeviceGetProductionDataRspt> CreatePipeline()
            {
                // With four retries and the doubling delay below, the waits are 100, 200, 400 and
                // 800 ms, so a chunk that keeps failing costs about 1.5 s of delay before its last
                // outcome is returned to the caller.
                var options = new RetryStrategyOptions<authDeviceGetProductionDataRspt>
                {
                    MaxRetryAttempts = 4, // limit on retries to 4, which means 5 total attempts
                    DelayGenerator = DelayGenerator, // Generate delays between retries
                    ShouldHandle = ShouldHandle, // Check if retry is required
                };

                return new ResiliencePipelineBuilder<authDeviceGetProductionDataRspt>()
                    .AddRetry(options) // 4 times retry with exponential backoff
                    .Build();
            }

            /// <summary>
            /// Calculate the delay between retries, exponential backoff
            /// </summary>
            /// <param name="args"></param>
            /// <returns></returns>
            private ValueTask<TimeSpan?> DelayGenerator(RetryDelayGeneratorArguments<authDeviceGetProductionDataRspt> args)
            {
                // For example, on attempt 0 the formula gives max(100 * 2^0, 1) = 100 ms, and each
                // larger attempt number doubles the delay.
                return new ValueTask<TimeSpan?>(TimeSpan.FromMilliseconds(
                    Math.Max(
                        100 * Math.Pow(2, args.AttemptNumber), // Exponential backoff
                        1))); // At least 1 millisecond
            }

            /// <summary>
            /// Determine if we should handle the retry based on the status of the response
            /// </summary>
            /// <param name="args"></param>
            /// <returns></returns>
            private ValueTask<bool> ShouldHandle(RetryPredicateArguments<authDeviceGetProductionDataRspt> args)
            {
                // A failed request comes back as null, and Polly also leaves Result at its default
                // when the outcome holds an exception, so both cases are retried here.
                if (args.Outcome.Result == null)
                    return new ValueTask<bool>(true);

                // Any non-OK device status, including a busy status, is treated as transient and
                // retried.
                if (args.Outcome.Result.Status != cmdStatust.CmdOk)
                    return new ValueTask<bool>(true);

                return new ValueTask<bool>(false);
            }
        }

        /// <summary>
        /// Shared by every request in this class; GetDeviceAuthAsync also attaches a notification
        /// handler to it for the length of one call.
        /// </summary>
        private readonly BaldwinControlCharacteristic _controlCharacteristic;

        /// <summary>
        /// Backing task for MACAddress; it is passed by reference so the lazy helper can store the
        /// task it creates.
        /// </summary>
        private Task<byte[]> _macAddressTask;

        internal DeviceInfoApi(BaldwinControlCharacteristic controlCharacteristic, ITinyMessengerHub tinyMessengerHub, Func<bool> isBleConnectedFunc)
            : base(tinyMessengerHub, isBleConnectedFunc)
        {
            _controlCharacteristic = controlCharacteristic;
        }

        /// <summary>
        /// The lazy block calls GetMacAddressAsync with no cancellation token, and it yields null
        /// bytes when the read or the parsing fails.
        /// </summary>
        internal LazyResultBlock<byte[]> MACAddress => CreateAndAssignLazyResultBlock(ref _macAddressTask, () => GetMacAddressAsync());

        internal Task<BleApiResponse> WriteDeviceNameAsync(string name, CancellationToken token)
        {
            // The name is sent as given inside a deviceNamet wrapper; no length or character check
            // is made here.
            return PerformWriteSafelyAsync(() => SetDeviceNameAsync(name, _controlCharacteristic, token));
        }

        public async Task<bool> SetDeviceRebootAsync(CancellationToken token = default)
        {
            // Success is judged only by the wrapper's status after the safe-write helper runs; the
            // body of the reboot response is not inspected.
            var response = await PerformWriteSafelyAsync(() => _controlCharacteristic.PerformRequestResponseAsync(
                msg => msg.rebootSetReq = new rebootSetReqt(),
                msg => msg.rebootSetRsp,
                null,
                token,
                true));

            return response.Status == BleApiResponseStatus.Success;
        }

        public async Task<bool> SetDeviceFactoryResetAsync(CancellationToken token = default)
        {
            // Same request shape as the reboot above, with only the request field and response
            // field swapped for the factory-reset pair.
            var response = await PerformWriteSafelyAsync(() => _controlCharacteristic.PerformRequestResponseAsync(
                msg => msg.factoryResetSetReq = new factoryResetSetReqt(),
                msg => msg.factoryResetSetRsp,
                null,
                token,
                true));

            return response.Status == BleApiResponseStatus.Success;
        }

        #region Device Info
        internal async Task<ResultBlock<string>> GetMacAddressStringAsync(CancellationToken token = default)
        {
            var performRequestResponseAsync = GetDeviceMacAddressAsync(_controlCharacteristic, token);
            // Returns the MAC text as the device reports it; GetMacAddressAsync turns that text
            // into bytes.
            return await PerformGetWithResultBlockAsync<string, bdAddrGetRspt>(
                performRequestResponseAsync,
                data => data.bdAddr.macAddr,
                "Baldwin MacAddress Fetch");
        }

        internal async Task<ResultBlock<string>> GetDeviceNameAsync(CancellationToken token = default)
        {
            var perfromRequestResponseAsync = GetDeviceNameAsync(_controlCharacteristic, token);
            // The null-conditional means a reply without a deviceName wrapper yields a null name
            // rather than throwing inside the selector.
            return await PerformGetWithResultBlockAsync<string, deviceNameGetRspt>(
                perfromRequestResponseAsync,
                data => data.deviceName?.deviceName,
                "Baldwin DeviceName Fetch");
        }

        internal async Task<ResultBlock<string>> GetDeviceLocaleAsync(CancellationToken token = default)
        {
            var perfromRequestResponseAsync = GetDeviceLocaleAsync(_controlCharacteristic, token);
            // The request below asks only for the locale-string attribute, so attrString holds the
            // locale text.
            return await PerformGetWithResultBlockAsync<string, deviceInfoV2GetRspt>(
                perfromRequestResponseAsync,
                data => data.Value.attrString,
                "Baldwin device info");
        }


        #endregion Device Info

        #region Baldwin BLE Services Response

        private Task<BaldwinResponse<deviceInfoGetRspt>> GetDeviceInfoAsync(BaldwinControlCharacteristic controlCharacteristic, CancellationToken token = default)
        {
            return controlCharacteristic.PerformRequestResponseAsync(
                msg => msg.deviceInfoGetReq = new deviceInfoGetReqt(),
                msg => msg.deviceInfoGetRsp,
                token: token);
        }

        /// <summary>
        /// Each request helper below sets exactly one request field on the outgoing message and
        /// reads the matching response field from the reply.
        /// </summary>
        private Task<BaldwinResponse<deviceNameGetRspt>> GetDeviceNameAsync(BaldwinControlCharacteristic controlCharacteristic, CancellationToken token = default)
        {
            return controlCharacteristic.PerformRequestResponseAsync(
                msg => msg.deviceNameGetReq = new deviceNameGetReqt(),
                msg => msg.deviceNameGetRsp,
                token: token);
        }

        private Task<BaldwinResponse<deviceNameSetRspt>> SetDeviceNameAsync(string newName, BaldwinControlCharacteristic controlCharacteristic, CancellationToken token = default)
        {
            return controlCharacteristic.PerformRequestResponseAsync(
                msg => msg.deviceNameSetReq = new deviceNameSetReqt
                {
                    deviceName = new deviceNamet
                    {
                        deviceName = newName,
                    }
                },
                msg => msg.deviceNameSetRsp,
                token: token);
        }

        private Task<BaldwinResponse<bdAddrGetRspt>> GetDeviceMacAddressAsync(BaldwinControlCharacteristic controlCharacteristic, CancellationToken token = default)
        {
            return controlCharacteristic.PerformRequestResponseAsync(
                msg => msg.bdAddrGetReq = new bdAddrGetReqt(),
                msg => msg.bdAddrGetRsp,
                token: token);
        }

        private Task<BaldwinResponse<rssiStrengthGetRspt>> GetDeviceRssiStrengthAsync(BaldwinControlCharacteristic controlCharacteristic, CancellationToken token = default)
        {
            return controlCharacteristic.PerformRequestResponseAsync(
                msg => msg.rssiStrengthGetReq = new rssiStrengthGetReqt(),
                msg => msg.rssiStrengthGetRsp,
                token: token);
        }

        private Task<BaldwinResponse<deviceInfoV2GetRspt>> GetDeviceLocaleAsync(BaldwinControlCharacteristic controlCharacteristic, CancellationToken token = default)
        {
            return controlCharacteristic.PerformRequestResponseAsync(
                msg => msg.deviceInfoV2GetReq = new deviceInfoV2GetReqt() { Attribute = deviceInfoAttributet.deviceInfoAttributelocaleString },
                msg => msg.deviceInfoV2GetRsp,
                token: token);
        }

        /// <summary>
        /// Single-shot read of all production data; GetProductionDataAsync falls back to the
        /// chunked read when this does not succeed.
        /// </summary>
        private Task<BaldwinResponse<authReadoutProductionDataRspt>> GetDeviceProductionDataAsync(BaldwinControlCharacteristic controlCharacteristic, CancellationToken token)
        {
            return controlCharacteristic.PerformRequestResponseAsync(
                msg => msg.authReadProdDataReq = new authReadoutProductionDataReqt(),
                msg => msg.authReadProdDataRsp,
                token: token);
        }

        private Task<BaldwinResponse<authDeviceVerifyRspt>> GetDeviceAuthVerificationAsync(BaldwinControlCharacteristic controlCharacteristic, bool requiresUserInteraction, string timeStamp, CancellationToken token)
        {
            // isUserActionReq tells the device whether to wait for a user action before it signs;
            // the timestamp is passed through unchanged.
            return controlCharacteristic.PerformRequestResponseAsync(
                msg => msg.authDeviceVerifyReq = new authDeviceVerifyReqt()
                {
                    isUserActionReq = requiresUserInteraction,
                    Timestamp = timeStamp
                },
                msg => msg.authDeviceVerifyRsp,
                token: token);
        }

        /// <summary>
        /// Requests chunks in order, starting at 0, and concatenates their text. Any chunk that
        /// still fails after its retries discards everything gathered so far and returns an empty
        /// string.
        /// </summary>
        private async Task<string> GetProductionDataByChunksAsync(CancellationToken token)
        {
            var deviceProductionData = string.Empty;

            var currentChunk = 0;

            var productionDataRetryPolicy = new ProductionDataRetryPolicy();

            authDeviceGetProductionDataRspt productionDataChunk;

            do
            {
                // The local function reads currentChunk when it runs, so every retry inside the
                // pipeline requests the same chunk number.
                async ValueTask<authDeviceGetProductionDataRspt> PerformProductionDataDeviceRequest(CancellationToken cancellationToken)
                {
                    return await  GetDeviceProductionDataChunkAsync(currentChunk, cancellationToken);
                }

                // A fresh pipeline is built for each chunk, so each chunk gets its own full budget
                // of four retries. Once the retries are used up, the last outcome is returned, and
                // the checks below then see it.
                productionDataChunk = await productionDataRetryPolicy.CreatePipeline()
                    .ExecuteAsync(PerformProductionDataDeviceRequest, token);

                // Null means the safe-get helper fell back after every attempt failed. Clearing
                // the text ensures the caller never gets partial data.
                if (productionDataChunk == null)
                {
                    _logger.Error("Chunk is null");
                    deviceProductionData = string.Empty;
                    break;
                }

                if (productionDataChunk.Status != cmdStatust.CmdOk) //Do not retry in case we have errors
                {
                    _logger.Error("Chunk is not a success");
                    deviceProductionData = string.Empty;
                    break;
                }

                // Only debug builds compare the requested chunk number with the one the device
                // reports. A mismatch is logged and may break into the debugger, but the chunk is
                // still appended.
                if (StaticBuildTypeManager.CurrentBuildType == BuildTypes.Debug && currentChunk != productionDataChunk.ChunkNumber)
                {
                    _logger.Error("Chunk number is not as expected, any production data retrieved, has not been finalized.");

                    if (Debugger.IsAttached)
                    {
                        Debugger.Break();
                    }
                }

                // Chunks are joined in the order they are received, with no separator.
                deviceProductionData += productionDataChunk.DataChunk;
                currentChunk++;
            } while (productionDataChunk?.ChunkNumber < productionDataChunk?.NumberOfChunks - 1);

            return deviceProductionData;
        }
        #endregion Baldwin BLE Services Response

        #region Convert Data

        /// <summary>
        /// Any exception, including a parse failure in Convert(string), is logged and turned into a
        /// null result, so callers of MACAddress never see it thrown.
        /// </summary>
        private async Task<byte[]?> GetMacAddressAsync(CancellationToken token = default)
        {
            try
            {
                var macString = await GetMacAddressStringAsync(token);
                if (macString.IsSuccess)
                {
                    return Convert(macString.Result);
                }
            }
            catch (Exception ex)
            {
                _logger.Error(ex, "Baldwin MacAddress Fetch failed");
            }

            return null;
        }

        /// <summary>
        /// Tries the single-shot read first and chunks only when that fails. A null or empty final
        /// string is reported as null, not as an empty DeviceProductionData.
        /// </summary>
        public async Task<DeviceProductionData?> GetProductionDataAsync(CancellationToken token = default)
        {
            var result = string.Empty;

            var productionData = await GetDeviceProductionDataAsync(_controlCharacteristic, token);

            if (productionData.IsSuccess)
            {
                result = productionData.Data.DataJson;
            }
            else
            {
                result = await GetProductionDataByChunksAsync(token);
            }

            return string.IsNullOrEmpty(result) ? null : new DeviceProductionData
            {
                ProductionData = result
            };
        }

        /// <summary>
        /// Get host authentication data for device authentication
        /// </summary>
        /// <param name="timestamp"></param>
        /// <returns></returns>
        public async Task<DeviceVerificationResult> GetDeviceAuthAsync(
            string timestamp,
            bool isUserAction,
            CancellationToken token = default)
        {
            // Completed at most once by the notification handler; TrySetResult ignores any later
            // indications.
            var completionSource = new TaskCompletionSource<DeviceVerificationResult>();

            // Real time indication event handler.
            // This will be called if the device requires user interaction to verify the mobile and the device.
            EventHandler<BaldwinNotificationEventArgs> interactionEventHandler = (s, e) =>
            {
                // Notifications of other kinds are ignored, and so are indications that do not
                // convert to a valid result.
                if (e.NotificationMessage?.authDeviceVerifyInd != null)
                {
                    var res = Convert(e.NotificationMessage.authDeviceVerifyInd);
                    if (res.IsValid && (!completionSource.Task.IsCompleted))
                    {
                        Safe.Call(
                            actionToCall: () =>
                            {
                                completionSource.TrySetResult(res);
                            },
                            exceptionCallback: ex => _logger.Error($"Caught exception from BLE indication. Message={ex.Message}"));

                        return;
                    }
                }
            };

            // Add the event handler
            _controlCharacteristic.NotificationReceived += interactionEventHandler;
            // The handler is attached before the request is sent, so an indication that arrives
            // while the initial response is still pending is not lost.
            try
            {
                // Wait for the response as normal, this is the method that performs the initial request.
                var response = await GetDeviceAuthVerificationAsync(
                    _controlCharacteristic,
                    isUserAction,
                    timestamp,
                    token);

                // An unsuccessful response skips every branch and leads to the null return at the
                // end, after the handler has been removed.
                if (response.IsSuccess)
                {
                    // If the response is busy, it means the device is waiting for user interaction.
                    if (isUserAction)
                    {
                        // Waiting for an indication happens only when user action was requested
                        // and the device answers busy; any other status is converted straight from
                        // the response.
                        if (response.Data?.Status == cmdStatust.CmdOperationBusy)
                        {
                            _logger.Info("Start listening for user interaction, awaiting BLE indications for 20 seconds");

                            // Then we wait for either the response from the indication event handler,
                            // or we wait for the timeout to expire if we didn't get a response in time.
                            await Task.WhenAny(
                                task1: completionSource.Task,
                                task2: Task.Delay(TimeSpan.FromSeconds(20), token)
                            );

                            // The indication can race the timeout, so completion is checked again
                            // after WhenAny instead of assuming which task won.
                            if (completionSource.Task.IsCompleted)
                            {
                                _logger.Info("Received data on user interaction");
                                return completionSource.Task.Result;
                            }

                            _logger.Warn("Did not receive a user interaction within 20 seconds");
                            return new DeviceVerificationResult
                            {
                                TimedOut = true
                            };
                        }
                    }

                    return Convert(response.Data);
                }
            }
            finally
            {
                // Remove the event handler for this command, to ensure no other cases catch this.
                _controlCharacteristic.NotificationReceived -= interactionEventHandler;
            }

            return null;
        }

        /// <summary>
        /// Convert the device response into a DeviceVerificationResult
        /// </summary>
        /// <param name="deviceResponse"></param>
        /// <returns></returns>
        private DeviceVerificationResult? Convert(authDeviceVerifyRspt deviceResponse)
        {
            // Returns null when there is no response; the indication overload below has no such
            // check.
            if (deviceResponse == null)
                return null;

            return new DeviceVerificationResult
            {
                DataHash = deviceResponse.dataHashs?.SelectMany(BitConverter.GetBytes).ToArray(),
                SignedData = deviceResponse.signedDatas?.SelectMany(BitConverter.GetBytes).ToArray(),
                DataToSign = deviceResponse.dataToSign,
            };
        }

        /// <summary>
        /// Convert the device indication into a DeviceVerificationResult
        /// </summary>
        /// <param name="authDeviceVerifyInd"></param>
        /// <returns></returns>
        private DeviceVerificationResult? Convert(authDeviceVerifyIndt authDeviceVerifyInd)
        {
            // Maps the indication the same way as the response overload, so callers cannot tell
            // which path produced the result.
            return new DeviceVerificationResult
            {
                DataHash = authDeviceVerifyInd.dataHashs?.SelectMany(BitConverter.GetBytes).ToArray(),
                SignedData = authDeviceVerifyInd.signedDatas?.SelectMany(BitConverter.GetBytes).ToArray(),
                DataToSign = authDeviceVerifyInd.dataToSign,
            };
        }

        /// <summary>
        /// Accepts either colon-separated or plain hex text. For example, "A1B2C3D4E5F6" becomes
        /// "A1:B2:C3:D4:E5:F6" and then the six bytes 0xA1 to 0xF6.
        /// </summary>
        private byte[] Convert(string macaddress)
        {
            if (!macaddress.Contains(':'))
            {
                // The lookahead (?!$) keeps a colon from being added after the final pair.
                macaddress = Regex.Replace(macaddress, ".{2}(?!$)", "$0:");
            }

            // Each part is parsed as base-16; a part that is not valid hex throws, and
            // GetMacAddressAsync catches it.
            return macaddress.Split(':').Select(x => System.Convert.ToByte(x, 16)).ToArray();
        }

        private async Task<authDeviceGetProductionDataRspt> GetDeviceProductionDataChunkAsync(int chunkNumber, CancellationToken token)
        {
            var request = new authDeviceGetProductionDataReqt
            {
                ChunkNumber = (uint)chunkNumber
            };

            // The null fallback turns any failed exchange into a null result, which the retry
            // predicate treats as a reason to try again.
            var result = await PerformGetSafelyAsync(_controlCharacteristic.PerformRequestResponseAsync(
                msg => msg.authDeviceGetProductionDataReq = request,
                data => data.authDeviceGetProductionDataRsp,
                token: token), data => data, fallbackValue: null, $"Device Authentication Fetch chunk number: {chunkNumber}");

            return result;
        }

        private async Task<caseBondingSetRspt> GetDeviceCaseSecureConnectionAsync(BaldwinControlCharacteristic controlCharacteristic, CancellationToken token, uint windowDurationInSeconds)
        {
            // A failed exchange yields null, which GetCaseSecureConnectionAsync maps to the Unkown
            // status.
            var result = await PerformGetSafelyAsync(controlCharacteristic.PerformRequestResponseAsync(
                msg => msg.caseBondingSetReq = new caseBondingSetReqt()
                {
                    DurationInSeconds = windowDurationInSeconds
                },
                data => data.caseBondingSetRsp,
                token: token), data => data, fallbackValue: null, $"Requested Case Secure Connection with duration: {windowDurationInSeconds} seconds");


            return result;
        }

        /// <summary>
        /// Asks the case to open a bonding window of the given length and reports the state the
        /// device answers with.
        /// </summary>
        public async Task<CaseSecureConnectionStatusEnum> GetCaseSecureConnectionAsync(int windowDurationInSeconds, CancellationToken token = default)
        {
            var data = await GetDeviceCaseSecureConnectionAsync(_controlCharacteristic, token, (uint)windowDurationInSeconds);

            return Convert(data?.caseBondingStatus);
        }

        private CaseSecureConnectionStatusEnum Convert(caseBondingStatust? dataCaseBondingStatus)
        {
            // A null status, when the request failed, and any status not listed below both fall
            // through to Unkown.
            return dataCaseBondingStatus switch
            {
                caseBondingStatust.CaseBondingNa => CaseSecureConnectionStatusEnum.Idle,
                caseBondingStatust.CaseBondingWindowOpen => CaseSecureConnectionStatusEnum.WindowStarted,
                caseBondingStatust.CaseBondingCaseNotPresent => CaseSecureConnectionStatusEnum.CaseNotPresent,
                _ => CaseSecureConnectionStatusEnum.Unkown,
            };
        }     
        #endregion Convert Data
    }
}
