/*
 * Translates the app's gesture settings to and from the headset's control protocol and carries
 * them over one control characteristic. Each public method builds a host request message, pairs it
 * with the response field it expects, and passes that exchange to a helper from the base class.
 * Read methods hand the helper a task that has already started, together with a selector and a
 * default value. Write methods hand over a delegate and report true only for a Success status.
 * Incoming interaction indications go the other way: they are decoded into GestureReceived events.
 * A family of static Convert overloads does all of the enum and list translation between protocol
 * and domain types.
 */
using OneApp.Syrotec.Ble;
using OneApp.Syrotec.Ble.Protocol;
using OneApp.Syrotec.Ble.WriteQueue;
using OneApp.Core.Models.Product.Gesture;
using OneApp.Logging;
using OneApp.SharedPortableAudio.Models.Api;
using System;
using System.Threading;
using System.Threading.Tasks;
using System.Collections.Generic;
using System.Linq;

namespace OneApp.Syrotec.Api;

/// <summary>
/// Builds on BaldwinApi, which supplies the safe get and write helpers and the indication hooks
/// that are overridden at the end of this class.
/// </summary>
internal class GestureMappingApi : BaldwinApi
{
    /// <summary>
    /// Only SetSliderActionAsync logs through this shared static logger, and only when it rejects a
    /// non-slider action.
    /// </summary>
    private static readonly ILogger _logger = LoggerFactory.CreateLogger(nameof(GestureMappingApi));
    /// <summary>
    /// Every request and response in this class goes through this one characteristic.
    /// </summary>
    private readonly BaldwinControlCharacteristic _controlCharacteristic;

    internal GestureMappingApi(
        BaldwinControlCharacteristic controlCharacteristic,
        OneApp.Core.Interfaces.Services.ITinyMessengerHub tinyMessengerHub,
        Func<bool> isBleConnectedFunc) : base(tinyMessengerHub, isBleConnectedFunc)
    {
        _controlCharacteristic = controlCharacteristic;
    }

    /// <summary>Event received when the user uses a gesture</summary>
    public event EventHandler<GestureType>? GestureReceived;

    /// <summary>Gets the state of touch disks for the specified side</summary>
    public async Task<onOffStatust> GetTouchDiskStatusAsync(SideT side, CancellationToken token = default)
    {
        // PerformRequestResponseAsync is called while the arguments are evaluated, so the exchange
        // is already running when the helper receives the task. The first lambda fills the
        // side-specific request field, and the second picks out the matching response. StatusNa is
        // passed as the helper's default value.
        onOffStatust result = await PerformGetSafelyAsync(
            _controlCharacteristic.PerformRequestResponseAsync(
                msg => msg.touchDisksControlGetReq = new touchDisksControlGetReqt { Side = side },
                msg => msg.touchDisksControlGetRsp,
                token: token),
            data => data.onOffStatus,
            onOffStatust.StatusNa,
            "Touch disk state");
        return result;
    }

    /// <summary>Sets the touch disk state</summary>
    public async Task<bool> SetTouchDiskEnabledState(SideT side, onOffStatust status, CancellationToken token = default)
    {
        // The exchange is wrapped in a delegate here, unlike in the getters, so the helper decides
        // when the request is sent and it is not started while the arguments are evaluated.
        var result = await PerformWriteSafelyAsync(
            () => _controlCharacteristic.PerformRequestResponseAsync(
                msg => msg.touchDisksControlSetReq = new touchDisksControlSetReqt { Side = side, onOffStatus = status },
                msg => msg.touchDisksControlSetRsp,
                token: token)
        );
        // Every status other than Success, including failures the helper reports, collapses to
        // false, so callers cannot tell one failure from another.
        return result.Status == BleApiResponseStatus.Success;
    }

    /// <summary>Gets the force press state</summary>
    public async Task<onOffStatust> GetForcePressStatusAsync(SideT side, CancellationToken token = default)
    {
        // This uses the same pattern as GetTouchDiskStatusAsync but on the force sensor fields.
        // The onOffStatus value is taken from the force sensor response, and StatusNa is again the
        // default.
        onOffStatust result = await PerformGetSafelyAsync(
            _controlCharacteristic.PerformRequestResponseAsync(
                msg => msg.forceSensorControlGetReq = new forceSensorControlGetReqt { Side = side },
                msg => msg.forceSensorControlGetRsp,
                token: token),
            data => data.onOffStatus,
            onOffStatust.StatusNa,
            "Force press state");
        return result;
    }

