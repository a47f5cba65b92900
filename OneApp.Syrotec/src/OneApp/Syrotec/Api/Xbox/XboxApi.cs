/*
 * Controls and tracks a gaming connection over BLE by sending request messages through the Baldwin
 * control characteristic and turning protocol status enums into XboxStatus values. The connect,
 * disconnect and pair-and-connect methods each build one action request, run it through
 * PerformWriteSafelyAsync with throwing turned off, and return whether the reply status was
 * Success. The current status lives in _xboxStatusTask. The XboxStatus block gets its value from
 * GetXboxStatusAsync, and incoming status indications overwrite the same field before raising
 * XboxStatusChanged.
 */
using System;
using System.Threading;
using System.Threading.Tasks;
using OneApp.Syrotec.Ble;
using OneApp.Syrotec.Ble.Protocol;
using OneApp.Core.Interfaces.Services;
using OneApp.Core.Models.Lazy;
using OneApp.Core.Models.Product.Xbox;
using OneApp.Logging;

namespace OneApp.Syrotec.Api.Xbox
{
    internal class XboxApi : BaldwinApi
    {
        private static readonly ILogger _logger = LoggerFactory.CreateLogger(nameof(XboxApi));
        private readonly BaldwinControlCharacteristic _characteristic;
        /// <summary>
        /// Cached status task. It is passed by ref to the base lazy-block helper and is replaced by
        /// a completed task whenever a status indication arrives.
        /// </summary>
        private Task<XboxStatus> _xboxStatusTask;

        public XboxApi(BaldwinControlCharacteristic controlCharacteristic,
            ITinyMessengerHub tinyMessengerHub, Func<bool> isBleConnectedFunc) : base(tinyMessengerHub,
            isBleConnectedFunc)
        {
            _characteristic = controlCharacteristic;
        }

        /// <summary>
        /// A new block is built on each read. The field is passed by ref so the helper works on the
        /// same cached task that indications update.
        /// </summary>
        public LazyResultBlock<XboxStatus> XboxStatus =>
            CreateAndAssignLazyResultBlock(
                ref _xboxStatusTask,
                () => GetXboxStatusAsync(),
                XboxStatusChanged);

        public event EventHandler<XboxStatus> XboxStatusChanged;

        /// <summary>
        /// The helper is told not to throw, so the outcome is read from response.Status. Any status
        /// other than Success gives false.
        /// </summary>
        public async Task<bool> ConnectToXboxAsync(CancellationToken token = default)
        {
            var request = new gamingConnectionActionSetReqt()
            {
                gamingConnectionAction = gamingConnectionActiont.GamingActionConnect
            };
            var response = await PerformWriteSafelyAsync<gamingConnectionActionSetRspt>(
                writeTaskFunc: () =>
                {
                    // The first lambda puts the request into the outgoing message; the second
                    // picks the matching response field out of the reply.
                    return _characteristic.PerformRequestResponseAsync<gamingConnectionActionSetRspt>(
                        (msg) =>
                        {
                            msg.gamingConnectionActionSetReq = request;
                        }, (msg) => { return msg.gamingConnectionActionSetRsp; }, token: token);
                }, throwExceptionOnError: false);
            return response.Status == SharedPortableAudio.Models.Api.BleApiResponseStatus.Success;
        }

        /// <summary>
        /// Same request flow as ConnectToXboxAsync, except that it sends the disconnect action.
        /// </summary>
        public async Task<bool> DisconnectXboxAsync(CancellationToken token = default)
        {
            var request = new gamingConnectionActionSetReqt()
            {
                gamingConnectionAction = gamingConnectionActiont.GamingActionDisconnect
            };
            var response = await PerformWriteSafelyAsync<gamingConnectionActionSetRspt>(
                writeTaskFunc: () =>
                {
                    return _characteristic.PerformRequestResponseAsync<gamingConnectionActionSetRspt>(
                        (msg) =>
                        {
                            msg.gamingConnectionActionSetReq = request;
                        }, (msg) => { return msg.gamingConnectionActionSetRsp; }, token: token);
                }, throwExceptionOnError: false);
            return response.Status == SharedPortableAudio.Models.Api.BleApiResponseStatus.Success;
        }

