/*
 * Exposes a headset's spatial-audio and call-audio settings as async get and change methods over
 * one BLE control characteristic, and turns incoming device indications into .NET events. Each get
 * issues a request, names the response field to read, and passes the resulting task, a mapper and
 * a fallback value to the base class's PerformGetSafelyAsync. Each change builds its request
 * object first, then hands PerformWriteSafelyAsync a factory with canRetry set, and reports true
 * only for a Success status. Private Convert overloads translate between device enums and app
 * enums; some map unknown values to a default and others throw. Indications are screened by
 * CanHandleIndication and handled in OnHandleIndicatorMessageAsync, which always ends in the base
 * handler.
 */
using OneApp.Core;
using OneApp.Syrotec.Ble;
using OneApp.Syrotec.Ble.Protocol;
using OneApp.Core.Interfaces.Services;
using static OneApp.Core.Models.Product.SpatialAudio.SpatialAudioValues;
using OneApp.Logging;
using OneApp.SharedPortableAudio;
using OneApp.SharedPortableAudio.Extensions;
using OneApp.SharedPortableAudio.Models.Api;
using System;
using System.Reactive;
using System.Reactive.Linq;
using System.Threading;
using System.Threading.Tasks;

namespace OneApp.Syrotec.Api.SpatialAudio
{
    /// <summary>
    /// This class wraps the spatial audio get and set requests sent over the Baldwin control
    /// characteristic. Reads return a fixed fallback when they fail, and writes report only whether
    /// the status was Success.
    /// </summary>
    internal class SpatialAudioApi : BaldwinApi
    {
        /// <summary>
        /// Every get and change in this class goes through this one characteristic. It is assigned
        /// only in the constructor and never replaced.
        /// </summary>
        private readonly BaldwinControlCharacteristic _characteristic;

        /// <summary>
        /// Raised synchronously from the indication handler with the device mode already converted,
        /// so an unrecognised device mode reaches subscribers as Off. Handlers run before the base
        /// indication handler is called.
        /// </summary>
        public event EventHandler<SpatialAudioMode>? SpatialAudioModeChangedEvent;
        /// <summary>
        /// Raised only when the indication carries no spatialAudioModeInd. Subscribers never see
        /// rates other than 48 or 96 kHz, because Convert throws first.
        /// </summary>
        public event EventHandler<SampleRate>? SampleRateChangedEvent;
        /// <summary>
        /// The messenger hub and the connection check go to the base class; only the characteristic
        /// is kept here.
        /// </summary>
        public SpatialAudioApi(BaldwinControlCharacteristic controlCharacteristic, ITinyMessengerHub tinyMessengerHub, Func<bool> isBleConnectedFunc) : base(tinyMessengerHub, isBleConnectedFunc)
        {
            // No null check is made, so a null characteristic would only fail with a
            // NullReferenceException when the first request is made.
            _characteristic = controlCharacteristic;
        }

        /// <summary>
        /// Returns true if any one of the three indication fields is set. A message with none of
        /// them returns false and is not passed to this class's handler.
        /// </summary>
        protected internal override bool CanHandleIndication(baldwinToHostMsg message)
        {
            // wearInd is claimed here even though OnHandleIndicatorMessageAsync raises no event
            // for it; it still reaches the base handler.
            return message.spatialAudioModeInd != null
                   || message.wearInd != null || message.sampleRateInd != null;
        }