    /// <summary>Sets the force press state</summary>
    public async Task<bool> SetForcePressEnabledStateAsync(SideT side, onOffStatust status, CancellationToken token = default)
    {
        // The side and the status are both carried in the same request object, so one call changes
        // one side only.
        var result = await PerformWriteSafelyAsync(
            () => _controlCharacteristic.PerformRequestResponseAsync(
                msg => msg.forceSensorControlSetReq = new forceSensorControlSetReqt { Side = side, onOffStatus = status },
                msg => msg.forceSensorControlSetRsp,
                token: token)
        );
        return result.Status == BleApiResponseStatus.Success;
    }

    /// <summary>Resets all gesture mappings to factory defaults</summary>
    public async Task<bool> ResetMappingsAsync(CancellationToken token = default)
    {
        // The request has no fields; sending the empty default-mapping request is itself the
        // command to restore the device's mappings.
        var result = await PerformWriteSafelyAsync(
            () => _controlCharacteristic.PerformRequestResponseAsync(
                msg => msg.interactionSelectionMappingsDefaultSetReq = new interactionSelectionMappingsDefaultSetReqt(),
                msg => msg.interactionSelectionMappingsDefaultSetRsp,
                token: token)
        );
        return result.Status == BleApiResponseStatus.Success;
    }

    /// <summary>Gets the available actions that can be mapped to gestures</summary>
    public Task<List<GestureAction>> GetAvailableActionsAsync(CancellationToken token = default)
    {
        // This is not async: the helper's task is returned directly. The selector converts the
        // protocol action list inside the helper, so the default [] here is already a List of
        // GestureAction.
        return PerformGetSafelyAsync(
            _controlCharacteristic.PerformRequestResponseAsync(
                msg => msg.interactionSelectionActionsGetReq = new interactionSelectionActionsGetReqt(),
                msg => msg.interactionSelectionActionsGetRsp,
                token: token),
            data => Convert(data.Actions),
            [],
            "Available actions");
    }

    /// <summary>
    /// Gets the current gesture mappings configured on the device
    /// </summary>
    public async Task<List<GestureMapping>> GetMappingsAsync(CancellationToken token = default)
    {
        // Here the selector returns the raw protocol list, and the conversion happens afterwards.
        // An empty default therefore converts to an empty result.
        var mappings = await PerformGetSafelyAsync(
            _controlCharacteristic.PerformRequestResponseAsync(
                msg => msg.interactionSelectionMappingsGetReq = new interactionSelectionMappingsGetReqt(),
                msg => msg.interactionSelectionMappingsGetRsp,
                token: token),
            data => data.Mappings,
            [],
            "GetMappings");

        // The list order is kept. Each mapping gets NearTapDetectionSetting.Unknown because the
        // protocol mapping carries no near-tap field.
        return Convert(mappings);
    }

    /// <summary>
    /// Gets the currently supported actions for the specified gesture, component and context.
    /// Similar to GetAvailableActionsAsync but only returns the actions supported in a certain context.
    /// </summary>
    public async Task<List<GestureAction>> GetSupportedActionsForGestureAsync(
        GestureComponent component,
        GestureContext context,
        GestureType gesture,
        CancellationToken token = default)
    {
        // The three domain values are converted before sending. Any value that has no protocol arm
        // is sent as the matching Na value.
        componentActionMapGetReqt request = new()
        {
            Component = Convert(component),
            Gesture = Convert(gesture),
            Context = Convert(context)
        };

        // The request object is built once outside the lambda, and the lambda only assigns it to
        // the message.
        var actions = await PerformGetSafelyAsync(
            _controlCharacteristic.PerformRequestResponseAsync(
                msg => msg.componentActionMapGetReq = request,
                msg => msg.componentActionMapGetRsp,
                token: token),
            data => data.Actions,
            [],
            "GetSupportedActions");

        // Select(Convert) resolves to the uiActiont overload. Protocol actions with no domain arm
        // come back as NotUsed, so the result can contain NotUsed entries.
        return [.. actions.Select(Convert)];
    }

    /// <summary>Sets the near tap detection state</summary>
    public async Task<bool> SetNearTapStateAsync(NearTapDetectionSetting setting, CancellationToken token = default)
    {
        // The domain setting is converted first. Unknown, or any value without an arm, is sent as
        // Off.
        var result = await PerformWriteSafelyAsync(
            () => _controlCharacteristic.PerformRequestResponseAsync(
                msg => msg.nearTapDetectionSetReq = new nearTapDetectionSetReqt { Setting = Convert(setting) },
                msg => msg.nearTapDetectionSetRsp,
                token: token)
        );
        // As with the other setters, true means only that the response status was Success.
        return result.Status == BleApiResponseStatus.Success;
    }

