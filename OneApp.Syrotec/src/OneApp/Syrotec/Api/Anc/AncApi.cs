/*
 * Reads and writes three device settings through request/response messages on a control
 * characteristic: the ANC/transparency level, mode and feature list; the ANC mode; and the
 * game-chat balance level. Each setting's latest value is held as a task in a field. That field is
 * handed by reference to the base class's lazy-block helper together with a fetch delegate. It is
 * replaced with a completed task after a successful write, and again when the device sends an
 * indication, which also raises the matching change event. Private Convert overloads translate
 * between protocol enums and app enums, sending unmatched values to Off or Na. Small immutable
 * value classes at the end carry the results.
 */
using OneApp.Syrotec.Ble;
using OneApp.Syrotec.Ble.Protocol;
using OneApp.Syrotec.Ble.WriteQueue;
using OneApp.Core.Interfaces.Services;
using OneApp.Core.Models.Lazy;
using OneApp.Core.Models.Product.ANC;
using OneApp.Logging;
using OneApp.SharedPortableAudio.Models.Api;
using System;
using System.Collections.Generic;
using System.Linq;
using System.Threading;
using System.Threading.Tasks;
using AncMode = OneApp.Core.Models.Product.ANC.AncMode;

namespace OneApp.Syrotec.Api.Anc
{
    internal class AncApi : BaldwinApi
    {
        /// <summary>
        /// Every get and set request in this class is sent through this characteristic; the private
        /// request builders also take it as a parameter, but they are always passed this field.
        /// </summary>
        private readonly BaldwinControlCharacteristic _controlCharacteristic;
        private static readonly ILogger _logger = LoggerFactory.CreateLogger("AncApi");

        /// <summary>
        /// Latest value of each setting. A lazy property, a successful write or an incoming
        /// indication can each replace it, so whichever of them ran last decides what later readers
        /// see.
        /// </summary>
        private Task<AncTransparencyInfo>? _ancTransparencyTask;
        private Task<AncMode>? _ancModeTask;
        private Task<GameChatBalanceInfo>? _chatModeTask;

        internal AncApi(BaldwinControlCharacteristic controlCharacteristic, ITinyMessengerHub tinyMessengerHub, Func<bool> isBleConnectedFunc) :
            base(tinyMessengerHub, isBleConnectedFunc)
        {
            _controlCharacteristic = controlCharacteristic;
        }

        /// <summary>
        /// Raised only from OnHandleIndicatorMessageAsync when the device reports a change, not
        /// after this class's own writes succeed.
        /// </summary>
        internal event EventHandler<AncTransparencyInfo>? AncTransparencyChanged;
        internal event EventHandler<AncMode>? AncModeChanged;
        internal event EventHandler<GameChatBalanceInfo>? ChatModeChanged;

        internal LazyResultBlock<AncTransparencyInfo> AncTransparencyInfo
        {
            get
        {
                // The cache field goes by reference so the base helper can read or assign it. The
                // delegate runs the device fetch, and the event is handed over with it.
                return CreateAndAssignLazyResultBlock(
                    ref _ancTransparencyTask,
                    property: () => GetAncTransparencyAsync(),
                    eventHandler: AncTransparencyChanged);
            }
        }
        internal LazyResultBlock<AncMode> AncModeInfo
        {
            get
        {
                return CreateAndAssignLazyResultBlock(
                    ref _ancModeTask,
                    property: () => GetAncModeAsync(),
                    eventHandler: AncModeChanged);
            }
        }
        internal LazyResultBlock<GameChatBalanceInfo> ChatModeInfo
        {
            get
            {
                return CreateAndAssignLazyResultBlock(
                    ref _chatModeTask,
                    property: () => GetChatModeAsync(),
                    eventHandler: ChatModeChanged);
            }
        }

        internal Task WriteGameChatBalanceAsync(int level, CancellationToken token = default)
        {
            // The mode sent is always xboxGameChatmodena, so only the level varies. Unlike the
            // other two writes, the result is returned as is rather than reduced to a bool.
            return PerformWriteSafelyAsync(
                () => SetGameChatBalanceAsync(level, xboxGameChatModet.xboxGameChatmodena, _controlCharacteristic, token),
                onSuccess: () =>
                {
                    // Runs only through the onSuccess callback, so the cache holds the requested
                    // level, not a value read back from the device.
                    _chatModeTask = Task.FromResult(new GameChatBalanceInfo(level));
                });
        }

