/*
 * Reads and writes the device's audio indicator settings, meaning which method (none, tone or
 * voice) plays for each event, through request/response messages on the Baldwin control
 * characteristic. Public methods convert the app's event and method enums to the wire enums, build
 * a get or set request, and hand the exchange to the BaldwinApi base helpers. Responses are
 * converted back to AudioIndicatorModel lists. The four converter switches are paired one-to-one,
 * so a value survives a round trip. Any value outside a switch throws ArgumentException.
 */
using OneApp.Core.Models.Product.VoicePrompt;
using OneApp.Syrotec.Ble;
using OneApp.Syrotec.Ble.Protocol;
using OneApp.Core.Interfaces.Services;
using OneApp.SharedPortableAudio.Models.Api;

namespace OneApp.Syrotec.Api.VoicePrompt
{
    internal class VoicePromptApi : BaldwinApi
    {
        /// <summary>
        /// Both the read path and the write path send their requests through this one
        /// characteristic.
        /// </summary>
        private readonly BaldwinControlCharacteristic _controlCharacteristic;

        /// <summary>
        /// The messenger hub and the connection-check delegate are passed straight to the base
        /// class; this class keeps only the characteristic.
        /// </summary>
        public VoicePromptApi(
            BaldwinControlCharacteristic controlCharacteristic,
            ITinyMessengerHub tinyMessengerHub,
            Func<bool> isBleConnectedFunc) : base(tinyMessengerHub, isBleConnectedFunc)
        {
            _controlCharacteristic = controlCharacteristic;
        }

        #region GetAllAudioIndicators

        /// <summary>
        /// Asks for every event that AudioIndicatorHelper reports as valid, so the device is
        /// queried for the whole supported set in one request.
        /// </summary>
        public async Task<List<AudioIndicatorModel>?> GetAllAudioIndicatorsAsync(CancellationToken token = default)
        {
            List<AudioIndicatorEventsEnum> validEvents = AudioIndicatorHelper.GetValidEvents();
            return await GetAudioIndicatorsAsync(validEvents, token);
        }
        
        /// <summary>
        /// A null list becomes an empty event list, and the request is still sent with no events.
        /// The private overload is called while the arguments are evaluated, so the request task
        /// already exists when PerformGetSafelyAsync receives it. The base helper also gets the
        /// response converter, a new empty list and this method's name.
        /// </summary>
        public async Task<List<AudioIndicatorModel>> GetAudioIndicatorsAsync(List<AudioIndicatorEventsEnum>? eventsToRetrieve, CancellationToken token = default)
        {
            // The conversion runs before any request is built, so an unmapped enum value fails
            // here and no message is sent.
            List<audioIndicatorEventt> audioIndicatorEvents = 
                eventsToRetrieve?.Select(x => ConvertEventToBaldwin(x)).ToList() ?? [];

            return await PerformGetSafelyAsync(GetAudioIndicatorsAsync(_controlCharacteristic, audioIndicatorEvents,
                    token), ConvertIndicatorsToApp, new List<AudioIndicatorModel>(), nameof(GetAudioIndicatorsAsync));
        }

        #endregion

        #region setAudioIndicator

        /// <summary>
        /// Returns true only when the base helper reports BleApiResponseStatus.Success; every other
        /// status gives false. The models are converted before the write helper is entered, so an
        /// unmapped value throws out of this method instead of reaching the helper.
        /// </summary>
        public async Task<bool> SetAudioIndicatorsAsync(List<AudioIndicatorModel> indicators, CancellationToken token = default)
        {
            var badldwinIndicators = ConvertIndicatorsToBaldwin(indicators);
            // The write is wrapped in a lambda, so the request starts only when
            // PerformWriteSafelyAsync invokes it.
            var response = await PerformWriteSafelyAsync(() => SetAudioIndicatorsAsync(badldwinIndicators, 
                _controlCharacteristic, token));

            return response.Status == BleApiResponseStatus.Success;
        }

        #endregion

        #region Process Bluetooth commands

        /// <summary>
        /// The first lambda puts the request into the outgoing message's get-request field. The
        /// second lambda picks the get-response field from the reply, which becomes the typed
        /// payload of the BaldwinResponse.
        /// </summary>
        private Task<BaldwinResponse<audioIndicatorGetRspt>> GetAudioIndicatorsAsync(
            BaldwinControlCharacteristic controlCharacteristic, List<audioIndicatorEventt> audioIndicatorEventts, CancellationToken token = default)
        {
            var request = new audioIndicatorGetReqt();
            request.audioIndicatorEvents.AddRange(audioIndicatorEventts);

            return controlCharacteristic.PerformRequestResponseAsync(msg => msg.audioIndicatorGetReq = request
                , msg => msg.audioIndicatorGetRsp, token: token);
        }

        /// <summary>
        /// Same shape as the get exchange, using the set-request and set-response fields of the
        /// message.
        /// </summary>
        private async Task<BaldwinResponse<audioIndicatorSetRspt>> SetAudioIndicatorsAsync(List<audioIndicatort> baldwinIndicators, BaldwinControlCharacteristic controlCharacteristic,
            CancellationToken token = default)
        {
            var request = new audioIndicatorSetReqt();
            request.audioIndicators.AddRange(baldwinIndicators);

            return await controlCharacteristic.PerformRequestResponseAsync(
                msg => msg.audioIndicatorSetReq = request,
                msg => msg.audioIndicatorSetRsp,
                token: token);
        }    

        #endregion

        #region Converters