    /// <summary>Gets the near tap detection state</summary>
    public async Task<NearTapDetectionSetting> GetNearTapStateAsync(CancellationToken token = default)
    {
        // The method group Convert resolves to the nearTapDetectionGetRspt overload, so the whole
        // response object goes to the selector. Unknown is passed as the helper's default value.
        return await PerformGetSafelyAsync(
            _controlCharacteristic.PerformRequestResponseAsync(
                msg => msg.nearTapDetectionGetReq = new nearTapDetectionGetReqt(),
                msg => msg.nearTapDetectionGetRsp,
                token: token),
            Convert,
            NearTapDetectionSetting.Unknown,
            "GetNearTapState");
    }

    /// <summary>Sets a single gesture mapping configuration</summary>
    public async Task<bool> SetMappingAsync(GestureMapping mapping, CancellationToken token)
    {
        // Only a single converted mapping goes into the request's Mappings list. Unlike in
        // SetMappingsAsync, it is not filtered, so a mapping with Na parts is still sent.
        interactionSelectionMappingsSetReqt request = new();
        request.Mappings.Add(Convert(mapping));

        var result = await PerformWriteSafelyAsync(
            () => _controlCharacteristic.PerformRequestResponseAsync(
                msg => msg.interactionSelectionMappingsSetReq = request,
                msg => msg.interactionSelectionMappingsSetRsp,
                token: token)
        );
        return result.Status == BleApiResponseStatus.Success;
    }

    /// <summary>
    /// Sets all gesture mappings on the device at once
    /// </summary>
    public async Task<bool> SetMappingsAsync(List<GestureMapping> mappings, CancellationToken token)
    {
        // The request is filled in full before the write delegate is created, and the delegate
        // only attaches it to the message.
        interactionSelectionMappingsSetReqt request = new();
        var interactionMappingts = Convert(mappings);
        // Mappings are dropped here when their component, context or gesture converts to the Na
        // value. That covers both explicit Na inputs and any domain value that lacks a protocol
        // arm. For example, a mapping whose gesture converts to GestureNa is left out, while the
        // other mappings are still sent. The action is not checked, so mappings with NotUsed are
        // kept. If everything is filtered out, an empty list is still written.
        interactionMappingts = [.. interactionMappingts.Where(m => m.Component != uiComponentt.ComponentNa && m.Context != uiContextt.ContextNa && m.Gesture != uiGesturet.GestureNa)];
        // The converted list is a separate list, so it is appended to the request's own Mappings
        // collection rather than assigned to it.
        request.Mappings.AddRange(interactionMappingts);
        var result = await PerformWriteSafelyAsync(
            () => _controlCharacteristic.PerformRequestResponseAsync(
                msg => msg.interactionSelectionMappingsSetReq = request,
                msg => msg.interactionSelectionMappingsSetRsp,
                token: token)
        );
        return result.Status == BleApiResponseStatus.Success;
    }


    /// <summary> Gets the slider action for the device </summary>
    public Task<GestureAction> GetSliderActionAsync(CancellationToken token)
    {
        // The slider state is read from the game chat response. Convert maps the off mode to
        // MuteChatAudio, the on mode to UnmuteChatAudio, and any other mode to NotUsed. NotUsed is
        // also the helper's default value.
        return PerformGetSafelyAsync(
            _controlCharacteristic.PerformRequestResponseAsync(
                msg => msg.xboxGameChatGetReq = new xboxGameChatGetReqt(),
                msg => msg.xboxGameChatGetRsp,
                token: token),
            data => Convert(data),
            GestureAction.NotUsed,
            "GetSliderValue");
    }

    /// <summary> Sets the slider action for the device </summary>
    public async Task<bool> SetSliderActionAsync(GestureAction? action, bool isConnected, CancellationToken token)
    {
        // Only the two chat audio actions are accepted. A null action fails both comparisons, so
        // null is logged and rejected as well. No request is sent in that case.
        if (action != GestureAction.MuteChatAudio && action != GestureAction.UnmuteChatAudio)
        {
            _logger.Error("Invalid action send to slider. " +
             $"{action} is not a slider action");
            return false;
        }

        // This mirrors GetSliderActionAsync: MuteChatAudio selects the off mode and
        // UnmuteChatAudio the on mode. Because of the guard above, exactly one of these two values
        // can reach this point.
        xboxGameChatSetReqt request = new()
        {
            xboxGameChatLevel = -1,
            xboxGameChatMode = action == GestureAction.MuteChatAudio ?
                xboxGameChatModet.xboxGameChatmodeoff :
                xboxGameChatModet.xboxGameChatmodeon
        };
        // The write uses the request built above. A status other than Success turns into false
        // below.
        var result = await PerformWriteSafelyAsync(
            () => _controlCharacteristic.PerformRequestResponseAsync(
                msg => msg.xboxGameChatSetReq = request,
                msg => msg.xboxGameChatSetRsp,
                token: token)
        );

        return result.Status == BleApiResponseStatus.Success;
    }