        protected internal override bool CanHandleIndication(baldwinToHostMsg message)
        {
            // True if at least one of the three indication payloads this class handles is present
            // in the message.
            return message.ancTransparencySettingsInd != null 
                || message.ancModeInd != null
                || message.xboxGameChatInd != null;
        }

        protected override Task OnHandleIndicatorMessageAsync(baldwinToHostMsg notificationMessage, DateTime? receivedTime = null)
        {
            // The three checks are separate ifs, not else-ifs, so one message carrying several
            // indications updates several caches and raises several events.
            if(notificationMessage.ancTransparencySettingsInd != null)
            {
                var ind = notificationMessage.ancTransparencySettingsInd;
                // The indication carries no feature list, so the cached info gets an empty
                // Features list. A value that came from a full fetch with wind suppression enabled
                // is replaced by one with no features at all.
                var value = new AncTransparencyInfo(ind.ancTransparencyLevel, Convert(ind.ancTransparencyMode));
                // The cache is updated before the event fires, so a handler that reads
                // AncTransparencyInfo sees the new value.
                _ancTransparencyTask = Task.FromResult(value);
                AncTransparencyChanged?.Invoke(this, value);
            }
            if (notificationMessage.ancModeInd != null)
            {
                var ind = notificationMessage.ancModeInd;
                var value = Convert(ind.ancMode);
                _ancModeTask = Task.FromResult(value);
                AncModeChanged?.Invoke(this, value);
            }
            if (notificationMessage.xboxGameChatInd != null)
            {
                var ind = notificationMessage.xboxGameChatInd;
                var value = new GameChatBalanceInfo(ind.xboxGameChatLevel);
                _chatModeTask = Task.FromResult(value);
                ChatModeChanged?.Invoke(this, value);
            }

            // Handling is synchronous, so an already completed task is returned.
            return Task.FromResult(true);
        }

        internal async Task<bool> WriteAncTransparencyAsync(int level, BaldwinAncTransparencyMode mode, List<AncTransparencyFeature> features, CancellationToken token = default)
        {
            // On success, the cache is rebuilt from the caller's own arguments, including the
            // features list object the caller passed in.
            var result = await PerformWriteSafelyAsync(
                () => SetAncTransparencyAsync(level, mode, features, _controlCharacteristic, token),
                onSuccess: () =>
                {
                    _ancTransparencyTask = Task.FromResult(new AncTransparencyInfo(level, mode, features));
                });

            // Collapses the response to true only for BleApiResponseStatus.Success; every other
            // status gives false.
            return result.Status == BleApiResponseStatus.Success;
        }

        internal async Task<bool> WriteAncModeAsync(AncMode ancMode, CancellationToken token)
        {
            var result = await PerformWriteSafelyAsync(
                () => SetAncModeAsync(ancMode, _controlCharacteristic, token),
                onSuccess: () =>
                {
                    _ancModeTask = Task.FromResult(ancMode);
                });

            return result.Status == BleApiResponseStatus.Success;
        }

        private async Task<AncTransparencyInfo> GetAncTransparencyAsync(CancellationToken token = default)
        {
            // The fallback is a default info with level 0, mode Off and an empty feature list. The
            // extract step converts the mode and the features from their protocol forms.
            return await PerformGetSafelyAsync(
                requestTask: GetAncTransparencyAsync(_controlCharacteristic, token),
                extractFunc: (data) => new AncTransparencyInfo(data.ancTransparencyLevel, Convert(data.ancTransparencyMode), Convert(data.ancTransparencyFeaturesConfigs)),
                fallbackValue: new AncTransparencyInfo(),
                debugName: "Baldwin AncTransparency Fetch");
        }
        private async Task<GameChatBalanceInfo> GetChatModeAsync(CancellationToken token = default)
        {
            // Only the chat level is taken from the response, and the fallback is level 0.
            return await PerformGetSafelyAsync(
                requestTask: GetGameChatModeAsync(_controlCharacteristic, token),
                extractFunc: (data) => new GameChatBalanceInfo(data.xboxGameChatLevel),
                fallbackValue: new GameChatBalanceInfo(),
                debugName: "Baldwin AncMode Fetch");
        }