        /// <summary>
        /// Same request flow as ConnectToXboxAsync, except that it sends the pair-and-connect
        /// action.
        /// </summary>
        public async Task<bool> EnterPairingMode(CancellationToken token = default)
        {
            var request = new gamingConnectionActionSetReqt()
            {
                gamingConnectionAction = gamingConnectionActiont.GamingActionPairAndConnect
            };
            var response = await PerformWriteSafelyAsync<gamingConnectionActionSetRspt>(
                writeTaskFunc: () =>
                {
                    return _characteristic.PerformRequestResponseAsync<gamingConnectionActionSetRspt>(
                        (msg) =>
                        {
                            msg.gamingConnectionActionSetReq = request;
                        }, (msg) => { return msg.gamingConnectionActionSetRsp; }, token: token);
                }, throwExceptionOnError: false);
            return response.Status == SharedPortableAudio.Models.Api.BleApiResponseStatus.Success;
        }

        /// <summary>
        /// The request task is created here, before PerformGetSafelyAsync receives it. The helper
        /// is also given the converter, a Disconnected/NotPaired fallback value and a label for the
        /// operation.
        /// </summary>
        public async Task<XboxStatus> GetXboxStatusAsync(CancellationToken token = default)
        {
            return await PerformGetSafelyAsync(_characteristic.PerformRequestResponseAsync<gamingConnectionStatusGetRspt>(
                    (msg) =>
                    {
                        msg.gamingConnectionStatusGetReq = new gamingConnectionStatusGetReqt();
                    }, (msg) => { return msg.gamingConnectionStatusGetRsp; }, token: token), 
                (data) =>
                {
                    return Convert(data);
                }, new XboxStatus(XboxConnectStatus.Disconnected, XboxPairStatus.NotPaired), "Get xbox status");
        }

        private XboxStatus Convert(gamingConnectionStatusGetRspt data)
        {
            return Convert(data.gamingConnectStatus, data.gamingPairStatus);
        }

        private XboxStatus Convert(gamingConnectionStatusIndt message)
        {
            return Convert(message.gamingConnectStatus, message.gamingPairStatus);
        }

        /// <summary>
        /// Both switches map unknown protocol values to Disconnected and NotPaired, the same pair
        /// GetXboxStatusAsync passes as its fallback. For example, GamingConnecting with
        /// GamingPaired gives Connecting/Paired, and an unmapped connect value with GamingPairing
        /// gives Disconnected/Pairing.
        /// </summary>
        private XboxStatus Convert(gamingConnectStatust xboxConnectStatus, gamingPairStatust xboxPairStatus)
        {
            XboxConnectStatus xboxConnectStatusResult = xboxConnectStatus switch
            {
                gamingConnectStatust.GamingConnected => XboxConnectStatus.Connected,
                gamingConnectStatust.GamingConnecting => XboxConnectStatus.Connecting,
                gamingConnectStatust.GamingConnectingFailed => XboxConnectStatus.ConnectingFailed,
                gamingConnectStatust.GamingDisconnected => XboxConnectStatus.Disconnected,
                _ => XboxConnectStatus.Disconnected,
            };

            XboxPairStatus xboxPairStatusResult = xboxPairStatus switch
            {

                gamingPairStatust.GamingNotPaired => XboxPairStatus.NotPaired,
                gamingPairStatust.GamingPaired => XboxPairStatus.Paired,
                gamingPairStatust.GamingPairing => XboxPairStatus.Pairing,
                gamingPairStatust.GamingPairingFailed => XboxPairStatus.PairingFailed,
                _ => XboxPairStatus.NotPaired,
            };
            return new XboxStatus(xboxConnectStatusResult, xboxPairStatusResult);
        }

        /// <summary>
        /// Claims every incoming message that carries a gaming connection status indication,
        /// whatever else the message holds.
        /// </summary>
        protected internal override bool CanHandleIndication(baldwinToHostMsg message)
        {
            return message.gamingConnectionStatusInd != null;
        }

        protected override async Task OnHandleIndicatorMessageAsync(baldwinToHostMsg notificationMessage, DateTime? receivedTime = null)
        {
            var message = notificationMessage.gamingConnectionStatusInd;
            // This check repeats the one in CanHandleIndication, so a message without the
            // indication is ignored.
            if (message != null)
            {
                var xboxStatus = Convert(message);
                // The cache is updated before the event is raised. Handlers that read XboxStatus
                // therefore see the value from the indication, not an older fetched one.
                _xboxStatusTask = Task.FromResult(xboxStatus);
                XboxStatusChanged?.Invoke(this, xboxStatus);
            }
            // Nothing else in this method awaits, so the returned task completes synchronously.
            await Task.FromResult(true);
        }
    }
}