    /// <inheritdoc />
    protected override Task OnHandleIndicatorMessageAsync(baldwinToHostMsg notificationMessage, DateTime? receivedTimestamp = null)
    {
        // The property pattern requires both a non-null interactionInd and a non-null Gesture.
        // Indications without a gesture skip the event but still reach the base handler.
        if (notificationMessage.interactionInd?.Gesture is { } gesture)
        {
            // Protocol gestures that have no domain arm convert to GestureNa, and the check below
            // drops them.
            var gestureType = Convert(gesture);
            // Subscribers only ever see a concrete gesture, never GestureNa.
            if (gestureType != GestureType.GestureNa)
            {
                // The event is raised synchronously, before the base handler runs. A subscriber
                // that throws therefore stops the base call.
                GestureReceived?.Invoke(this, gestureType);
            }
        }
        // The base handler runs for every indication, whether or not a gesture event was raised.
        return base.OnHandleIndicatorMessageAsync(notificationMessage);
    }

    /// <inheritdoc />
    protected internal override bool CanHandleIndication(baldwinToHostMsg message)
    {
        // Only messages that carry an interaction indication are claimed, whatever their content.
        // One with a null Gesture is still claimed here.
        return message.interactionInd != null;
    }

    #region conversion functions

    /// <summary>
    /// The game chat mode is translated into the two slider actions. Any other mode becomes
    /// NotUsed.
    /// </summary>
    private static GestureAction Convert(xboxGameChatGetRspt data)
    {
        return data.xboxGameChatMode switch
        {
            xboxGameChatModet.xboxGameChatmodeoff => GestureAction.MuteChatAudio,
            xboxGameChatModet.xboxGameChatmodeon => GestureAction.UnmuteChatAudio,
            _ => GestureAction.NotUsed
        };
    }

    /// <summary>
    /// Each protocol action is converted one by one, keeping the order and the length. Unknown
    /// actions become NotUsed rather than being removed.
    /// </summary>
    private static List<GestureAction> Convert(List<uiActiont> actions)
    {
        return [.. actions.Select(Convert)];
    }

    /// <summary>
    /// The list conversion keeps order and count. Each element goes through the interactionMappingt
    /// overload below.
    /// </summary>
    private static List<GestureMapping> Convert(List<interactionMappingt> mappings)
    {
        return mappings.Select(Convert).ToList();
    }
    /// <summary>
    /// Each GestureMapping is converted with the GestureMapping overload. Nothing is filtered here;
    /// SetMappingsAsync filters afterwards.
    /// </summary>
    private static List<interactionMappingt> Convert(List<GestureMapping> mappings)
    {
        return mappings.Select(Convert).ToList();
    }

    /// <summary>
    /// Each of the four parts is converted by its own enum overload. The near-tap value is always
    /// Unknown because this protocol type has no such field.
    /// </summary>
    private static GestureMapping Convert(interactionMappingt mapping)
    {
        return new GestureMapping(
            Convert(mapping.Component),
            Convert(mapping.Gesture),
            Convert(mapping.Context),
            Convert(mapping.Action),
            NearTapDetectionSetting.Unknown);
    }
    /// <summary>
    /// Only component, gesture, context and action are sent. Any near-tap value the domain mapping
    /// holds is not part of the protocol mapping.
    /// </summary>
    private static interactionMappingt Convert(GestureMapping mapping)
    {
        return new()
        {
            Component = Convert(mapping.Component),
            Gesture = Convert(mapping.Gesture),
            Context = Convert(mapping.Context),
            Action = Convert(mapping.Action),
        };
    }

    /// <summary>
    /// Protocol components map one to one by name. Any value not listed becomes ComponentNa.
    /// </summary>
    private static GestureComponent Convert(uiComponentt component)
    {
        return component switch
        {
            uiComponentt.ComponentNa => GestureComponent.ComponentNa,
            uiComponentt.TouchPanelLeft => GestureComponent.TouchPanelLeft,
            uiComponentt.TouchPanelRight => GestureComponent.TouchPanelRight,
            uiComponentt.ButtonGvaMicmuteVolmute => GestureComponent.ButtonGvaMicmuteVolmute,
            uiComponentt.SensorProximity => GestureComponent.SensorProximity,
            uiComponentt.ButtonAnc => GestureComponent.ButtonAnc,
            uiComponentt.ButtonGaming => GestureComponent.ButtonGaming,
            uiComponentt.ButtonPower => GestureComponent.ButtonPower,
            uiComponentt.ButtonLeft => GestureComponent.ButtonLeft,
            uiComponentt.ButtonRight => GestureComponent.ButtonRight,
            uiComponentt.WheelLeft => GestureComponent.WheelLeft,
            uiComponentt.WheelRight => GestureComponent.WheelRight,
            uiComponentt.ButtonDual => GestureComponent.ButtonDual,
            uiComponentt.ImuLeft => GestureComponent.ImuLeft,
            uiComponentt.ImuRight => GestureComponent.ImuRight,
            _ => GestureComponent.ComponentNa
        };
    }

