/*
 * Exposes a device's debug features over the Baldwin BLE control characteristic: the live debug
 * stream, debug levels per module, supported modules, session statistics, panic reports,
 * temperatures and touch sensitivity. Each getter builds one request through
 * _controlCharacteristic.PerformRequestResponseAsync, selects the matching response field, and
 * passes it to the base class's PerformGetSafelyAsync with a converter, a default value and a
 * label. Setters go through PerformWriteSafelyAsync and report true only when the response status
 * is Success. Live debug lines arrive as indications, are raised through DebugMessageArrived and
 * are stored in MessageCapture, which is cleared whenever streaming is turned on.
 */
using System;
using System.Collections.Generic;
using System.Threading;
using System.Threading.Tasks;
using OneApp.Syrotec.Api.Health;
using OneApp.Syrotec.Ble;
using OneApp.Syrotec.Ble.Protocol;
using OneApp.Core.Interfaces.Services;
using OneApp.Logging;
using OneApp.SharedPortableAudio.Models.Api;

namespace OneApp.Syrotec.Api
{
    internal class DebugApi : BaldwinApi
    {
        /// <summary>
        /// Shared by every instance; only Convert writes to it, when a panic report response
        /// carries a non-success status.
        /// </summary>
        private static readonly ILogger _logger = LoggerFactory.CreateLogger("DebugApi");

        /// <summary>
        /// Every request and write in this class is sent through this one characteristic, set once
        /// in the constructor.
        /// </summary>
        private readonly BaldwinControlCharacteristic _controlCharacteristic;

        /// <summary>
        /// Created in the constructor, so it is never null for callers; WriteEnableStream clears it
        /// before enabling the stream.
        /// </summary>
        public DebugMessageCapture MessageCapture { get; private set; }

        /// <summary>
        /// Raised with the raw text of each live debug indication, before that text is added to
        /// MessageCapture.
        /// </summary>
        internal event EventHandler<string> DebugMessageArrived;

        internal DebugApi(BaldwinControlCharacteristic controlCharacteristic, ITinyMessengerHub tinyMessengerHub, Func<bool> isBleConnectedFunc)
            : base(tinyMessengerHub, isBleConnectedFunc)
        {
            _controlCharacteristic = controlCharacteristic;
            this.MessageCapture = new DebugMessageCapture();
        }

        /// <summary>
        /// Only indications that carry a debugLiveInd payload are claimed by this API.
        /// </summary>
        protected internal override bool CanHandleIndication(baldwinToHostMsg message)
        {
            return message.debugLiveInd != null;
        }

        /// <summary>
        /// Does all its work synchronously and returns a completed task; receivedTime is not used.
        /// </summary>
        protected override Task OnHandleIndicatorMessageAsync(baldwinToHostMsg notificationMessage, DateTime? receivedTime = null)
        {
            if (notificationMessage.debugLiveInd != null)
            {
                var message = notificationMessage.debugLiveInd.debugLiveMsg;

                // Subscribers are notified first, so they see a message before it appears in
                // MessageCapture.
                DebugMessageArrived?.Invoke(this, message);

                this.MessageCapture.Capture(message);
            }

            return Task.CompletedTask;
        }

        /// <summary>
        /// Asks for the DebugLiveStream setting and maps the response's debugEnable to the result,
        /// passing null as the default value.
        /// </summary>
        public Task<bool?> GetStreamEnabledAsync(CancellationToken token = default)
        {
            return this.PerformGetSafelyAsync(_controlCharacteristic.PerformRequestResponseAsync<debugCmdGetRspt>(msg =>
                {
                    msg.debugCmdGetReq = new debugCmdGetReqt {debugType = debugTypet.DebugLiveStream};
                },
                msg => msg.debugCmdGetRsp,
                null,
                token), data => data.debugEnable,
                default(bool?),
                "StreamEnabled");
        }

        /// <summary>
        /// Sends the module together with the DebugLevel type; ConvertToLevel yields null when the
        /// response has no level settings.
        /// </summary>
        public Task<debugLevelt?> GetDebugLevelAsync(debugModulet module, CancellationToken token = default)
        {
            return this.PerformGetSafelyAsync(_controlCharacteristic.PerformRequestResponseAsync<debugCmdGetRspt>(msg =>
                {
                    msg.debugCmdGetReq = new debugCmdGetReqt { debugModule = module, debugType = debugTypet.DebugLevel };
                },
                msg => msg.debugCmdGetRsp,
                null,
                token), this.ConvertToLevel,
                default(debugLevelt?),
                "DebugLevel");
        }