        private Task<BaldwinResponse<xboxGameChatSetRspt>> SetGameChatBalanceAsync(int level, xboxGameChatModet mode, BaldwinControlCharacteristic controlCharacteristic, CancellationToken token = default)
        {
            // Fills the game-chat set field of the outgoing message. The debug text is built in a
            // lambda, so formatting happens only if the logger evaluates it.
            Action<hostToBaldwinMsg> requestSetup = msg =>
            {
                _logger.Debug(() => $"Writing [{mode}] @ {level}");
                msg.xboxGameChatSetReq = new xboxGameChatSetReqt { xboxGameChatLevel = level, xboxGameChatMode = mode };
            };

            // Picks the matching set-response payload out of the device's reply.
            Func<baldwinToHostMsg, xboxGameChatSetRspt> selectResponsePayload = msg => msg.xboxGameChatSetRsp;

            // Unlike the ANC and transparency set requests, this one passes only the token and no
            // BaldwinWriteType.
            return controlCharacteristic.PerformRequestResponseAsync(requestSetup, selectResponsePayload, token: token);
        }
        private async Task<AncMode> GetAncModeAsync(CancellationToken token = default)
        {
            // If the fetch fails, the fallback value is AncMode.Off, so callers cannot tell a
            // failure from a device that reports Off.
            return await PerformGetSafelyAsync(
                requestTask: GetAncModeAsync(_controlCharacteristic, token),
                extractFunc: (data) => Convert(data.ancMode),
                fallbackValue: AncMode.Off,
                debugName: "Baldwin AncMode Fetch");
        }

        private Task<BaldwinResponse<ancTransparencySettingsGetRspt>> GetAncTransparencyAsync(BaldwinControlCharacteristic controlCharacteristic, CancellationToken token = default)
        {
            // Get requests send an empty request object; only which field of the message is set
            // matters.
            Action<hostToBaldwinMsg> requestSetup = msg =>
            {
                msg.ancTransparencySettingsGetReq = new ancTransparencySettingsGetReqt();
            };

            Func<baldwinToHostMsg, ancTransparencySettingsGetRspt> selectResponsePayload = msg => msg.ancTransparencySettingsGetRsp;

            return controlCharacteristic.PerformRequestResponseAsync(requestSetup, selectResponsePayload, token: token);
        }

        private Task<BaldwinResponse<ancTransparencySettingsSetRspt>> SetAncTransparencyAsync(int level, BaldwinAncTransparencyMode mode, List<AncTransparencyFeature> features, BaldwinControlCharacteristic controlCharacteristic, CancellationToken token = default)
        {
            Action<hostToBaldwinMsg> requestSetup = msg =>
            {
                _logger.Debug(() => $"Writing [{mode}] @ {level}");
                // The level is sent unchanged, and the mode is mapped to its protocol value.
                ancTransparencySettingsSetReqt request = new ancTransparencySettingsSetReqt { ancTransparencyLevel = level, ancTransparencyMode = Convert(mode) };
                // The features are converted lazily and enumerated here by AddRange into the
                // request's repeated field.
                request.ancTransparencyFeaturesConfigs.AddRange(Convert(features));
                msg.ancTransparencySettingsSetReq = request;
            };

            Func<baldwinToHostMsg, ancTransparencySettingsSetRspt> selectResponsePayload = msg => msg.ancTransparencySettingsSetRsp;

            // The set requests pass their positional arguments explicitly so they can include a
            // BaldwinWriteType, here AncTransparency; the get requests rely on the defaults.
            return controlCharacteristic.PerformRequestResponseAsync(requestSetup, selectResponsePayload, null, token, false, BaldwinWriteType.AncTransparency);
        }

        private Task<BaldwinResponse<ancModeGetRspt>> GetAncModeAsync(BaldwinControlCharacteristic controlCharacteristic, CancellationToken token = default)
        {
            Action<hostToBaldwinMsg> requestSetup = msg =>
            {
                msg.ancModeGetReq = new ancModeGetReqt();
            };

            Func<baldwinToHostMsg, ancModeGetRspt> selectResponsePayload = msg => msg.ancModeGetRsp;

            return controlCharacteristic.PerformRequestResponseAsync(requestSetup, selectResponsePayload, token: token);
        }