        /// <summary>
        /// receivedTimestamp is not read here and is passed to the base handler unchanged. The task
        /// returned is the base handler's task.
        /// </summary>
        protected override Task OnHandleIndicatorMessageAsync(baldwinToHostMsg notificationMessage, DateTime? receivedTimestamp = null)
        {

            // The mode and sample-rate checks are exclusive, so if one message carried both
            // indications, only the mode event would fire.
            if (notificationMessage.spatialAudioModeInd != null)
            {
                // This conversion cannot throw, since unknown device modes fall back to Off.
                SpatialAudioModeChangedEvent?.Invoke(this, Convert(notificationMessage.spatialAudioModeInd.Mode));
            }
            else if (notificationMessage.sampleRateInd != null)
            {
                // Convert throws ArgumentOutOfRangeException for any rate other than 48 or 96 kHz.
                // The throw happens before the base handler runs.
                SampleRateChangedEvent?.Invoke(this, Convert(notificationMessage.sampleRateInd.sampleRate));
            }

            // Always delegated to the base handler, including after an event has been raised.
            return base.OnHandleIndicatorMessageAsync(notificationMessage, receivedTimestamp);
        }

        /// <summary>
        /// Returns Disable when the read fails.
        /// </summary>
        public async Task<StereoVirtualizerMode> GetStereoVirtualizerAsync(CancellationToken token = default)
            => await PerformGetSafelyAsync(
                 _characteristic.PerformRequestResponseAsync(
                    msg => msg.stereoVirtualizerGetReq = new stereoVirtualizerGetReqt(), 
                    msg => msg.stereoVirtualizerGetRsp, 
                    token: token),
                data => Convert(data.Mode),
                StereoVirtualizerMode.Disable,
            nameof(GetStereoVirtualizerAsync));

        /// <summary>
        /// Every write below follows the same pattern: the request is built once outside the
        /// lambda, so a retry resends the same object. Only a Success status counts as true.
        /// </summary>
        public async Task<bool> ChangeStereoVirtualizerAsync(StereoVirtualizerMode stereoVirtualizerMode, CancellationToken token = default)
        {
            var request = new stereoVirtualizerSetReqt
            {
                Mode = Convert(stereoVirtualizerMode)
            };

            // canRetry lets PerformWriteSafelyAsync call the factory again, and each call starts a
            // new request-response exchange on the control characteristic.
            var result = await PerformWriteSafelyAsync(
                () => _characteristic.PerformRequestResponseAsync(
                    msg => msg.stereoVirtualizerSetReq = request,
                    msg => msg.stereoVirtualizerSetRsp,
                    token: token),
                canRetry: true);
            return result.Status == BleApiResponseStatus.Success;

        }

        /// <summary>
        /// The PerformRequestResponseAsync call is evaluated as an argument, so the exchange has
        /// already begun before PerformGetSafelyAsync runs. Unlike the writes, the get receives a
        /// task rather than a factory. The first lambda fills the outgoing request field and the
        /// second selects the response field. The fallback false means a failed read looks the same
        /// as the feature being off.
        /// </summary>
        public async Task<bool> GetDolbyAudioForWearablesAsync(CancellationToken token = default)
            => await PerformGetSafelyAsync(
                 _characteristic.PerformRequestResponseAsync(
                    msg => msg.lwhLibGetReq = new lwhLibGetReqt(),
                    msg => msg.lwhLibGetRsp,
                    token: token),
                data => data.Enable,
                false,
            nameof(GetDolbyAudioForWearablesAsync));

        /// <summary>
        /// Sends status as given; no mapping or inversion, unlike the ANC toggle.
        /// </summary>
        public async Task<bool> ChangeDolbyAudioForWearablesAsync(bool status, CancellationToken token = default)
        {
            var request = new lwhLibSetReqt
            {
                Enable = status
            };

            // The factory captures both request and token, so every attempt sends the same object,
            // and cancelling the token applies to all attempts.
            var result = await PerformWriteSafelyAsync(
                () => _characteristic.PerformRequestResponseAsync(
                    msg => msg.lwhLibSetReq = request,
                    msg => msg.lwhLibSetRsp,
                    token: token),
                canRetry: true);

            // Every non-Success status becomes false, so a caller cannot tell a refused value from
            // a lost exchange.
            return result.Status == BleApiResponseStatus.Success;
        }