        /// <summary>
        /// Passes an empty list rather than null as the default value, so callers can enumerate the
        /// result without a null check.
        /// </summary>
        public Task<List<debugModulet>> GetDebugModulesAsync(CancellationToken token = default)
        {
            return this.PerformGetSafelyAsync(_controlCharacteristic.PerformRequestResponseAsync<debugCmdGetRspt>(msg =>
                {
                    msg.debugCmdGetReq = new debugCmdGetReqt { debugType = debugTypet.DebugSupportedModules };
                },
                msg => msg.debugCmdGetRsp,
                null,
                token), 
                this.ConvertToModules, 
                new List<debugModulet>(),
                "SupportedModules");
        }

        /// <summary>
        /// Works in two phases: one request for the list of supported session types, then one
        /// sequential GetSession request per type. For example, three supported types lead to four
        /// round trips in total.
        /// </summary>
        public async Task<List<SessionInfo>> GetSessionStatisticsAsync(CancellationToken token = default)
        {
            var result = new List<SessionInfo>();

            var supportedSessions = await this.PerformGetSafelyAsync(_controlCharacteristic.PerformRequestResponseAsync<sessionsGetRspt>(msg =>
                    {
                        msg.sessionsGetReq = new sessionsGetReqt
                            {sessionsMsgType = sessionsMsgTypet.GetSupportedSessions};
                    },
                    msg => msg.sessionsGetRsp,
                    null,
                    token), 
                this.ConvertToSupportedSessionTypes, 
                new List<sessionTypet>(),
                "SupportedSessions");

            // When the device reports no session types, no further requests are sent and an empty
            // list is returned.
            if (supportedSessions.Count > 0)
            {
                foreach (var session in supportedSessions)
                {
                    // Each session is fetched only after the previous one completes, so requests
                    // go out one at a time.
                    var sessionData = await this.PerformGetSafelyAsync(_controlCharacteristic.PerformRequestResponseAsync<sessionsGetRspt>(msg => 
                        {
                            msg.sessionsGetReq = new sessionsGetReqt
                                { sessionType = session, sessionsMsgType = sessionsMsgTypet.GetSession };
                            }, 
                            msg => msg.sessionsGetRsp,
                            null, 
                            token),
                        (x) => this.ConvertToSessionData(session, x),
                        default(SessionInfo),
                        "SessionData");

                    // ConvertToSessionData always builds an object, so a null here is the default
                    // value given to PerformGetSafelyAsync, and that session is skipped.
                    if (sessionData != null)
                    {
                        result.Add(sessionData);
                    }
                }
            }


            return result;
        }

        /// <summary>
        /// Reads panic reports one index at a time, starting at 0, until a request yields no report
        /// or a report with a non-success status. The stop condition is therefore set by the
        /// device, not by a count.
        /// </summary>
        public async Task<List<PanicEvent>> GetPanicEventsAsync(CancellationToken token = default)
        {
            var result = new List<PanicEvent>();

            uint index = 0;

            while (true)
            {
                // Copies the index so the request lambda keeps the value for this pass even after
                // index is incremented.
                var thisIndex = index;

                var panicEvent = await this.PerformGetSafelyAsync(_controlCharacteristic.PerformRequestResponseAsync<debugCmdGetRspt>(msg =>
                    {
                        msg.debugCmdGetReq = new debugCmdGetReqt
                            {debugType = debugTypet.DebugPanicReport, debugIndex = thisIndex};
                    },
                    msg => msg.debugCmdGetRsp,
                    null,
                    token),
                    x => this.ConvertToPanicEvent(x),
                    null,
                    "PanicEvents");

                // Stops on a missing report (ConvertToPanicEvent returns null) or a failed status;
                // the failed entry is not added to the result.
                if (panicEvent == null || !panicEvent.IsSuccess)
                {
                    break;
                }

                result.Add(panicEvent);

                index++;

                // Pauses half a second after every tenth report. For example, after indices 0 to 9
                // succeed, index becomes 10, 10 % 10 is 0, and the loop waits before asking for
                // index 10.
                if (index % 10 == 0)
                {
                    await Task.Delay(500);
                }
            }

            return result;
        }