        /// <summary>
        /// Keeps the input order, producing one wire entry for each model.
        /// </summary>
        private List<audioIndicatort> ConvertIndicatorsToBaldwin(List<AudioIndicatorModel> indicatorModels)
        {
            return indicatorModels.Select(x => new audioIndicatort
            {
                audioIndicatorEvent = ConvertEventToBaldwin(x.IndicatorEvent),
                audioIndicatorMethod = ConvertMethodToBaldwin(x.Method)
            }).ToList() ?? new List<audioIndicatort>();
        }

        /// <summary>
        /// A null response gives an empty list instead of null, so callers always receive a list.
        /// </summary>
        private List<AudioIndicatorModel> ConvertIndicatorsToApp(audioIndicatorGetRspt response)
        {
            var indicatorModels = response?.audioIndicators.Select(x => new AudioIndicatorModel(
                ConvertEventToApp(x.audioIndicatorEvent),
                ConvertMethodToApp(x.audioIndicatorMethod)
                )).ToList();
            
            return indicatorModels ?? new List<AudioIndicatorModel>();
        }
        
        /// <summary>
        /// NA has a wire value of its own, so it maps through like any other method rather than
        /// being dropped.
        /// </summary>
        private AudioIndicatorMethodsEnum ConvertMethodToApp(audioIndicatorMethodt baldwinMethod)
        {
            return baldwinMethod switch
            {
                audioIndicatorMethodt.AudioIndicatorMethodNa => AudioIndicatorMethodsEnum.NA,
                audioIndicatorMethodt.AudioIndicatorMethodNoIndication => AudioIndicatorMethodsEnum.NoIndication,
                audioIndicatorMethodt.AudioIndicatorMethodTone => AudioIndicatorMethodsEnum.Tone,
                audioIndicatorMethodt.AudioIndicatorMethodVoice => AudioIndicatorMethodsEnum.Voice,
                _ => throw new ArgumentException("No such app indicator method")
            };
        }

        private audioIndicatorMethodt ConvertMethodToBaldwin(AudioIndicatorMethodsEnum appMethod)
        {
            return appMethod switch
            {
                AudioIndicatorMethodsEnum.NA => audioIndicatorMethodt.AudioIndicatorMethodNa,
                AudioIndicatorMethodsEnum.NoIndication => audioIndicatorMethodt.AudioIndicatorMethodNoIndication,
                AudioIndicatorMethodsEnum.Tone => audioIndicatorMethodt.AudioIndicatorMethodTone,
                AudioIndicatorMethodsEnum.Voice => audioIndicatorMethodt.AudioIndicatorMethodVoice,
                _ => throw new ArgumentException("No such baldwin indicator method")
            };
        }
        
        /// <summary>
        /// Some names differ between the two sides, for example AudioIndicatorEventBatteryLow maps
        /// to LowBattery and AudioIndicatorEventCallEnded maps to EndCall. ConvertEventToBaldwin
        /// must keep exactly the same pairs.
        /// </summary>
        private AudioIndicatorEventsEnum ConvertEventToApp(audioIndicatorEventt baldwinIndicator)
        {
            return baldwinIndicator switch
            {
                audioIndicatorEventt.AudioIndicatorEventHeadsetOff => AudioIndicatorEventsEnum.HeadsetOff,
                audioIndicatorEventt.AudioIndicatorEventHeadsetOn => AudioIndicatorEventsEnum.HeadsetOn,
                audioIndicatorEventt.AudioIndicatorEventMuteOff => AudioIndicatorEventsEnum.MuteOff,
                audioIndicatorEventt.AudioIndicatorEventMuteOn => AudioIndicatorEventsEnum.MuteOn,
                audioIndicatorEventt.AudioIndicatorEventBatteryLow => AudioIndicatorEventsEnum.LowBattery,
                audioIndicatorEventt.AudioIndicatorEventCallIncoming => AudioIndicatorEventsEnum.IncomingCall,
                audioIndicatorEventt.AudioIndicatorEventCallEnded => AudioIndicatorEventsEnum.EndCall,
                audioIndicatorEventt.AudioIndicatorEventCallRejected => AudioIndicatorEventsEnum.RejectedCall,
                audioIndicatorEventt.AudioIndicatorEventNa => AudioIndicatorEventsEnum.NA,
                _ => throw new ArgumentException("No such app indicator event")
            };
        }

        /// <summary>
        /// This is the inverse of ConvertEventToApp. An enum member added on either side needs an
        /// arm in both switches, or it will throw ArgumentException.
        /// </summary>
        private audioIndicatorEventt ConvertEventToBaldwin(AudioIndicatorEventsEnum appIndicator)
        {
            return appIndicator switch
            {
                AudioIndicatorEventsEnum.HeadsetOff => audioIndicatorEventt.AudioIndicatorEventHeadsetOff,
                AudioIndicatorEventsEnum.HeadsetOn => audioIndicatorEventt.AudioIndicatorEventHeadsetOn,
                AudioIndicatorEventsEnum.MuteOff => audioIndicatorEventt.AudioIndicatorEventMuteOff,
                AudioIndicatorEventsEnum.MuteOn => audioIndicatorEventt.AudioIndicatorEventMuteOn,
                AudioIndicatorEventsEnum.LowBattery => audioIndicatorEventt.AudioIndicatorEventBatteryLow,
                AudioIndicatorEventsEnum.IncomingCall => audioIndicatorEventt.AudioIndicatorEventCallIncoming,
                AudioIndicatorEventsEnum.EndCall => audioIndicatorEventt.AudioIndicatorEventCallEnded,
                AudioIndicatorEventsEnum.RejectedCall => audioIndicatorEventt.AudioIndicatorEventCallRejected,
                AudioIndicatorEventsEnum.NA => audioIndicatorEventt.AudioIndicatorEventNa,
                _ => throw new ArgumentException("No such baldwin indicator event")
            };
        }

        #endregion
    }
}