        /// <summary>
        /// Same get shape as the Dolby read, with false as the fallback for a failed read.
        /// </summary>
        public async Task<bool> GetHeadtrackingAsync(CancellationToken token = default)
            => await PerformGetSafelyAsync(
                 _characteristic.PerformRequestResponseAsync(
                    msg => msg.headTrackingGetReq = new headTrackingGetReqt(),
                    msg => msg.headTrackingGetRsp,
                    token: token),
                data => data.Enable,
                false,
            nameof(GetHeadtrackingAsync));

        /// <summary>
        /// Sends status unchanged in a single headTrackingSetReqt built before any attempt.
        /// </summary>
        public async Task<bool> ChangeHeadtrackingAsync(bool status, CancellationToken token = default)
        {
            var request = new headTrackingSetReqt
            {
                Enable = status
            };

            // Retries resend the same request object, because it was created outside the factory.
            var result = await PerformWriteSafelyAsync(
                () => _characteristic.PerformRequestResponseAsync(
                    msg => msg.headTrackingSetReq = request,
                    msg => msg.headTrackingSetRsp,
                    token: token),
                canRetry: true);

            // Only Success counts as applied.
            return result.Status == BleApiResponseStatus.Success;
        }

        /// <summary>
        /// Reads the angle and then range-checks it, so three outcomes are possible: a valid angle,
        /// 0 from a failed read, or -2 for a value outside the range.
        /// </summary>
        public async Task<int> GetVirtualSpeakerAngleAsync(CancellationToken token = default)
        {
            // Example: a reported 45 returns 45, a reported 120 returns -2, and a failed read
            // yields 0, which passes the range check and is returned as 0.
            var angle = await PerformGetSafelyAsync(
                 _characteristic.PerformRequestResponseAsync(
                    msg => msg.virtualSpeakerAngleGetReq = new virtualSpeakerAngleGetReqt(),
                    msg => msg.virtualSpeakerAngleGetRsp,
                    token: token),
                data => data.Angle,
                0,
            nameof(GetVirtualSpeakerAngleAsync));

            // Values outside 0..90 come back as -2, so callers can tell an out-of-range reading
            // from the fallback 0 returned when the read itself fails.
            return angle >= 0 && angle <= 90 ? angle : -2;
        }

        /// <summary>
        /// The 0..90 check applies only to reads. An angle such as 120 is sent unchanged, and the
        /// device's status alone decides the result.
        /// </summary>
        public async Task<bool> ChangeVirtualSpeakerAngleAsync(int angle, CancellationToken token = default)
        {
            // Built once, so a retry sends the identical angle.
            var request = new virtualSpeakerAngleSetReqt
            {
                Angle = angle
            };

            // Same retrying write as the other setters, on the virtual speaker angle fields.
            var result = await PerformWriteSafelyAsync(
                () => _characteristic.PerformRequestResponseAsync(
                    msg => msg.virtualSpeakerAngleSetReq = request,
                    msg => msg.virtualSpeakerAngleSetRsp,
                    token: token),
                canRetry: true);

            // True only for Success.
            return result.Status == BleApiResponseStatus.Success;
        }

        /// <summary>
        /// Same read-then-check shape as GetVirtualSpeakerAngleAsync, but on the ear speaker angle
        /// message pair.
        /// </summary>
        public async Task<int> GetVirtualEarAngleAsync(CancellationToken token = default)
        {
            // Fallback 0 on failure is a valid angle, so a failed read is indistinguishable from a
            // real 0.
            var angle = await PerformGetSafelyAsync(
                 _characteristic.PerformRequestResponseAsync(
                    msg => msg.earSpeakerAngleGetReq = new earSpeakerAngleGetReqt(),
                    msg => msg.earSpeakerAngleGetRsp,
                    token: token),
                data => data.Angle,
                0,
            nameof(GetVirtualEarAngleAsync));

            // Same 0..90 range and -2 marker as the virtual speaker angle.
            return angle >= 0 && angle <= 90 ? angle : -2;
        }

