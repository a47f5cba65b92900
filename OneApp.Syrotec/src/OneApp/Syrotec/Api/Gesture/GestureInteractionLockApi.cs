/*
 * Reads and writes the lock state of gesture control groups over the Baldwin control
 * characteristic. The public methods translate app enums to protocol enums, build the lock get or
 * set request in private helpers, and run it through the base class's safe get and write wrappers.
 * They then translate the reply back. Control groups outside the four mapped ones are rejected
 * with ArgumentException before any request is sent. Lock values other than Locked and Unlocked do
 * not throw; they degrade to the not-applicable or Unknown values.
 */
using System;
using System.Threading;
using System.Threading.Tasks;
using OneApp.Syrotec.Ble;
using OneApp.Syrotec.Ble.Protocol;
using OneApp.Core.Interfaces.Services;
using OneApp.Core.Models.Product.Gesture;
using OneApp.SharedPortableAudio.Models.Api;

namespace OneApp.Syrotec.Api.Gesture;

internal class GestureInteractionLockApi : BaldwinApi
{
    private readonly BaldwinControlCharacteristic _controlCharacteristic;

    internal GestureInteractionLockApi(BaldwinControlCharacteristic controlCharacteristic, ITinyMessengerHub tinyMessengerHub, Func<bool> isBleConnectedFunc) : base(tinyMessengerHub, isBleConnectedFunc)
    {
        _controlCharacteristic = controlCharacteristic;
    }

    public async Task<GesturesControlLockStatus> GetInteractionLockAsync(GesturesGroupControlOption control, CancellationToken token = default)
    {
        uiControlst baldwinControl = ConvertControlToBaldwin(control);
        // The reply's lockStatus is read through a null-conditional, so a missing response or
        // status maps to Unknown; Unknown is also the value handed to PerformGetSafelyAsync.
        return await PerformGetSafelyAsync(GetInteractionLockAsync(_controlCharacteristic, baldwinControl, token),
                                           data => ConvertLockToApp(data?.lockStatus),
                                           GesturesControlLockStatus.Unknown,
                                            debugName: "Baldwin Gesture Fetching Interaction Lock"
        );
    }

    public async Task<bool> SetLockStatusForControlAsync(GesturesGroupControlOption control, GesturesControlLockStatus lockStatus, CancellationToken token = default)
    {
        var baldwinControl = ConvertControlToBaldwin(control);
        var baldwinLockStatus = ConvertLockToBaldwin(lockStatus);
        var response = await PerformWriteSafelyAsync(() => SetLockStatusForControlAsync(_controlCharacteristic, baldwinControl, baldwinLockStatus));
        // Only a Success status counts; any other status reported by the write wrapper yields
        // false.
        return response.Status == BleApiResponseStatus.Success;
    }

    private Task<BaldwinResponse<interactionLockGetRspt>> GetInteractionLockAsync(BaldwinControlCharacteristic controlCharacteristic, uiControlst control, CancellationToken token = default)
    {
        // Fills only the lock-get field of the outgoing message and selects the matching response
        // field, so the reply is typed as interactionLockGetRspt.
        return controlCharacteristic.PerformRequestResponseAsync(
            msg =>
            {
                msg.interactionLockGetReq = new()
                {
                    Control = control
                };
            },
            msg => msg.interactionLockGetRsp,
            token: token
        );
    }

    private Task<BaldwinResponse<interactionLockSetRspt>> SetLockStatusForControlAsync(BaldwinControlCharacteristic controlCharacteristic, uiControlst control, uiLockStatust lockStatus, CancellationToken token = default)
    {
        // Follows the same pattern as the get helper, but the request carries both the control and
        // the desired status.
        return controlCharacteristic.PerformRequestResponseAsync(
             msg =>
             {
                 msg.interactionLockSetReq = new()
                 {
                     Control = control,
                     Status = lockStatus
                 };
             },
            msg => msg.interactionLockSetRsp
        );
    }

    /// <summary>
    /// The inverse of ConvertControlToBaldwin; an unmapped protocol value throws instead of
    /// returning a default.
    /// </summary>
    private GesturesGroupControlOption ConvertControlToApp(uiControlst baldwinControl)
    {
        return baldwinControl switch
        {
            uiControlst.uiAssistantControl => GesturesGroupControlOption.Assistant,
            uiControlst.uiCallControls => GesturesGroupControlOption.Call,
            uiControlst.uiMediaControls => GesturesGroupControlOption.Media,
            uiControlst.uiSliderControls => GesturesGroupControlOption.Slider,
            _ => throw new ArgumentException($"No such app control, control= {baldwinControl}"),
        };
    }

    private uiControlst ConvertControlToBaldwin(GesturesGroupControlOption appControl)
    {
        return appControl switch
        {
            GesturesGroupControlOption.Assistant => uiControlst.uiAssistantControl,
            GesturesGroupControlOption.Call => uiControlst.uiCallControls,
            GesturesGroupControlOption.Media => uiControlst.uiMediaControls,
            GesturesGroupControlOption.Slider => uiControlst.uiSliderControls,
            _ => throw new ArgumentException($"No such baldwin control, control={appControl}"),
        };
    }

    /// <summary>
    /// uiLockedNA, any other value and null all map to Unknown; for example, a reply without
    /// lockStatus gives Unknown.
    /// </summary>
    private GesturesControlLockStatus ConvertLockToApp(uiLockStatust? baldwinControl)
    {
        return baldwinControl switch
        {
            uiLockStatust.uiUnlocked => GesturesControlLockStatus.Unlocked,
            uiLockStatust.uiLocked => GesturesControlLockStatus.Locked,
            _ => GesturesControlLockStatus.Unknown,
        };
    }

    /// <summary>
    /// Unknown and null map to uiLockedNA, so passing Unknown to SetLockStatusForControlAsync sends
    /// the not-applicable status rather than failing.
    /// </summary>
    private uiLockStatust ConvertLockToBaldwin (GesturesControlLockStatus? appControl)
    {
        return appControl switch
        {
            GesturesControlLockStatus.Unlocked => uiLockStatust.uiUnlocked,
            GesturesControlLockStatus.Locked => uiLockStatust.uiLocked,
            _ => uiLockStatust.uiLockedNA,
        };
    }
}
