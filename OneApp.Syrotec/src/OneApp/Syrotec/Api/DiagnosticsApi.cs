/*
 * Exposes the device's wake-counter history and raw sensor diagnostics over the Baldwin control
 * characteristic. Wake history is read and cleared with request/response messages. Sensor
 * indications pushed by the device are claimed by CanHandleIndication, turned into
 * SensorDiagnosticInd objects by OnHandleIndicatorMessageAsync and republished on DiagnosticEvent.
 */
using OneApp.Syrotec.Ble;
using OneApp.Syrotec.Ble.Protocol;
using OneApp.Syrotec.Models.Diagnostics;
using OneApp.Syrotec.Models.Result;
using OneApp.Core.Interfaces.Services;
using OneApp.Logging;
using System;
using System.Threading;
using System.Threading.Tasks;

namespace OneApp.Syrotec.Api
{
    internal class DiagnosticsApi : BaldwinApi
    {
        public DiagnosticsApi(BaldwinControlCharacteristic controlCharacteristic, ITinyMessengerHub tinyMessengerHub, Func<bool> isBleConnectedFunc) : base(tinyMessengerHub, isBleConnectedFunc)
        {
            _controlCharacteristic = controlCharacteristic;
        }

        /// <summary>
        /// Raised synchronously for each sensor indication, so subscribers run before the handler's
        /// returned task completes.
        /// </summary>
        public event EventHandler<SensorDiagnosticInd> DiagnosticEvent;

        public async Task<wakeupHistoryGetRspt> RequestWakeCounterAsync(CancellationToken token = default)
        {
            // Only wakeupHistoryGetReq is set and only wakeupHistoryGetRsp is selected. The
            // response is passed through unchanged, with an empty wakeupHistoryGetRspt given as
            // the fallback value.
            return await PerformGetSafelyAsync(_controlCharacteristic.PerformRequestResponseAsync(
                msg => msg.wakeupHistoryGetReq = new wakeupHistoryGetReqt(),
                res => res.wakeupHistoryGetRsp,
                token: token), t => t, new wakeupHistoryGetRspt(), "DiagnosticWakeCounter");
        }

        public async Task ResetWakeCounterAsync(CancellationToken token = default)
        {
            // Sent as fire-and-forget and awaited without reading a result, so this method gives
            // callers no confirmation that the counter was cleared.
            await _controlCharacteristic.PerformRequestResponseAsync(
                msg => msg.wakeupHistoryClearReq = new wakeupHistoryClearReqt(),
                msg => msg.wakeupHistoryClearRsp,
                isFireAndForget: true,
                token: token);
        }

        // --- [ HANDLERS ]

        protected internal override bool CanHandleIndication(baldwinToHostMsg message)
        {
            // Only messages carrying a sensorInd are claimed, which matches the null check in
            // OnHandleIndicatorMessageAsync.
            return message.sensorInd != null;
        }

        protected override Task OnHandleIndicatorMessageAsync(baldwinToHostMsg notificationMessage, DateTime? receivedTime = null)
        {
            if (notificationMessage.sensorInd != null)
            {
                var diagnosticData = notificationMessage.sensorInd;
                // Copies the chip-specific status fields into named properties. Timestamp is the
                // local time at handling, not the receivedTime argument.
                var diagnosticInd = new SensorDiagnosticInd
                {
                    Side = diagnosticData.Side,
                    Sensor = diagnosticData.Sensor,
                    WearDetectStatusDH14 = diagnosticData.iqs7223WearDetectStatus,
                    WearDetectStatusDE16 = diagnosticData.tmd2635WearStatus,
                    HeadbandStatus = diagnosticData.df8800HeadbandStatus,
                    IMUStatus = diagnosticData.icm45605Event,
                    Timestamp = DateTime.Now
                };

                DiagnosticEvent?.Invoke(this, diagnosticInd);
            }

            return Task.CompletedTask;
        }

        private readonly BaldwinControlCharacteristic _controlCharacteristic;
        private static readonly ILogger _logger = LoggerFactory.CreateLogger(nameof(DiagnosticsApi));
    }
}