        /// <summary>
        /// No range validation on write; the int goes out as given.
        /// </summary>
        public async Task<bool> ChangeVirtualEarAngleAsync(int angle, CancellationToken token = default)
        {
            // Created before the factory so retries reuse it.
            var request = new earSpeakerAngleSetReqt
            {
                Angle = angle
            };

            // Same retrying write pattern as the other setters.
            var result = await PerformWriteSafelyAsync(
                () => _characteristic.PerformRequestResponseAsync(
                    msg => msg.earSpeakerAngleSetReq = request,
                    msg => msg.earSpeakerAngleSetRsp,
                    token: token),
                canRetry: true);

            // Success alone maps to true.
            return result.Status == BleApiResponseStatus.Success;
        }

        /// <summary>
        /// Reads the centre reverb amount and range-checks it after mapping.
        /// </summary>
        public async Task<int> GetCenterReverbAmountAsync(CancellationToken token = default)
        {
            // Example: 16 returns 16, 17 returns -2, and a reported -1 also returns -2.
            var amount = await PerformGetSafelyAsync(
                 _characteristic.PerformRequestResponseAsync(
                    msg => msg.centerReverbAmountGetReq = new centerReverbAmountGetReqt(),
                    msg => msg.centerReverbAmountGetRsp,
                    token: token),
                data => data.Value,
                0,
            nameof(GetCenterReverbAmountAsync));

            // The accepted range is 0..16 inclusive. Anything else maps to -2, while a failed read
            // gives 0.
            return amount >= 0 && amount <= 16 ? amount : -2;
        }

        /// <summary>
        /// Any int is sent; the 0..16 check exists only on the read side.
        /// </summary>
        public async Task<bool> ChangeCenterReverbAmountAsync(int amount, CancellationToken token = default)
        {
            // Built once outside the factory so every attempt carries the same value.
            var request = new centerReverbAmountSetReqt
            {
                Value = amount
            };

            // Retry-enabled write on the centre reverb fields.
            var result = await PerformWriteSafelyAsync(
                () => _characteristic.PerformRequestResponseAsync(
                    msg => msg.centerReverbAmountSetReq = request,
                    msg => msg.centerReverbAmountSetRsp,
                    token: token),
                canRetry: true);

            // Non-Success statuses all give false.
            return result.Status == BleApiResponseStatus.Success;
        }

        /// <summary>
        /// Same 0..16 check as the centre reverb, applied to the overall reverb message pair.
        /// </summary>
        public async Task<int> GetReverbAmountAsync(CancellationToken token = default)
        {
            // A failed read gives 0, which is within range and is returned as a genuine amount.
            var amount = await PerformGetSafelyAsync(
                 _characteristic.PerformRequestResponseAsync(
                    msg => msg.overallReverbAmountGetReq = new overallReverbAmountGetReqt(),
                    msg => msg.overallReverbAmountGetRsp,
                    token: token),
                data => data.Value,
                0,
            nameof(GetReverbAmountAsync));

            // Same 0..16 range and -2 marker as the centre reverb amount.
            return amount >= 0 && amount <= 16 ? amount : -2;
        }

        /// <summary>
        /// No range check before sending, matching the centre reverb setter.
        /// </summary>
        public async Task<bool> ChangeReverbAmountAsync(int amount, CancellationToken token = default)
        {
            // Built before the retrying call so each attempt reuses it.
            var request = new overallReverbAmountSetReqt
            {
                Value = amount
            };

            // Retrying write on the overall reverb fields.
            var result = await PerformWriteSafelyAsync(
                () => _characteristic.PerformRequestResponseAsync(
                    msg => msg.overallReverbAmountSetReq = request,
                    msg => msg.overallReverbAmountSetRsp,
                    token: token),
                canRetry: true);

            // True only for Success.
            return result.Status == BleApiResponseStatus.Success;
        }

