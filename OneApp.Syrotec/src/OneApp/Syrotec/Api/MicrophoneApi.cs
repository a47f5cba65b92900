/*
 * Tracks the device's microphone LED and mute state and exposes commands to change them.
 * MicrophoneInfo builds a lazy result block over _microphoneInfoTask and GetMicrophoneInfoAsync. A
 * mute-status indication replaces that task with a completed one holding the new state and raises
 * MicrophoneInfoChanged. Writes go through PerformWriteSafelyAsync with the keep-alive and
 * unique-write-type flags set. Each get or set is a request-response exchange on the control
 * characteristic: it fills one field of the outgoing message and picks the matching field from the
 * reply.
 */
using OneApp.Syrotec.Ble;
using OneApp.Syrotec.Ble.Protocol;
using OneApp.Syrotec.Ble.WriteQueue;
using OneApp.Core.Interfaces.Services;
using OneApp.Core.Models.Lazy;
using OneApp.Core.Models.Product.Microphone;
using OneApp.Logging;
using OneApp.SharedPortableAudio.Models.Api;
using System;
using System.Threading;
using System.Threading.Tasks;

namespace OneApp.Syrotec.Api;

internal class MicrophoneApi : BaldwinApi
{
    private static readonly ILogger _logger = LoggerFactory.CreateLogger("MicrophoneApi");

    private readonly BaldwinControlCharacteristic _controlCharacteristic;
    /// <summary>
    /// Holds the current microphone fetch task, passed by ref to the lazy block. It is overwritten
    /// with a completed task when a mute indication arrives, so later reads of MicrophoneInfo see
    /// the updated value.
    /// </summary>
    private Task<MicrophoneInfo?>? _microphoneInfoTask;

    public MicrophoneApi(BaldwinControlCharacteristic controlCharacteristic, ITinyMessengerHub tinyMessengerHub, Func<bool> isBleConnectedFunc) :
        base(tinyMessengerHub, isBleConnectedFunc)
    {
        _controlCharacteristic = controlCharacteristic;
    }

    public event EventHandler<MicrophoneInfo?>? MicrophoneInfoChanged;
    internal LazyResultBlock<MicrophoneInfo?> MicrophoneInfo => CreateAndAssignLazyResultBlock(ref _microphoneInfoTask, () => GetMicrophoneInfoAsync(), MicrophoneInfoChanged);

    /// <summary>
    /// Returns the raw BleApiResponse, unlike SetMuteOrUnmuteAsync, which reduces the response to a
    /// bool.
    /// </summary>
    internal Task<BleApiResponse> WriteMicrophoneLEDEnbledCommandAsync(bool enabled, CancellationToken token) =>
        PerformWriteSafelyAsync(() => SetMicrophoneLedEnabledAsync(enabled, _controlCharacteristic, token), requireKeepAlive: true, requireUniqueWriteType: true);

    internal protected override bool CanHandleIndication(baldwinToHostMsg message) => message.microphoneMuteStatusInd is not null;
    protected override async Task OnHandleIndicatorMessageAsync(baldwinToHostMsg notificationMessage, DateTime? receivedTime = null)
    {
        if (notificationMessage.microphoneMuteStatusInd is not null)
        {
            var isMuted = ConvertIsMuted(notificationMessage.microphoneMuteStatusInd.microphoneMuteStatus);
            // The indication carries only the mute status, so the LED flag is taken from the
            // current MicrophoneInfo value. If that value is null, the indication is ignored and
            // no event fires.
            var value = await MicrophoneInfo.GetValueAsync();
            if (value is null)
            {
                return;
            }

            var microphoneInfo = new MicrophoneInfo(value.LedEnabled, isMuted);
            // The null-forgiving operator reconciles Task<MicrophoneInfo> with the nullable field
            // type.
            _microphoneInfoTask = Task.FromResult(microphoneInfo)!;
            MicrophoneInfoChanged?.Invoke(this, microphoneInfo);
        }
    }

    public async Task<bool> SetMuteOrUnmuteAsync(bool isMuting, CancellationToken token = default)
    {
        var response = await PerformWriteSafelyAsync(() => SetMuteOrUnmuteStatusAsync(isMuting, _controlCharacteristic, token), requireKeepAlive: true, requireUniqueWriteType: true);
        // Any status other than Success maps to false.
        return response.Status == BleApiResponseStatus.Success;
    }

