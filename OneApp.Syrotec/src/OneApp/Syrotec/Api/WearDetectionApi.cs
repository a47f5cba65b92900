/*
 * Exposes the wear (proximity) detection settings and state of a Baldwin device over its BLE
 * control characteristic. Each getter sends one request message and routes the response through
 * PerformGetSafelyAsync with a converter, a default value and a label, returning a core model. The
 * setter sends a translated level through PerformWriteSafelyAsync and reports success as a bool.
 * Private Convert overloads translate between the protocol enums and structures and
 * WearDetectionLevel, WearDetectionStatus and WearStatus. Incoming wearInd indications are turned
 * into WearInd objects and raised through WearEvent.
 */
using OneApp.Syrotec.Ble;
using OneApp.Syrotec.Ble.Protocol;
using OneApp.Syrotec.Models;
using OneApp.Core.Common.Extensions;
using OneApp.Core.Common.Helpers;
using OneApp.Core.Interfaces.LifeCycle;
using OneApp.Core.Interfaces.Services;
using OneApp.Core.Models.Gesture.Event;
using OneApp.Core.Models.Product.Gesture;
using OneApp.Core.Models.Product.WearDetection;
using OneApp.Logging;
using OneApp.SharedPortableAudio.Models.Api;

namespace OneApp.Syrotec.Api;

internal class WearDetectionApi : BaldwinApi
{
    private readonly BaldwinControlCharacteristic _controlCharacteristic;

    internal WearDetectionApi(
        BaldwinControlCharacteristic controlCharacteristic,
        ITinyMessengerHub tinyMessengerHub,
        Func<bool> isBleConnectedFunc)
        : base(tinyMessengerHub, isBleConnectedFunc)
    {
        _controlCharacteristic = controlCharacteristic;
    }

    /// <summary>
    /// Raised for each device-to-host message with wearInd set, carrying the side and the raw wear
    /// status unchanged.
    /// </summary>
    public event EventHandler<WearInd>? WearEvent;

    /// <summary>
    /// Passes WearDetectionLevel.Off as the default value, together with the converter and a label.
    /// </summary>
    public Task<WearDetectionLevel> GetWearDetectionLevelAsync(CancellationToken token = default)
        => PerformGetSafelyAsync(
            _controlCharacteristic.PerformRequestResponseAsync(msg => msg.proximityDetectLevelGetReq = new proximityDetectLevelGetReqt(),
                msg => msg.proximityDetectLevelGetRsp, token: token),
            data => Convert(data),
            WearDetectionLevel.Off,
            "Get ProximityLevel");


    /// <summary>
    /// The level is translated before the request is built, so Low is sent as the normal device
    /// level. The result is true only when the write status is Success.
    /// </summary>
    public async Task<bool> SetWearDetectionLevelAsync(WearDetectionLevel level, bool isConnected, CancellationToken token = default)
    {
        var setLevelRequest = new proximityDetectLevelSetReqt();
        setLevelRequest.Level = Convert(level);
        var response = await PerformWriteSafelyAsync(
            () => _controlCharacteristic.PerformRequestResponseAsync(
                msg => msg.proximityDetectLevelSetReq = setLevelRequest,
                msg => msg.proximityDetectLevelSetRsp,
                token: token));

        return response.Status == BleApiResponseStatus.Success;
    }

    /// <summary>
    /// Copies every sensor field of the status response. A new empty WearDetectionStatus is the
    /// default passed in.
    /// </summary>
    public Task<WearDetectionStatus> GetWearDetectionStatusAsync(CancellationToken token = default)
        => PerformGetSafelyAsync(
            _controlCharacteristic.PerformRequestResponseAsync(
                msg => msg.proximityDetectStatusGetReq = new proximityDetectStatusGetReqt(),
                msg => msg.proximityDetectStatusGetRsp, token: token),
            data => Convert(data),
            new WearDetectionStatus(),
            "Get ProximityStatus");

    /// <summary>
    /// Asks about a single earbud, chosen by side, and returns that side and whether the earbud is
    /// worn.
    /// </summary>
    public Task<WearStatus> GetEarbudWearDetectionStatusAsync(SideT side, CancellationToken token = default)
        => PerformGetSafelyAsync(_controlCharacteristic.PerformRequestResponseAsync(
                msg => msg.wearDetectGetReq = new wearDetectGetReqt
                {
                    Side = side
                },
                msg => msg.wearDetectGetRsp, token: token),
            data => Convert(data), new WearStatus(), "Get EarbudWearStatus");

    /// <summary>
    /// Low and Normal both map to ProximityDetectNormal, and any unlisted value maps to off; for
    /// example, setting Low and then reading it back gives Normal.
    /// </summary>
    private proximityDetectLevelt Convert(WearDetectionLevel level)
        => level switch
        {
            WearDetectionLevel.High => proximityDetectLevelt.ProximityDetectHigh,
            WearDetectionLevel.Normal => proximityDetectLevelt.ProximityDetectNormal,
            WearDetectionLevel.Low => proximityDetectLevelt.ProximityDetectNormal,
            WearDetectionLevel.Off => proximityDetectLevelt.ProximityDetectOff,
            _ => proximityDetectLevelt.ProximityDetectOff
        };

    /// <summary>
    /// Device ProximityDetectLow reads as Normal, so this never yields WearDetectionLevel.Low.
    /// Unrecognised levels read as Off.
    /// </summary>
    private WearDetectionLevel Convert(proximityDetectLevelGetRspt data)
        => data.Level switch
        {
            proximityDetectLevelt.ProximityDetectOff => WearDetectionLevel.Off,
            proximityDetectLevelt.ProximityDetectLow => WearDetectionLevel.Normal,
            proximityDetectLevelt.ProximityDetectNormal => WearDetectionLevel.Normal,
            proximityDetectLevelt.ProximityDetectHigh => WearDetectionLevel.High,
            _ => WearDetectionLevel.Off
        };

    protected internal override bool CanHandleIndication(baldwinToHostMsg message)
        => message.wearInd is not null;

    /// <summary>
    /// Raises WearEvent only when wearInd is present; any other message completes without effect.
    /// </summary>
    protected override Task OnHandleIndicatorMessageAsync(baldwinToHostMsg notificationMessage, DateTime? receivedTimestamp = null)
    {
        if (notificationMessage.wearInd is not null)
        {
            var data = notificationMessage.wearInd;
            var wearInd = new WearInd
            {
                Side = data.Side,
                WearIndicator = data.wearDetectStatus,
            };

            WearEvent?.Invoke(this, wearInd);
        }


        return Task.CompletedTask;
    }

    private WearDetectionStatus Convert(proximityDetectStatusGetRspt data) => new()
    {
        IsActive = data.isActive,
        IsLeftActive = data.isLeftActive,
        IsRightActive = data.isRightActive,
        LeftLevel = data.sensorLevelLeft,
        RightLevel = data.sensorLevelRight,
        Low = data.levelLow,
        Normal = data.levelNormal,
        High = data.levelHigh,
    };

    /// <summary>
    /// InUse is true only for WearDetectTrue, and every other status counts as not worn. A side
    /// other than left or right becomes Unspecified.
    /// </summary>
    private WearStatus Convert(wearDetectGetRspt data)
        => new WearStatus
        {
            Side = data.Side switch
            {
                SideT.SideLeft => SideEnum.Left,
                SideT.SideRight => SideEnum.Right,
                _             => SideEnum.Unspecified,
            },
            InUse = data.wearDetectStatus == wearDetectStatust.WearDetectTrue
        };
}