        /// <summary>
        /// Boolean get with fallback false; a failed read reports the equaliser as off.
        /// </summary>
        public async Task<bool> GetSpatialEqualiserAsync(CancellationToken token = default)
            => await PerformGetSafelyAsync(
                 _characteristic.PerformRequestResponseAsync(
                    msg => msg.lwhEqualiserGetReq = new lwhEqualiserGetReqt(),
                    msg => msg.lwhEqualiserGetRsp,
                    token: token),
                data => data.Enable,
                false,
            nameof(GetSpatialEqualiserAsync));

        /// <summary>
        /// Sends status as given.
        /// </summary>
        public async Task<bool> ChangeSpatialEqualiserAsync(bool status, CancellationToken token = default)
        {
            var request = new lwhEqualiserSetReqt
            {
                Enable = status
            };

            // Retry-enabled write reusing the prebuilt request.
            var result = await PerformWriteSafelyAsync(
                () => _characteristic.PerformRequestResponseAsync(
                    msg => msg.lwhEqualiserSetReq = request,
                    msg => msg.lwhEqualiserSetRsp,
                    token: token),
                canRetry: true);

            // Only Success returns true.
            return result.Status == BleApiResponseStatus.Success;
        }

        /// <summary>
        /// Boolean get with fallback false, so a failed read looks like simulation disabled.
        /// </summary>
        public async Task<bool> GetRoomSimulationAsync(CancellationToken token = default)
            => await PerformGetSafelyAsync(
                 _characteristic.PerformRequestResponseAsync(
                    msg => msg.roomSimulationGetReq = new roomSimulationGetReqt(),
                    msg => msg.roomSimulationGetRsp,
                    token: token),
                data => data.Enable,
                false,
            nameof(GetRoomSimulationAsync));

        /// <summary>
        /// Sends status unchanged.
        /// </summary>
        public async Task<bool> ChangeRoomSimulationAsync(bool status, CancellationToken token = default)
        {
            var request = new roomSimulationSetReqt
            {
                Enable = status
            };

            // Retry-enabled write reusing one request object.
            var result = await PerformWriteSafelyAsync(
                () => _characteristic.PerformRequestResponseAsync(
                    msg => msg.roomSimulationSetReq = request,
                    msg => msg.roomSimulationSetRsp,
                    token: token),
                canRetry: true);

            // True only for Success.
            return result.Status == BleApiResponseStatus.Success;
        }

        /// <summary>
        /// Boolean get on the hopEnable message pair, with false on failure.
        /// </summary>
        public async Task<bool> GetHOPStatusAsync(CancellationToken token = default)
            => await PerformGetSafelyAsync(
                 _characteristic.PerformRequestResponseAsync(
                    msg => msg.hopEnableGetReq = new hopEnableGetReqt(),
                    msg => msg.hopEnableGetRsp,
                    token: token),
                data => data.Enable,
                false,
            nameof(GetHOPStatusAsync));

        /// <summary>
        /// Sends status unchanged in the hopEnable request.
        /// </summary>
        public async Task<bool> ChangeHOPStatusAsync(bool status, CancellationToken token = default)
        {
            var request = new hopEnableSetReqt
            {
                Enable = status
            };
            // Retry-enabled write; the request object is shared across attempts.
            var result = await PerformWriteSafelyAsync(
                () => _characteristic.PerformRequestResponseAsync(
                    msg => msg.hopEnableSetReq = request,
                    msg => msg.hopEnableSetRsp,
                    token: token),
                canRetry: true);
            // True only for Success.
            return result.Status == BleApiResponseStatus.Success;
        }
        /// <summary>
        /// The fallback value of 48 kHz is returned when the read fails. Mapping the response goes
        /// through Convert, which can throw on unknown rates.
        /// </summary>
        public async Task<SampleRate> GetSampleRateAsync(CancellationToken token = default)
            => await PerformGetSafelyAsync(
                 _characteristic.PerformRequestResponseAsync(
                    msg => msg.sampleRateGetReq = new sampleRateGetReqt(),
                    msg => msg.sampleRateGetRsp,
                    token: token),
                data => Convert(data.sampleRate),
                SampleRate.Sample48KHz,
            nameof(GetSampleRateAsync));