        private Task<BaldwinResponse<ancModeSetRspt>> SetAncModeAsync(AncMode ancMode, BaldwinControlCharacteristic controlCharacteristic, CancellationToken token)
        {
            Action<hostToBaldwinMsg> requestSetup = msg =>
            {
                // An AncMode outside the three known values is sent as AncModeNa.
                msg.ancModeSetReq = new ancModeSetReqt { ancMode = Convert(ancMode) };
            };

            Func<baldwinToHostMsg, ancModeSetRspt> selectResponsePayload = msg => msg.ancModeSetRsp;

            // Tagged as BaldwinWriteType.AncMode, in the same way as the transparency set request.
            return controlCharacteristic.PerformRequestResponseAsync(requestSetup, selectResponsePayload, null, token, false, BaldwinWriteType.AncMode);
        }
        private Task<BaldwinResponse<xboxGameChatGetRspt>> GetGameChatModeAsync(BaldwinControlCharacteristic controlCharacteristic, CancellationToken token = default)
        {
            Action<hostToBaldwinMsg> requestSetup = msg =>
            {
                // Same shape as the other gets: an empty request, with the reply read from
                // xboxGameChatGetRsp.
                msg.xboxGameChatGetReq = new xboxGameChatGetReqt();
            };

            Func<baldwinToHostMsg, xboxGameChatGetRspt> selectResponsePayload = msg => msg.xboxGameChatGetRsp;

            return controlCharacteristic.PerformRequestResponseAsync(requestSetup, selectResponsePayload, token: token);
        }

        private ancTransparencyModet Convert(BaldwinAncTransparencyMode mode)
        {
            // Outbound mapping of the combined ANC/transparency mode. Any value without a case is
            // sent as AncTransModeOff, not Na.
            return mode switch
            {
                BaldwinAncTransparencyMode.Transparency => ancTransparencyModet.AncTransModeTransparency,
                BaldwinAncTransparencyMode.Off => ancTransparencyModet.AncTransModeOff,
                BaldwinAncTransparencyMode.Anc => ancTransparencyModet.AncTransModeAncConstant,
                BaldwinAncTransparencyMode.AdaptiveAnc => ancTransparencyModet.AncTransModeAncAdaptive,
                BaldwinAncTransparencyMode.AncNA => ancTransparencyModet.AncTransModeNa,
                BaldwinAncTransparencyMode.VoiceCall => ancTransparencyModet.AncTransModeVoiceCall,
                _ => ancTransparencyModet.AncTransModeOff
            };
        }
        private BaldwinAncTransparencyMode Convert(ancTransparencyModet mode)
        {
            // Inbound mapping. A protocol value not listed, such as one added later, becomes Off.
            return mode switch
            {
                ancTransparencyModet.AncTransModeAncAdaptive => BaldwinAncTransparencyMode.AdaptiveAnc,
                ancTransparencyModet.AncTransModeAncConstant => BaldwinAncTransparencyMode.Anc,
                ancTransparencyModet.AncTransModeNa => BaldwinAncTransparencyMode.AncNA,
                ancTransparencyModet.AncTransModeOff => BaldwinAncTransparencyMode.Off,
                ancTransparencyModet.AncTransModeTransparency => BaldwinAncTransparencyMode.Transparency,
                ancTransparencyModet.AncTransModeVoiceCall => BaldwinAncTransparencyMode.VoiceCall,
                _ => BaldwinAncTransparencyMode.Off
            };
        }