    /// <summary>
    /// This is mostly one to one, except that ButtonRocker has no protocol value of its own and is
    /// sent as ButtonRight. Reading that mapping back therefore yields ButtonRight, not
    /// ButtonRocker. Unlisted values become ComponentNa and are then filtered out by
    /// SetMappingsAsync.
    /// </summary>
    private static uiComponentt Convert(GestureComponent buttonComponent)
    {
        return buttonComponent switch
        {
            GestureComponent.ComponentNa => uiComponentt.ComponentNa,
            GestureComponent.TouchPanelLeft => uiComponentt.TouchPanelLeft,
            GestureComponent.TouchPanelRight => uiComponentt.TouchPanelRight,
            GestureComponent.ButtonGvaMicmuteVolmute => uiComponentt.ButtonGvaMicmuteVolmute,
            GestureComponent.SensorProximity => uiComponentt.SensorProximity,
            GestureComponent.ButtonAnc => uiComponentt.ButtonAnc,
            GestureComponent.ButtonGaming => uiComponentt.ButtonGaming,
            GestureComponent.ButtonPower => uiComponentt.ButtonPower,
            GestureComponent.ButtonLeft => uiComponentt.ButtonLeft,
            GestureComponent.ButtonRight => uiComponentt.ButtonRight,
            GestureComponent.WheelLeft => uiComponentt.WheelLeft,
            GestureComponent.WheelRight => uiComponentt.WheelRight,
            GestureComponent.ButtonDual => uiComponentt.ButtonDual,
            GestureComponent.ButtonRocker => uiComponentt.ButtonRight,
            GestureComponent.ImuLeft => uiComponentt.ImuLeft,
            GestureComponent.ImuRight => uiComponentt.ImuRight,
            _ => uiComponentt.ComponentNa
        };
    }

    /// <summary>Converts the UI gesture type to domain model</summary>
    private static GestureType Convert(uiGesturet gesture)
    {
        // The names match one to one in both directions. Unknown protocol gestures become
        // GestureNa, which OnHandleIndicatorMessageAsync then ignores.
        return gesture switch
        {
            uiGesturet.GestureNa => GestureType.GestureNa,
            uiGesturet.Tap => GestureType.Tap,
            uiGesturet.TapAndHold => GestureType.TapAndHold,
            uiGesturet.TapDouble => GestureType.TapDouble,
            uiGesturet.TapDoubleAndHold => GestureType.TapDoubleAndHold,
            uiGesturet.TapTriple => GestureType.TapTriple,
            uiGesturet.SwipeForward => GestureType.SwipeForward,
            uiGesturet.SwipeBackward => GestureType.SwipeBackward,
            uiGesturet.TurnUp => GestureType.TurnUp,
            uiGesturet.TurnDown => GestureType.TurnDown,
            uiGesturet.PressShort => GestureType.PressShort,
            uiGesturet.PressLong => GestureType.PressLong,
            uiGesturet.PressVeryLong => GestureType.PressVeryLong,
            uiGesturet.PressVeryVeryLong => GestureType.PressVeryVeryLong,
            uiGesturet.PressRepeat => GestureType.PressRepeat,
            uiGesturet.PressDouble => GestureType.PressDouble,
            uiGesturet.PressTriple => GestureType.PressTriple,
            uiGesturet.ProximityDetect => GestureType.ProximityDetect,
            uiGesturet.ProximityNotDetect => GestureType.ProximityNotDetect,
            uiGesturet.SwipeUp => GestureType.SwipeUp,
            uiGesturet.SwipeDown => GestureType.SwipeDown,
            uiGesturet.TapDoubleTwoFingers => GestureType.TapDoubleTwoFingers,
            uiGesturet.TapLongPress => GestureType.TapLongPress,
            uiGesturet.PalmCover => GestureType.PalmCover,
            uiGesturet.PalmRemove => GestureType.PalmRemove,
            uiGesturet.TapContinuous => GestureType.TapContinuous,
            _ => GestureType.GestureNa
        };
    }