        /// <summary>
        /// The conversion runs before PerformWriteSafelyAsync is reached, so any exception it
        /// throws comes straight to the caller and nothing is sent.
        /// </summary>
        public async Task<bool> ChangeSampleRateAsync(SampleRate sampleRate, CancellationToken token = default)
        {
            // Convert throws for enum values without a device counterpart, so an invalid rate
            // fails here before anything is sent.
            var request = new sampleRateSetReqt
            {
                sampleRate = Convert(sampleRate)
            };

            // Same retrying write shape as the other setters, on the sample rate fields.
            var result = await PerformWriteSafelyAsync(() =>
                _characteristic.PerformRequestResponseAsync(
                    msg => msg.sampleRateSetReq = request,
                    msg => msg.sampleRateSetRsp,
                    token: token),
                canRetry: true);

            // True only for Success.
            return result.Status == BleApiResponseStatus.Success;
        }

        /// <summary>
        /// The label passed last is a literal string rather than nameof, unlike most of the gets.
        /// The fallback is false.
        /// </summary>
        public async Task<bool> IsSpatialAudioForCallsEnabledAsync(CancellationToken token = default)
            => await PerformGetSafelyAsync(
                 _characteristic.PerformRequestResponseAsync(
                    msg => msg.spatialAudioCallGetReq = new spatialAudioCallGetReqt(),
                    msg => msg.spatialAudioCallGetRsp,
                    token: token),
                data => data.Enable,
                false,
            "SpatialAudioForCallsEnabled");

        /// <summary>
        /// Sends enable unchanged; the inversion used for ANC does not apply here.
        /// </summary>
        public async Task<bool> ToggleSpatialAudioForCallsAsync(bool enable, CancellationToken token = default)
        {
            var request = new spatialAudioCallSetReqt
            {
                Enable = enable
            };

            // Retry-enabled write reusing the prebuilt request.
            var result = await PerformWriteSafelyAsync(
                () => _characteristic.PerformRequestResponseAsync(
                    msg => msg.spatialAudioCallSetReq = request,
                    msg => msg.spatialAudioCallSetRsp,
                    token: token),
                canRetry: true);

            // True only for Success.
            return result.Status == BleApiResponseStatus.Success;
        }

        /// <summary>
        /// The headset field is inverted relative to this method: the result is true when the
        /// device reports Enable as false. A failed read yields the fallback false, which the
        /// negation turns into true.
        /// </summary>
        public async Task<bool> IsANCForCallsEnabledAsync(CancellationToken token = default)
            => !await PerformGetSafelyAsync(
                 _characteristic.PerformRequestResponseAsync(
                    msg => msg.fixedAncTransparencyLevelGetReq = new fixedAncTransparencyLevelGetReqt(),
                    msg => msg.fixedAncTransparencyLevelGetRsp,
                    token: token),
                data => data.Enable,
                false,
            "ANCForCallsEnabled");

        /// <summary>
        /// Example: ToggleANCForCallsAsync(true) sends Enable = false, and a later successful read
        /// of false is negated back to true.
        /// </summary>
        public async Task<bool> ToggleANCForCallsAsync(bool enable, CancellationToken token = default)
        {
            // Inverted on write to match the read above: asking to enable ANC for calls sends
            // Enable = false.
            var request = new fixedAncTransparencyLevelSetReqt
            {
                Enable = !enable
            };

            // Retries resend the already inverted request.
            var result = await PerformWriteSafelyAsync(
                () => _characteristic.PerformRequestResponseAsync(
                    msg => msg.fixedAncTransparencyLevelSetReq = request,
                    msg => msg.fixedAncTransparencyLevelSetRsp,
                    token: token),
                 canRetry: true);

            // The returned bool reports only the Success status, not the ANC state.
            return result.Status == BleApiResponseStatus.Success;
        }

