/*
 * Carries equalizer settings between the app's Equalizer model and the device's control
 * characteristic messages. Reads of current bands and presets, and writes of new bands, go out as
 * request/response exchanges through the shared control characteristic, and the replies are
 * converted back to app types. Device-initiated equaliserBandsInd notifications are picked up by
 * the indication hooks and re-raised as EqualizerChanged. Every conversion runs through the
 * overloaded private Convert methods, so both directions use the same ten frequency bands.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Threading;
using System.Threading.Tasks;
using Equalizer = OneApp.Core.Models.Product.Equalizer;
using OneApp.Syrotec.Ble;
using OneApp.Syrotec.Ble.Protocol;
using OneApp.Core.Interfaces.Services;
using OneApp.SharedPortableAudio.Models.Api;
using OneApp.Logging;

namespace OneApp.Syrotec.Api
{
    internal class EqualizerApi : BaldwinApi
    {
        /// <summary>
        /// Used for every request this class sends; it is injected and never replaced.
        /// </summary>
        private readonly BaldwinControlCharacteristic _controlCharacteristic;

        internal EqualizerApi(BaldwinControlCharacteristic controlCharacteristic, ITinyMessengerHub tinyMessengerHub, Func<bool> isBleConnectedFunc) : base(tinyMessengerHub, isBleConnectedFunc)
        {
            _controlCharacteristic = controlCharacteristic;
        }

        /// <summary>
        /// Raised only from device indications, never from this class's own get or set calls,
        /// carrying the indication's Index and its converted band list.
        /// </summary>
        public event EventHandler<(int eqNumber, List<Equalizer.EqualizerPair> bands)>? EqualizerChanged;

        /// <summary>
        /// The reply's band list is mapped to EqualizerPair values, and a new empty list is passed
        /// to PerformGetSafelyAsync as the fallback value.
        /// </summary>
        public Task<List<Equalizer.EqualizerPair>> GetEqualizerValuesAsync(CancellationToken token = default) => PerformGetSafelyAsync(
            _controlCharacteristic.PerformRequestResponseAsync(msg => msg.equaliserBandsGetReq = new equaliserBandsGetReqt(), msg => msg.equaliserBandsGetRsp,
                token: token),
                data => Convert(data), new List<Equalizer.EqualizerPair>(), "Get equalizer");

        /// <summary>
        /// Returns true only when the write status is WriteSucceeded. With shouldActivate false,
        /// NotActive is sent as true and the exchange is fire-and-forget. Index is sent unchanged,
        /// including the -1 default.
        /// </summary>
        public async Task<bool> SetEqualizerValuesAsync(List<Equalizer.EqualizerPair> values, int index = -1, bool shouldActivate = true, CancellationToken token = default)
        {
            var request = new equaliserBandsSetReqt();
            request.Bands.AddRange(Convert(values));
            request.Index = index;
            request.NotActive = !shouldActivate;

            var result = await PerformWriteSafelyAsync(() => _controlCharacteristic.PerformRequestResponseAsync(msg => msg.equaliserBandsSetReq = request, msg => msg.equaliserBandsSetRsp,
                token: token, isFireAndForget: !shouldActivate));

            return result.Status == BleApiResponseStatus.WriteSucceeded;
        }

        /// <summary>
        /// Unlike GetEqualizerValuesAsync, this passes null! rather than an empty collection as the
        /// fallback argument.
        /// </summary>
        public Task<List<Equalizer.EqualizerPair>[]> GetEqualizerPresetsAsync(CancellationToken token = default) => PerformGetSafelyAsync(
            _controlCharacteristic.PerformRequestResponseAsync(msg => msg.equaliserBandsPresetsGetReq = new equaliserBandsPresetsGetReqt(),
                msg => msg.equaliserBandsPresetsGetRsp, token: token),
                data => Convert(data), null!, "Get eq bands");

        /// <inheritdoc />
        protected internal override bool CanHandleIndication(baldwinToHostMsg message) => message.equaliserBandsInd != null;

        /// <inheritdoc />
        protected override Task OnHandleIndicatorMessageAsync(baldwinToHostMsg notificationMessage, DateTime? receivedTime = null)
        {
            // The null check repeats the CanHandleIndication test, so a message without equaliser
            // data is still passed on to the base handler.
            var data = notificationMessage.equaliserBandsInd;
            if (data != null)
            {
                // The event is raised before the base handler runs, and without subscribers the
                // conversion still happens.
                EqualizerChanged?.Invoke(this, (data.Index, Convert(data.Bands)));
            }

            return base.OnHandleIndicatorMessageAsync(notificationMessage);
        }

        /// <summary>
        /// Always yields a three-element array, with Preset0s, Preset1s and Preset2s at positions
        /// 0, 1 and 2.
        /// </summary>
        private List<Equalizer.EqualizerPair>[] Convert(equaliserBandsPresetsGetRspt data) => [
            Convert(data.Preset0s),
            Convert(data.Preset1s),
            Convert(data.Preset2s)
            ];

        private List<Equalizer.EqualizerPair> Convert(equaliserBandsGetRspt data) => Convert(data.Bands);

        /// <summary>
        /// Gain is copied unchanged, and only the frequency is mapped. For example, a band of
        /// EqFrequency1Khz with gain 3 becomes an EqualizerPair of EqFrequency1Khz and 3.
        /// </summary>
        private List<Equalizer.EqualizerPair> Convert(List<equaliserBandt> bands) => bands.Select(b =>
        {
            return new Equalizer.EqualizerPair(Convert(b.Frequency), b.Gain);
        }).ToList();

        /// <summary>
        /// Inverse of the mapping above: each pair keeps its gain and its band is mapped to the
        /// protocol frequency, preserving list order.
        /// </summary>
        private List<equaliserBandt> Convert(List<Equalizer.EqualizerPair> values) => values.Select(p => new equaliserBandt
        {
            Frequency = Convert(p.Band),
            Gain = p.Gain
        }).ToList();

        /// <summary>
        /// Maps the ten named protocol frequencies one-to-one. Any other value, including
        /// EqFrequencyNa, becomes EqFrequencyNa.
        /// </summary>
        private Equalizer.EqualizerBand Convert(equaliserFrequencyt frequency) => frequency switch
        {
            equaliserFrequencyt.EqFrequency32Hz => Equalizer.EqualizerBand.EqFrequency32Hz,
            equaliserFrequencyt.EqFrequency64Hz => Equalizer.EqualizerBand.EqFrequency64Hz,
            equaliserFrequencyt.EqFrequency125Hz => Equalizer.EqualizerBand.EqFrequency125Hz,
            equaliserFrequencyt.EqFrequency250Hz => Equalizer.EqualizerBand.EqFrequency250Hz,
            equaliserFrequencyt.EqFrequency500Hz => Equalizer.EqualizerBand.EqFrequency500Hz,
            equaliserFrequencyt.EqFrequency1Khz => Equalizer.EqualizerBand.EqFrequency1Khz,
            equaliserFrequencyt.EqFrequency2Khz => Equalizer.EqualizerBand.EqFrequency2Khz,
            equaliserFrequencyt.EqFrequency4Khz => Equalizer.EqualizerBand.EqFrequency4Khz,
            equaliserFrequencyt.EqFrequency8Khz => Equalizer.EqualizerBand.EqFrequency8Khz,
            equaliserFrequencyt.EqFrequency16Khz => Equalizer.EqualizerBand.EqFrequency16Khz,
            _ => Equalizer.EqualizerBand.EqFrequencyNa
        };

        /// <summary>
        /// Mirror of the protocol-to-app mapping, so the ten named bands survive a round trip
        /// unchanged, while any unlisted band is sent as EqFrequencyNa.
        /// </summary>
        private equaliserFrequencyt Convert(Equalizer.EqualizerBand band) => band switch
        {
            Equalizer.EqualizerBand.EqFrequency32Hz => equaliserFrequencyt.EqFrequency32Hz,
            Equalizer.EqualizerBand.EqFrequency64Hz => equaliserFrequencyt.EqFrequency64Hz,
            Equalizer.EqualizerBand.EqFrequency125Hz => equaliserFrequencyt.EqFrequency125Hz,
            Equalizer.EqualizerBand.EqFrequency250Hz => equaliserFrequencyt.EqFrequency250Hz,
            Equalizer.EqualizerBand.EqFrequency500Hz => equaliserFrequencyt.EqFrequency500Hz,
            Equalizer.EqualizerBand.EqFrequency1Khz => equaliserFrequencyt.EqFrequency1Khz,
            Equalizer.EqualizerBand.EqFrequency2Khz => equaliserFrequencyt.EqFrequency2Khz,
            Equalizer.EqualizerBand.EqFrequency4Khz => equaliserFrequencyt.EqFrequency4Khz,
            Equalizer.EqualizerBand.EqFrequency8Khz => equaliserFrequencyt.EqFrequency8Khz,
            Equalizer.EqualizerBand.EqFrequency16Khz => equaliserFrequencyt.EqFrequency16Khz,
            _ => equaliserFrequencyt.EqFrequencyNa
        };

        /// <summary>
        /// Static, so a single logger under the name "EqualizerApi" is created once for the type
        /// and shared by all instances.
        /// </summary>
        private static readonly ILogger _logger = LoggerFactory.CreateLogger("EqualizerApi");
    }
}