    /// <summary>Converts the domain gesture type to UI model</summary>
    private static uiGesturet Convert(GestureType gesture)
    {
        // This is the reverse of the overload above. Any unlisted domain gesture becomes
        // GestureNa, and SetMappingsAsync drops such a mapping.
        return gesture switch
        {
            GestureType.GestureNa => uiGesturet.GestureNa,
            GestureType.Tap => uiGesturet.Tap,
            GestureType.TapAndHold => uiGesturet.TapAndHold,
            GestureType.TapDouble => uiGesturet.TapDouble,
            GestureType.TapDoubleAndHold => uiGesturet.TapDoubleAndHold,
            GestureType.TapTriple => uiGesturet.TapTriple,
            GestureType.SwipeForward => uiGesturet.SwipeForward,
            GestureType.SwipeBackward => uiGesturet.SwipeBackward,
            GestureType.TurnUp => uiGesturet.TurnUp,
            GestureType.TurnDown => uiGesturet.TurnDown,
            GestureType.PressShort => uiGesturet.PressShort,
            GestureType.PressLong => uiGesturet.PressLong,
            GestureType.PressVeryLong => uiGesturet.PressVeryLong,
            GestureType.PressVeryVeryLong => uiGesturet.PressVeryVeryLong,
            GestureType.PressRepeat => uiGesturet.PressRepeat,
            GestureType.PressDouble => uiGesturet.PressDouble,
            GestureType.PressTriple => uiGesturet.PressTriple,
            GestureType.ProximityDetect => uiGesturet.ProximityDetect,
            GestureType.ProximityNotDetect => uiGesturet.ProximityNotDetect,
            GestureType.SwipeUp => uiGesturet.SwipeUp,
            GestureType.SwipeDown => uiGesturet.SwipeDown,
            GestureType.TapDoubleTwoFingers => uiGesturet.TapDoubleTwoFingers,
            GestureType.TapLongPress => uiGesturet.TapLongPress,
            GestureType.PalmCover => uiGesturet.PalmCover,
            GestureType.PalmRemove => uiGesturet.PalmRemove,
            GestureType.TapContinuous => uiGesturet.TapContinuous,
            _ => uiGesturet.GestureNa
        };
    }

    /// <summary>Converts the UI context type to domain model</summary>
    private static GestureContext Convert(uiContextt context)
    {
        // All listed contexts map by name, including the two earbud-and-case contexts. Unknown
        // values become ContextNa.
        return context switch
        {
            uiContextt.ContextNa => GestureContext.ContextNa,
            uiContextt.ContextCall => GestureContext.ContextCall,
            uiContextt.ContextMusic => GestureContext.ContextMusic,
            uiContextt.ContextIdle => GestureContext.ContextIdle,
            uiContextt.ContextCallEstablish => GestureContext.ContextCallEstablish,
            uiContextt.ContextGaming => GestureContext.ContextGaming,
            uiContextt.ContextWiredGaming => GestureContext.ContextWiredGaming,
            uiContextt.ContextAuthentication => GestureContext.ContextAuthentication,
            uiContextt.ContextThreeWayCall => GestureContext.ContextThreeWayCall,
            uiContextt.ContextThreeWayCallEstablish => GestureContext.ContextThreeWayCallEstablish,
            uiContextt.ContextBothEarbudsInCaseAndLidOpen => GestureContext.ContextBothEarbudsInCaseAndLidOpen,
            uiContextt.ContextOneOrMoreEarbudsOutsideCase => GestureContext.ContextOneOrMoreEarbudsOutsideCase,
            uiContextt.ContextOff => GestureContext.ContextOff,
            uiContextt.ContextAll => GestureContext.ContextAll,
            _ => GestureContext.ContextNa
        };
    }

    /// <summary>Converts the domain context type to UI model</summary>
    private static uiContextt Convert(GestureContext context)
    {
        // Only twelve contexts have arms here. Any other domain value, including the two
        // earbud-and-case contexts that the reverse conversion can produce, becomes ContextNa, and
        // SetMappingsAsync would then drop that mapping.
        return context switch
        {
            GestureContext.ContextNa => uiContextt.ContextNa,
            GestureContext.ContextCall => uiContextt.ContextCall,
            GestureContext.ContextMusic => uiContextt.ContextMusic,
            GestureContext.ContextIdle => uiContextt.ContextIdle,
            GestureContext.ContextCallEstablish => uiContextt.ContextCallEstablish,
            GestureContext.ContextGaming => uiContextt.ContextGaming,
            GestureContext.ContextWiredGaming => uiContextt.ContextWiredGaming,
            GestureContext.ContextAuthentication => uiContextt.ContextAuthentication,
            GestureContext.ContextThreeWayCall => uiContextt.ContextThreeWayCall,
            GestureContext.ContextThreeWayCallEstablish => uiContextt.ContextThreeWayCallEstablish,
            GestureContext.ContextOff => uiContextt.ContextOff,
            GestureContext.ContextAll => uiContextt.ContextAll,
            _ => uiContextt.ContextNa
        };
    }