        /// <summary>
        /// There is no range check here, unlike the angle and reverb reads. The unsigned device
        /// value is cast straight to int, so values above int.MaxValue wrap to negative numbers.
        /// </summary>
        public async Task<int> GetCallSoundModeLevel(CancellationToken token = default)
            => await PerformGetSafelyAsync(
                 _characteristic.PerformRequestResponseAsync(
                    msg => msg.callSoundModeLevelGetReq = new callSoundModeLevelGetReqt(),
                    msg => msg.callSoundModeLevelGetRsp,
                    token: token),
                 data => (int)data.callSoundModeLevelValue,
                0,
            nameof(GetCallSoundModeLevel));

        /// <summary>
        /// The cast to uint is unchecked by default, so a negative amount wraps. Example: -1 is
        /// sent as 4294967295, and reading that back through the (int) cast in the get gives -1
        /// again.
        /// </summary>
        public async Task<bool> ChangeCallSoundModeLevel(int amount, CancellationToken token = default)
        {
            // No range check; the cast is the only transformation applied.
            var request = new callSoundModeLevelSetReqt
            {
                callSoundModeLevelValue = (uint)amount
            };

            // Retry-enabled write on the call sound mode level fields.
            var result = await PerformWriteSafelyAsync(
                () => _characteristic.PerformRequestResponseAsync(
                    msg => msg.callSoundModeLevelSetReq = request,
                    msg => msg.callSoundModeLevelSetRsp,
                    token: token),
                canRetry: true);

            // True only for Success.
            return result.Status == BleApiResponseStatus.Success;
        }

        /// <summary>
        /// On failure the fallback device value SpatialAudioModeOff is converted like any other
        /// value, so callers receive Off.
        /// </summary>
        public async Task<SpatialAudioMode> GetSpatialAudioModeAsync(CancellationToken token = default)
        {
            // The mapper returns the raw device enum, so the fallback must also be a device value;
            // conversion happens afterwards.
            var mode = await PerformGetSafelyAsync(
                 _characteristic.PerformRequestResponseAsync(
                    msg => msg.spatialAudioModeGetReq = new spatialAudioModeGetReqt(),
                    msg => msg.spatialAudioModeGetRsp,
                    token: token),
                data => data.Mode,
                spatialAudioModet.SpatialAudioModeOff,
            nameof(GetSpatialAudioModeAsync));

            // The conversion cannot throw, because unlisted device modes map to Off.
            return Convert(mode);
        }

        /// <summary>
        /// Converts before sending, so an unsupported mode throws and nothing goes out.
        /// </summary>
        public async Task<bool> ChangeSpatialAudioModeAsync(SpatialAudioMode spatialAudioMode, CancellationToken token = default)
        {
            // Example: Dynamic is sent as SpatialAudioModeImmersive and Virtualized as
            // SpatialAudioModeVirtualize.
            var request = new spatialAudioModeSetReqt
            {
                Mode = Convert(spatialAudioMode)
            };

            // Retry-enabled write reusing the converted request.
            var result = await PerformWriteSafelyAsync(
                () => _characteristic.PerformRequestResponseAsync(
                    msg => msg.spatialAudioModeSetReq = request,
                    msg => msg.spatialAudioModeSetRsp,
                    token: token),
                canRetry: true);

            // True only for Success; the device's own mode is not read back.
            return result.Status == BleApiResponseStatus.Success;
        }
        /// <summary>
        /// Device values not listed here map to Approaching rather than throwing. The reverse
        /// Convert has no case for Approaching and throws on it.
        /// </summary>
        private StereoVirtualizerMode Convert(stereoVirtualizerModet stereoVirtualizerMode)
            => stereoVirtualizerMode switch
            {
                stereoVirtualizerModet.StereoVirtualizerEnableMode => StereoVirtualizerMode.Enable,
                stereoVirtualizerModet.StereoVirtualizerDisableMode => StereoVirtualizerMode.Disable,
                stereoVirtualizerModet.StereoVirtualizerReverbOnlyMode => StereoVirtualizerMode.Reverberation,
                _ => StereoVirtualizerMode.Approaching
            };