        /// <summary>
        /// Returns the response's debugTemps as they are; null is passed as the default value.
        /// </summary>
        public Task<debugTemperaturest> GetTemperaturesAsync(CancellationToken token = default)
        {
            return this.PerformGetSafelyAsync(_controlCharacteristic.PerformRequestResponseAsync<debugCmdGetRspt>(
                    msg =>
                    {
                        msg.debugCmdGetReq = new debugCmdGetReqt
                            {debugType = debugTypet.DebugTemperatures};
                    },
                    msg => msg.debugCmdGetRsp,
                    null,
                    token),
                this.ConvertToTemperature,
                null,
                "Temperatures");
        }

        /// <summary>
        /// Sends a DebugPanicReport set request with debugEnable true, built by ClearPanicEvents.
        /// </summary>
        public async Task<bool> ClearPanicEventsAsync(CancellationToken token)
        {
            var result = await this.PerformWriteSafelyAsync(() => this.ClearPanicEvents(_controlCharacteristic, token));
            return result.Status == BleApiResponseStatus.Success;
        }

        /// <summary>
        /// Sends a DebugPanicReport set request with debugEnable false, built by
        /// GeneratePanicEvents.
        /// </summary>
        public async Task<bool> CreatePanicEventAsync(CancellationToken token)
        {
            var result = await this.PerformWriteSafelyAsync(() => this.GeneratePanicEvents(_controlCharacteristic, token));
            return result.Status == BleApiResponseStatus.Success;
        }

        /// <summary>
        /// Passes the integer to the device unchanged as a DutCmdIqs269SetTouchSensitivity value;
        /// no range check is done here.
        /// </summary>
        public async Task<bool> SetTouchSensitivityAsync(int sensitivity, CancellationToken token)
        {
            var request = new dutCmdSetReqt();
            
            request.dutCmdType = dutCmdTypet.DutCmdIqs269SetTouchSensitivity;

            request.dutCmdValue = sensitivity;

            // The request object is built before the call and assigned inside the lambda when the
            // message is composed.
            var result = await this.PerformWriteSafelyAsync(() => _controlCharacteristic.PerformRequestResponseAsync<dutCmdSetRspt>(
                msg =>
                {
                    msg.dutCmdSetReq = request;
                },
                msg => msg.dutCmdSetRsp,
                token: token));

            return result.Status == BleApiResponseStatus.Success; 
        }

        /// <summary>
        /// Pairs the module and level into one debugLevelSettingst, since the set request carries
        /// both in a single field.
        /// </summary>
        internal async Task<bool> WriteDebugLevelAsync(debugModulet module, debugLevelt level, CancellationToken token)
        {
            var moduleLevel = new debugLevelSettingst()
            {
                debugModule = module,
                debugLevel = level
            };

            var result = await this.PerformWriteSafelyAsync(() => this.SetDebugLevel(moduleLevel, _controlCharacteristic, token));
            return result.Status == BleApiResponseStatus.Success;
        }

        /// <summary>
        /// Both enabling and disabling go through the same delay and the same DebugLiveStream
        /// request; only enabling clears earlier captured messages.
        /// </summary>
        internal async Task<bool> WriteEnableStream(bool enable, CancellationToken token)
        {
            if (enable)
            {
                // Clearing happens before the delay and the write, so messages left from an
                // earlier session are dropped even if the write later fails.
                this.MessageCapture.Clear();
            }

            // we must wait 2 secs or so to get the stream turned on.....
            await Task.Delay(TimeSpan.FromSeconds(2), token);
            
            // If the token is cancelled during the delay, Task.Delay throws and the stream request
            // is never sent.
            var result = await this.PerformWriteSafelyAsync(() => this.SetStreamEnabling(enable, _controlCharacteristic, token));
            return result.Status == BleApiResponseStatus.Success;
        }

        #region Helpers for building Baldwin commands

        /// <summary>
        /// Both panic report writes use the DebugPanicReport type and differ only in debugEnable
        /// and the extra true argument passed by GeneratePanicEvents.
        /// </summary>
        private Task<BaldwinResponse<debugCmdSetRspt>> ClearPanicEvents(BaldwinControlCharacteristic controlCharacteristic, CancellationToken token = default)
        {
            return controlCharacteristic.PerformRequestResponseAsync<debugCmdSetRspt>(
                msg =>
                {
                    msg.debugCmdSetReq = new debugCmdSetReqt
                        { debugType = debugTypet.DebugPanicReport, debugEnable = true };
                },
                msg => msg.debugCmdSetRsp,
                null,
                token);
        }