        private BaldwinTransparencyMode Convert(transparencyModet mode)
        {
            // An inbound value other than On or Off, including TransparencyModeNa, becomes Off.
            return mode switch
            {
                transparencyModet.TransparencyModeOff => BaldwinTransparencyMode.Off,
                transparencyModet.TransparencyModeOn => BaldwinTransparencyMode.On,
                _ => BaldwinTransparencyMode.Off,
            };
        }
        private transparencyModet Convert(BaldwinTransparencyMode mode)
        {
            // Outbound, any value other than On or Off is sent as TransparencyModeNa. The inbound
            // overload maps that back to Off, so the value does not survive a round trip.
            return mode switch
            {
                BaldwinTransparencyMode.Off => transparencyModet.TransparencyModeOff,
                BaldwinTransparencyMode.On => transparencyModet.TransparencyModeOn,
                _ => transparencyModet.TransparencyModeNa,
            };
        }
        private AncMode Convert(ancModet mode)
        {
            // AncModeNa and any unknown device value become Off. Together with the fallback in
            // GetAncModeAsync, this means "Off" can also stand for unknown.
            return mode switch
            {
                ancModet.AncModeAdaptive => AncMode.AdaptiveAnc,
                ancModet.AncModeConstant => AncMode.ConstantAnc,
                ancModet.AncModeOff => AncMode.Off,
                _ => AncMode.Off,
            };
        }
        private ancModet Convert(AncMode mode)
        {
            // An app value outside the three known modes is sent as AncModeNa rather than Off.
            return mode switch
            {
                AncMode.AdaptiveAnc => ancModet.AncModeAdaptive,
                AncMode.ConstantAnc => ancModet.AncModeConstant,
                AncMode.Off => ancModet.AncModeOff,
                _ => ancModet.AncModeNa
            };
        }
        private List<AncTransparencyFeature> Convert(List<ancTransparencyFeaturesConfigt> ancTransparencyFeaturesConfigs)
        {
            // Builds a new list with one entry per device config and keeps each Enable flag as it
            // is.
            return ancTransparencyFeaturesConfigs.Select(f => new AncTransparencyFeature(Convert(f.Feature), f.Enable)).ToList();
        }
        private AncTransparencyFeatureType Convert(ancTransparencyFeaturest feature)
        {
            // Only wind suppression is recognised; every other protocol feature becomes Unknown.
            return feature == ancTransparencyFeaturest.AncFeaturesWindsuppression
                ? AncTransparencyFeatureType.WindSuppression
                : AncTransparencyFeatureType.Unknown;
        }
        private IEnumerable<ancTransparencyFeaturesConfigt> Convert(List<AncTransparencyFeature> features)
        {
            // Returns a deferred sequence, which is enumerated only when AddRange in
            // SetAncTransparencyAsync consumes it.
            return features.Select(f => new ancTransparencyFeaturesConfigt { Feature = Convert(f.Feature), Enable = f.Enable });
        }
        private ancTransparencyFeaturest Convert(AncTransparencyFeatureType feature)
        {
            // Unknown goes out as AncFeaturesNa. An unrecognised device feature that is fetched
            // and then written back is therefore sent as Na, not as its original value.
            return feature == AncTransparencyFeatureType.WindSuppression
                ? ancTransparencyFeaturest.AncFeaturesWindsuppression
                : ancTransparencyFeaturest.AncFeaturesNa;
        }
    }
    /// <summary>
    /// An immutable pair of a feature type and its enabled flag, used in the app-side feature list.
    /// </summary>
    public class AncTransparencyFeature
    {
        public AncTransparencyFeature(AncTransparencyFeatureType feature, bool enable)
        {
            Feature = feature;
            Enable = enable;
        }
        public AncTransparencyFeatureType Feature { get; }
        public bool Enable { get; }
    }
    public class AncTransparencyInfo
    {
        /// <summary>
        /// The default state: level 0, mode Off and no features. This is what the transparency
        /// fetch falls back to.
        /// </summary>
        public AncTransparencyInfo()
        {
            Level = 0;
            Mode = BaldwinAncTransparencyMode.Off;
            Features = new List<AncTransparencyFeature>();
        }
        /// <summary>
        /// A null features argument becomes an empty list, so Features is never null. A non-null
        /// list is kept as the same instance, not copied.
        /// </summary>
        public AncTransparencyInfo(int level, BaldwinAncTransparencyMode mode, List<AncTransparencyFeature>? features = null)
        {
            Level = level;
            Mode = mode;
            Features = features ?? new List<AncTransparencyFeature>();
        }
        public int Level { get; }
        public BaldwinAncTransparencyMode Mode { get; }
        /// <summary>
        /// The property has only a getter, but the list itself can still be changed by whoever
        /// holds it.
        /// </summary>
        public List<AncTransparencyFeature> Features { get; }
    }
    public class GameChatBalanceInfo
    {
        /// <summary>
        /// The default level is 0, which is also the chat fetch's fallback.
        /// </summary>
        public GameChatBalanceInfo()
        {
            Level = 0;
        }
        public GameChatBalanceInfo(int level)
        {
            Level = level;
        }
        public int Level { get; }
    }

}