        /// <summary>
        /// Unknown device modes read as Off instead of throwing, so an unrecognised value looks the
        /// same as a genuine Off.
        /// </summary>
        private SpatialAudioMode Convert(spatialAudioModet spatialAudioMode)
            => spatialAudioMode switch
            {
                spatialAudioModet.SpatialAudioModeOff => SpatialAudioMode.Off,
                spatialAudioModet.SpatialAudioModeVirtualize => SpatialAudioMode.Virtualized,
                spatialAudioModet.SpatialAudioModeImmersive => SpatialAudioMode.Dynamic,
                _ => SpatialAudioMode.Off
            };

        /// <summary>
        /// Approaching, or any other unlisted value, throws ArgumentOutOfRangeException before any
        /// request is built.
        /// </summary>
        private stereoVirtualizerModet Convert(StereoVirtualizerMode stereoVirtualizerMode)
            => stereoVirtualizerMode switch
            {
                StereoVirtualizerMode.Enable => stereoVirtualizerModet.StereoVirtualizerEnableMode,
                StereoVirtualizerMode.Disable => stereoVirtualizerModet.StereoVirtualizerDisableMode,
                StereoVirtualizerMode.Reverberation => stereoVirtualizerModet.StereoVirtualizerReverbOnlyMode,
                    _ => throw new ArgumentOutOfRangeException(nameof(stereoVirtualizerMode))
            };

        /// <summary>
        /// Throws before any BLE traffic for values other than Off, Virtualized and Dynamic.
        /// </summary>
        private spatialAudioModet Convert(SpatialAudioMode spatialAudioMode)
            => spatialAudioMode switch
            {
                SpatialAudioMode.Off => spatialAudioModet.SpatialAudioModeOff,
                SpatialAudioMode.Virtualized => spatialAudioModet.SpatialAudioModeVirtualize,
                SpatialAudioMode.Dynamic => spatialAudioModet.SpatialAudioModeImmersive,
                _ => throw new ArgumentOutOfRangeException(nameof(spatialAudioMode))
            };

        /// <summary>
        /// Any device rate other than 48 or 96 kHz throws. This reaches callers through the get
        /// mapping and the indication handler.
        /// </summary>
        private SampleRate Convert(sampleRatet sampleRate)
            => sampleRate switch
            {
                sampleRatet.sample48KHz => SampleRate.Sample48KHz,
                sampleRatet.sample96KHz => SampleRate.Sample96KHz,
                _ => throw new ArgumentOutOfRangeException(nameof(sampleRate))
            };

        /// <summary>
        /// The inverse of the device-to-app sample rate mapping. Unlisted enum values throw
        /// ArgumentOutOfRangeException.
        /// </summary>
        private sampleRatet Convert(SampleRate sampleRate)
            => sampleRate switch
            {
                SampleRate.Sample48KHz => sampleRatet.sample48KHz,
                SampleRate.Sample96KHz => sampleRatet.sample96KHz,
                _ => throw new ArgumentOutOfRangeException(nameof(sampleRate))
            };

        /// <summary>
        /// Delegates to the sampleRatet overload, so unknown device rates throw here in the same
        /// way.
        /// </summary>
        private SampleRate Convert(sampleRateGetRspt data)
            => Convert(data.sampleRate);
    }
}