    private async Task<MicrophoneInfo?> GetMicrophoneInfoAsync(CancellationToken token = default)
    {
        // Starts from a default MicrophoneInfo, so the result is never null. When disconnected, or
        // when a fetch fails, the fields that weren't fetched keep their defaults.
        var microphoneInfo = new MicrophoneInfo();

        if (IsBleConnected)
        {
            try
            {
                // The two fetches run one after the other. An exception in the LED fetch skips the
                // mute fetch, while a non-success result only logs and moves on.
                var ledEnabledFetchResult = await GetMicrophoneLedEnabledAsync(_controlCharacteristic, token);
                if (ledEnabledFetchResult.IsSuccess)
                {
                    microphoneInfo.LedEnabled = Convert(ledEnabledFetchResult.Data?.onOffStatus);
                }
                else
                {
                    _logger.Error("Baldwin MicrophoneLed Fetch failed");
                }

                var microphoneMuteStatusResult = await GetMicrophoneMuteStatusAsync(_controlCharacteristic, token);
                if (microphoneMuteStatusResult.IsSuccess)
                {
                    microphoneInfo.IsMuted = ConvertIsMuted(microphoneMuteStatusResult.Data?.microphoneMuteStatus);
                }
                else
                {
                    _logger.Error("Baldwin MicrophoneMuteStatus Fetch failed");
                }

            }
            catch (Exception e)
            {
                _logger.Error(e, $"Baldwin MicrophoneLed Fetch failed");
            }
        }

        return microphoneInfo;
    }

    Task<BaldwinResponse<microphoneLedEnableGetRspt>> GetMicrophoneLedEnabledAsync(BaldwinControlCharacteristic controlCharacteristic, CancellationToken token = default)
        => controlCharacteristic.PerformRequestResponseAsync(msg =>
        {
            msg.microphoneLedEnableGetReq = new();
        }, msg => msg.microphoneLedEnableGetRsp, token: token);

    Task<BaldwinResponse<microphoneLedEnableSetRspt>> SetMicrophoneLedEnabledAsync(bool setLedEnabled, BaldwinControlCharacteristic controlCharacteristic, CancellationToken token = default)
        => controlCharacteristic.PerformRequestResponseAsync(msg =>
        {
            msg.microphoneLedEnableSetReq = new () { onOffStatus = Convert(setLedEnabled) };
        }, msg => msg.microphoneLedEnableSetRsp, token: token);

    Task<BaldwinResponse<microphoneMuteStatusGetRspt>> GetMicrophoneMuteStatusAsync(BaldwinControlCharacteristic controlCharacteristic, CancellationToken token = default)
        => controlCharacteristic.PerformRequestResponseAsync(msg =>
        {
            msg.microphoneMuteStatusGetReq = new();
        }, msg => msg.microphoneMuteStatusGetRsp, token: token);
    Task<BaldwinResponse<microphoneMuteStatusSetRspt>> SetMuteOrUnmuteStatusAsync(bool isMuting, BaldwinControlCharacteristic controlCharacteristic, CancellationToken token = default)
    {
        microphoneMuteStatust muteStatusToSet = isMuting ? microphoneMuteStatust.MicrophoneMuteOn : microphoneMuteStatust.MicrophoneMuteOff;
        return controlCharacteristic.PerformRequestResponseAsync(msg =>
        {
            msg.microphoneMuteStatusSetReq = new () { microphoneMuteStatus = muteStatusToSet };
        }, msg => msg.microphoneMuteStatusSetRsp, token: token);
    }
    private bool ConvertIsMuted(microphoneMuteStatust? muteStatus)
    {
        // Unknown or null statuses count as not muted, so a missing reply field yields false.
        return muteStatus switch
        {
            microphoneMuteStatust.MicrophoneMuteOff => false,
            microphoneMuteStatust.MicrophoneMuteOn => true,
            _ => false
        };
    }
    private onOffStatust Convert(bool enabled) => enabled == true ? onOffStatust.StatusOn : onOffStatust.StatusOff;
    /// <summary>
    /// Null or any value other than StatusOn reads as disabled.
    /// </summary>
    private bool Convert(onOffStatust? status) => status == onOffStatust.StatusOn;
}