        private Task<BaldwinResponse<debugCmdSetRspt>> GeneratePanicEvents(BaldwinControlCharacteristic controlCharacteristic, CancellationToken token = default)
        {
            return controlCharacteristic.PerformRequestResponseAsync<debugCmdSetRspt>(
                msg =>
                {
                    msg.debugCmdSetReq = new debugCmdSetReqt
                        { debugType = debugTypet.DebugPanicReport, debugEnable = false };
                },
                msg => msg.debugCmdSetRsp,
                null,
                token,
                true);
        }

        private Task<BaldwinResponse<debugCmdSetRspt>> SetDebugLevel(debugLevelSettingst level, BaldwinControlCharacteristic controlCharacteristic, CancellationToken token = default)
        {
            return controlCharacteristic.PerformRequestResponseAsync<debugCmdSetRspt>(
                msg =>
                {
                    msg.debugCmdSetReq = new debugCmdSetReqt
                    {
                        debugType = debugTypet.DebugLevel,
                        debugLevelSettings = level
                    };
                },
                msg => msg.debugCmdSetRsp,
                null,
                token,
                true);
        }

        /// <summary>
        /// Sets debugEnable and the DebugLiveStream type on a fresh set request; the same bool both
        /// turns streaming on and turns it off.
        /// </summary>
        private Task<BaldwinResponse<debugCmdSetRspt>> SetStreamEnabling(bool enabled, BaldwinControlCharacteristic controlCharacteristic, CancellationToken token = default)
        {
            return controlCharacteristic.PerformRequestResponseAsync<debugCmdSetRspt>(msg =>
                {
                    msg.debugCmdSetReq = new debugCmdSetReqt
                    {
                        debugEnable = enabled,
                        debugType = debugTypet.DebugLiveStream
                    };
                },
                msg => msg.debugCmdSetRsp,
                null,
                token,
                true);
        }

        #endregion

        #region Helpers for converting Baldwin responses

        private debugTemperaturest ConvertToTemperature(debugCmdGetRspt response)
        {
            return response.debugTemps;
        }
        private debugLevelt? ConvertToLevel(debugCmdGetRspt response)
        {
            // Null-conditional access, so a response without debugLevelSettings gives a null level
            // instead of throwing.
            return response.debugLevelSettings?.debugLevel;
        }
        private List<debugModulet> ConvertToModules(debugCmdGetRspt response)
        {
            return response.supportedModules;
        }


        /// <summary>
        /// Returns null when the response or its panic report is missing, which GetPanicEventsAsync
        /// treats as the end of the list.
        /// </summary>
        private PanicEvent ConvertToPanicEvent(debugCmdGetRspt response)
        {
            if (response?.debugPanicReport != null)
            {
                // Missing serial number or firmware strings become empty strings, so those two
                // properties are never null.
                return new PanicEvent
                {
                    IsSuccess = this.Convert(response.Status),
                    SerialNumber = response.debugPanicReport.serialNumberString?.attrString ?? string.Empty,
                    Version = response.debugPanicReport.firmwareRevisionString?.attrString ?? string.Empty,
                    Address = response.debugPanicReport.Address,
                    Type = response.debugPanicReport.Type,
                    Index = response.debugPanicReport.Index,
                    Time = response.debugPanicReport.Time,
                    TypeDetails = response.debugPanicReport.TypeDetails
                };
            }

            return null;
        }

        /// <summary>
        /// Turns a command status into a success flag, logging a warning for any status other than
        /// CmdSuccess.
        /// </summary>
        private bool Convert(cmdStatust status)
        {
            var result = status == cmdStatust.CmdSuccess;

            if (!result)
            {
                _logger.Warn("Failed getting panic events: " + status.ToString());
            }

            return result;
        }

        private List<sessionTypet> ConvertToSupportedSessionTypes(sessionsGetRspt response)
        {
            // Falls back to an empty list when the response has no supported sessions, so
            // GetSessionStatisticsAsync sends no further requests.
            return response.supportedSessionsRsp?.supportedSessions ?? new List<sessionTypet>();
        }

        /// <summary>
        /// Builds a SessionInfo even when sessionRsp is absent, using 0 for total time and empty
        /// arrays for counts and buckets.
        /// </summary>
        private SessionInfo ConvertToSessionData(sessionTypet type, sessionsGetRspt response)
        {
            return new SessionInfo
            {
                Type = type.ToString(),
                TotalTime = response.sessionRsp?.totalTime ?? 0,
                Counts = response.sessionRsp?.Counts ?? Array.Empty<uint>(),
                TimeBuckets = response.sessionRsp?.timeBuckets ?? Array.Empty<uint>(),
            };    
        }

        #endregion
    }
}