    /// <summary>Converts the UI action type to domain model</summary>
    private static GestureAction Convert(uiActiont action)
    {
        // Most names carry over directly, though ActionMicrophoneMute becomes MicMute and
        // ActionGamingPairConnect becomes GamingPairAndConnect. Unlisted protocol actions become
        // NotUsed.
        return action switch
        {
            uiActiont.ActionNotUsed => GestureAction.NotUsed,
            uiActiont.ActionPlay => GestureAction.Play,
            uiActiont.ActionPause => GestureAction.Pause,
            uiActiont.ActionPlayPause => GestureAction.PlayPause,
            uiActiont.ActionNextTrack => GestureAction.NextTrack,
            uiActiont.ActionPrevTrack => GestureAction.PrevTrack,
            uiActiont.ActionVolumeUp => GestureAction.VolumeUp,
            uiActiont.ActionVolumeDown => GestureAction.VolumeDown,
            uiActiont.ActionVolumeMute => GestureAction.VolumeMute,
            uiActiont.ActionMicrophoneMute => GestureAction.MicMute,
            uiActiont.ActionCallAccept => GestureAction.CallAccept,
            uiActiont.ActionCallHangUp => GestureAction.CallHangUp,
            uiActiont.ActionCallReject => GestureAction.CallReject,
            uiActiont.ActionCallHold => GestureAction.CallHold,
            uiActiont.ActionVaTrigger => GestureAction.VaTrigger,
            uiActiont.ActionAncToggle => GestureAction.AncToggle,
            uiActiont.ActionAncWindSuppressionToggle => GestureAction.AncWindSuppressionToggle,
            uiActiont.ActionAncIncrease => GestureAction.AncIncrease,
            uiActiont.ActionAncDecrease => GestureAction.AncDecrease,
            uiActiont.ActionGamingConnect => GestureAction.GamingConnect,
            uiActiont.ActionGamingPairConnect => GestureAction.GamingPairAndConnect,
            uiActiont.ActionGamingDisconnect => GestureAction.GamingDisconnect,
            uiActiont.ActionGamingDisconnectAndUnpair => GestureAction.GamingDisconnectAndUnpair,
            uiActiont.ActionGamingCancelConnecting => GestureAction.GamingCancelConnecting,
            uiActiont.ActionGamingConnectToggle => GestureAction.GamingConnectToggle,
            uiActiont.ActionGamingMicrophoneMuteToggle => GestureAction.GamingMicrophoneMuteToggle,
            uiActiont.ActionAudioTransferHfp => GestureAction.AudioTransferHfp,
            uiActiont.ActionAudioTransferAg => GestureAction.AudioTransferAg,
            uiActiont.ActionAudioNextEq => GestureAction.AudioNextEq,
            uiActiont.ActionAuthenticationConfirm => GestureAction.AuthenticationConfirm,
            uiActiont.ActionEnterPairing => GestureAction.EnterPairing,
            uiActiont.ActionCancelPairing => GestureAction.CancelPairing,
            uiActiont.ActionBtToggleConnection => GestureAction.BtToggleConnection,
            uiActiont.ActionPoweroff => GestureAction.PowerOff,
            uiActiont.ActionPoweron => GestureAction.PowerOn,
            uiActiont.ActionAppLaunch => GestureAction.AppLaunch,
            uiActiont.ActionTeamsControls => GestureAction.TeamsControls,
            uiActiont.ActionTeamsRaiseHand => GestureAction.TeamsRaiseHand,
            uiActiont.ActionFactoryReset => GestureAction.FactoryReset,
            uiActiont.ActionRalvinexJoin => GestureAction.RalvinexJoin,
            uiActiont.ActionSpatialAudioOnOff => GestureAction.SpatialAudioOnOff,
            uiActiont.ActionQuickListenStart => GestureAction.QuickListenStart,
            uiActiont.ActionQuickListenStop => GestureAction.QuickListenStop,
            _ => GestureAction.NotUsed
        };
    }

    /// <summary>
    /// MuteChatAudio and UnmuteChatAudio have no arm here and would be sent as ActionNotUsed. Those
    /// two actions are only carried through the slider methods, not through mappings.
    /// </summary>
    private static uiActiont Convert(GestureAction buttonAction)
    {
        return buttonAction switch
        {
            GestureAction.NotUsed => uiActiont.ActionNotUsed,
            GestureAction.Play => uiActiont.ActionPlay,
            GestureAction.Pause => uiActiont.ActionPause,
            GestureAction.PlayPause => uiActiont.ActionPlayPause,
            GestureAction.NextTrack => uiActiont.ActionNextTrack,
            GestureAction.PrevTrack => uiActiont.ActionPrevTrack,
            GestureAction.VolumeUp => uiActiont.ActionVolumeUp,
            GestureAction.VolumeDown => uiActiont.ActionVolumeDown,
            GestureAction.VolumeMute => uiActiont.ActionVolumeMute,
            GestureAction.MicMute => uiActiont.ActionMicrophoneMute,
            GestureAction.CallAccept => uiActiont.ActionCallAccept,
            GestureAction.CallHangUp => uiActiont.ActionCallHangUp,
            GestureAction.CallReject => uiActiont.ActionCallReject,
            GestureAction.CallHold => uiActiont.ActionCallHold,
            GestureAction.VaTrigger => uiActiont.ActionVaTrigger,
            GestureAction.AncToggle => uiActiont.ActionAncToggle,
            GestureAction.AncWindSuppressionToggle => uiActiont.ActionAncWindSuppressionToggle,
            GestureAction.AncIncrease => uiActiont.ActionAncIncrease,
            GestureAction.AncDecrease => uiActiont.ActionAncDecrease,
            GestureAction.GamingConnect => uiActiont.ActionGamingConnect,
            GestureAction.GamingPairAndConnect => uiActiont.ActionGamingPairConnect,
            GestureAction.GamingDisconnect => uiActiont.ActionGamingDisconnect,
            GestureAction.GamingDisconnectAndUnpair => uiActiont.ActionGamingDisconnectAndUnpair,
            GestureAction.GamingCancelConnecting => uiActiont.ActionGamingCancelConnecting,
            GestureAction.GamingConnectToggle => uiActiont.ActionGamingConnectToggle,
            GestureAction.GamingMicrophoneMuteToggle => uiActiont.ActionGamingMicrophoneMuteToggle,
            GestureAction.AudioTransferHfp => uiActiont.ActionAudioTransferHfp,
            GestureAction.AudioTransferAg => uiActiont.ActionAudioTransferAg,
            GestureAction.AudioNextEq => uiActiont.ActionAudioNextEq,
            GestureAction.AuthenticationConfirm => uiActiont.ActionAuthenticationConfirm,
            GestureAction.EnterPairing => uiActiont.ActionEnterPairing,
            GestureAction.CancelPairing => uiActiont.ActionCancelPairing,
            GestureAction.BtToggleConnection => uiActiont.ActionBtToggleConnection,
            GestureAction.PowerOn => uiActiont.ActionPoweron,
            GestureAction.PowerOff => uiActiont.ActionPoweroff,
            GestureAction.AppLaunch => uiActiont.ActionAppLaunch,
            GestureAction.TeamsControls => uiActiont.ActionTeamsControls,
            GestureAction.TeamsRaiseHand => uiActiont.ActionTeamsRaiseHand,
            GestureAction.FactoryReset => uiActiont.ActionFactoryReset,
            GestureAction.RalvinexJoin => uiActiont.ActionRalvinexJoin,
            GestureAction.SpatialAudioOnOff => uiActiont.ActionSpatialAudioOnOff,
            GestureAction.QuickListenStart => uiActiont.ActionQuickListenStart,
            GestureAction.QuickListenStop => uiActiont.ActionQuickListenStop,
            _ => uiActiont.ActionNotUsed
        };
    }

    /// <summary>Converts the domain model to protocol model </summary>
    private nearTapDetectionSettingt Convert(NearTapDetectionSetting setting)
    {
        // Unknown, and any other value without an arm, is sent as Off. This means
        // SetNearTapStateAsync(Unknown) switches near-tap detection off.
        return setting switch
        {
            NearTapDetectionSetting.Off => nearTapDetectionSettingt.Off,
            NearTapDetectionSetting.Default => nearTapDetectionSettingt.Default,
            NearTapDetectionSetting.Light => nearTapDetectionSettingt.Light,
            NearTapDetectionSetting.EarbudOnly => nearTapDetectionSettingt.EarbudOnly,
            _ => nearTapDetectionSettingt.Off
        };
    }
    /// <summary>Converts the response of 'nearTapDetectionGetRsp' message to domain model</summary>
    private NearTapDetectionSetting Convert(nearTapDetectionGetRspt setting)
    {
        // Only the four known protocol settings map to domain values. Anything else becomes
        // Unknown, which matches the default passed in GetNearTapStateAsync.
        return setting.Setting switch
        {
            nearTapDetectionSettingt.Off => NearTapDetectionSetting.Off,
            nearTapDetectionSettingt.Default => NearTapDetectionSetting.Default,
            nearTapDetectionSettingt.Light => NearTapDetectionSetting.Light,
            nearTapDetectionSettingt.EarbudOnly => NearTapDetectionSetting.EarbudOnly,
            _ => NearTapDetectionSetting.Unknown
        };
    }
    #endregion
}
