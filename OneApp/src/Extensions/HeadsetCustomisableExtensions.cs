/*
 * Turns headset gesture model values into user-facing strings from FeatureResources, and sorts
 * gesture mappings by the hardware control, gesture or context they use. The ToText and
 * ToActionDescription switches cover actions, near-tap sensitivity settings, controls, gesture
 * types and contexts. The Is... predicates read the Component, Gesture, Action or Context of a
 * GestureMapping so callers can decide how to present or filter a mapping. The ToText lookups for
 * actions, components, gesture types and contexts throw NotImplementedException on any value not
 * listed. The near-tap setting and action-description lookups fall back to an empty string
 * instead.
 */
using OneApp.Core.Models.Product.Gesture;
using OneApp.Strings;

namespace OneApp.Extensions;
public static class HeadsetCustomisableExtensions
{
    /// <summary>
    /// Maps each listed action to a label, and several entries reuse tutorial-step titles or
    /// general labels. StartStopVoiceRecorder is built by formatting two resources as "label
    /// (status)". Any action not listed, such as a newly added enum member or CtrlNoiseSupression,
    /// throws NotImplementedException, so callers that get values from a device must either cover
    /// the whole set or catch the exception.
    /// </summary>
    public static string ToText(this GestureAction action) => action switch
    {
        GestureAction.PlayPause => FeatureResources.DH2TutorialStep_PlayPause_Title,
        GestureAction.None => FeatureResources.GeneralNothing,
        GestureAction.NextTrack => FeatureResources.GeneralNext,
        GestureAction.PrevTrack => FeatureResources.GeneralPrevious,
        GestureAction.NeutralSort => FeatureResources.GeneralQuickListen,
        GestureAction.CallAnswer => FeatureResources.DH2TutorialStep_AcceptCall_Title,
        GestureAction.CallReject => FeatureResources.GeneralCallReject,
        GestureAction.CallHangUp => FeatureResources.GeneralCallHangUp,
        GestureAction.CallRejectOrHangUp => FeatureResources.GeneralCallRejectEndCall,
        GestureAction.CtrlVolumePad => FeatureResources.GeneralWorldVolumeAdjustment,
        GestureAction.AssistMedia => FeatureResources.GeneralMediaVolumeAdjustment,
        GestureAction.AncDial => FeatureResources.DH2TutorialStep_Transparency_Title,
        GestureAction.AncVoicePrompt => FeatureResources.GestureVoiceAssistant,
        GestureAction.SpatialSoundOnOff => FeatureResources.GeneralSpatialOnOff,
        GestureAction.BlueTooth3 => FeatureResources.GeneralSwitchDevice,
        GestureAction.PowerOn => FeatureResources.GeneralPowerOn,
        GestureAction.PowerOff => FeatureResources.GeneralPowerOff,
        GestureAction.CtrlMuteUnmute => FeatureResources.ProductControlGesturesActionMuteUnmute,
        GestureAction.CtrlModeGame => FeatureResources.ProductControlGesturesActionGameChat,
        GestureAction.CtrlModeAncOnOff => FeatureResources.ProductControlGesturesActionAncOwnVoice,
        GestureAction.BlueToothPaired => FeatureResources.ProductControlGesturesCancelPairing,
        GestureAction.VolumeUp => FeatureResources.ProductSupportDailyUseActionVolumeUp,
        GestureAction.VolumeDown => FeatureResources.ProductSupportDailyUseActionVolumeDown,
        GestureAction.WorldVolumeDown => FeatureResources.WorldVolumeDownLabel,
        GestureAction.WorldVolumeUp => FeatureResources.WorldVolumeUpLabel,
        GestureAction.BlueTooth2 => FeatureResources.PageTitleBluetoothPairing,
        GestureAction.StartStopVoiceFactoryReset => FeatureResources.TroubleshootButtonFactoryReset,
        GestureAction.StartStopVoiceRecorder => $"{FeatureResources.ProductControlGesturesActionMuteUnmute} ({FeatureResources.UpdatsolleDexStatusComingLater})",
        _ => throw new NotImplementedException($"Not implemented yet: {action}")
    };

    /// <summary>
    /// Short label for the near-tap sensitivity setting. Any other value, including an undefined
    /// integer cast to the enum, yields an empty string instead of throwing, so the caller gets a
    /// blank label.
    /// </summary>
    public static string ToText(this NearTapDetectionSetting setting) => setting switch
    {
        NearTapDetectionSetting.Normal => FeatureResources.GeneralStandard,
        NearTapDetectionSetting.EarbudNearTapOnly => FeatureResources.GeneralEarbudOnly,
        NearTapDetectionSetting.Large => FeatureResources.GeneralLarge,
        _ => string.Empty,
    };

    /// <summary>
    /// Normal reuses the same standard label as ToText, so both methods return the same text for
    /// it, while the other two settings get their own descriptions. Unlisted values give an empty
    /// string.
    /// </summary>
    public static string ToActionDescription(this NearTapDetectionSetting setting) => setting switch
    {
        NearTapDetectionSetting.Normal => FeatureResources.GeneralStandard,
        NearTapDetectionSetting.EarbudNearTapOnly => FeatureResources.EarbudOnlyNearTapDescription,
        NearTapDetectionSetting.Large => FeatureResources.LargeNearTapDescription,
        _ => string.Empty,
    };

    /// <summary>
    /// Only the two world-volume actions have a description. Every other action returns an empty
    /// string, so an empty result means no description exists for that action.
    /// </summary>
    public static string ToActionDescription(this GestureAction setting) => setting switch
    {
        GestureAction.WorldVolumeDown => FeatureResources.NearTapANCIncreaseDescription,
        GestureAction.WorldVolumeUp => FeatureResources.NearTapANCDecreaseDescription,
        _ => string.Empty,
    };

    /// <summary>
    /// isEarbudProduct matters only for the left and right buttons: true names them as force-press
    /// controls and false (the default) as buttons, e.g. LeftButton with true gives
    /// GeneralLeftForcePress. Components not listed throw NotImplementedException, including
    /// CenterButton, which IsButtonComponent does recognise.
    /// </summary>
    public static string ToText(this GestureComponent component, bool isEarbudProduct = false) => component switch
    {
        GestureComponent.LeftDisk => FeatureResources.GeneralLeftTouchDisk,
        GestureComponent.RightDisk => FeatureResources.GeneralRightTouchDisk,
        GestureComponent.LeftButton => isEarbudProduct
            ? FeatureResources.GeneralLeftForcePress
            : FeatureResources.GeneralLeftButton,
        GestureComponent.RightButton => isEarbudProduct
            ? FeatureResources.GeneralRightForcePress
            : FeatureResources.GeneralRightButton,
        GestureComponent.Case => FeatureResources.GeneralCaseButton,
        GestureComponent.LeftWheel => FeatureResources.GeneralLeftWheel,
        GestureComponent.RightWheel => FeatureResources.GeneralRightWheel,
        GestureComponent.NearTapLeft => FeatureResources.NearTapLeft,
        GestureComponent.NearTapRight => FeatureResources.NearTapRight,
        GestureComponent.NearTapBoth => FeatureResources.NearTapTitle,
        GestureComponent.Touchbar => FeatureResources.ProductControlGesturesComponentTouchbar,
        _ => throw new NotImplementedException($"Not implemented yet: {component}")
    };

    /// <summary>
    /// Several gesture types share one label: both cover variants read as palm cover, all three
    /// rotate variants as rotate, and GestureHold, TouchbarHold, TouchbarHoldRelease and
    /// GestureLongPress as press-and-hold, so the text alone cannot tell them apart. Unlisted types
    /// throw NotImplementedException.
    /// </summary>
    public static string ToText(this GestureType gesture) => gesture switch
    {
        GestureType.GestureTap => FeatureResources.ProductSupportDailyUseGestureTap,
        GestureType.GestureDragForward => FeatureResources.ProductSupportDailyUseGestureSwipeForward,
        GestureType.GestureDragBackward => FeatureResources.ProductSupportDailyUseGestureSwipeBackwards,
        GestureType.GestureDragCover => FeatureResources.GeneralPalmCover,
        GestureType.GestureDragCoverOnly => FeatureResources.GeneralPalmCover,
        GestureType.GestureRotateForward => FeatureResources.GeneralRotate,
        GestureType.GestureRotateBackward => FeatureResources.GeneralRotate,
        GestureType.GestureRotate => FeatureResources.GeneralRotate,
        GestureType.TouchbarShortPress => FeatureResources.ProductControlMultiButtonSinglePress,
        GestureType.GestureDoubleTap => FeatureResources.ProductSupportGestureDoublePress,
        GestureType.GestureTriTap => FeatureResources.ProductSupportGestureTriplePress,
        GestureType.GestureHold => FeatureResources.ProductSupportGesturePressAndHold,
        GestureType.TouchbarHold => FeatureResources.ProductSupportGesturePressAndHold,
        GestureType.TouchbarHoldRelease => FeatureResources.ProductSupportGesturePressAndHold,
        GestureType.GestureLongPress => FeatureResources.ProductSupportGesturePressAndHold,
        GestureType.TouchbarLongPress => FeatureResources.ProductGestureContinuousTaps ,
        _ => throw new NotImplementedException($"Not implemented yet: {gesture}")
    };

    /// <summary>
    /// The two case-state contexts pass literal English text through OneApp.Unfinished.DE16.Text
    /// instead of using a FeatureResources entry. Other contexts throw NotImplementedException,
    /// including CaseStateEarbudInEar, which IsNearTapSensitivityContext tests for.
    /// </summary>
    public static string ToText(this GestureContext context) => context switch
    {
        GestureContext.Music => FeatureResources.GeneralMedia,
        GestureContext.CallRinging => FeatureResources.GeneralCalls,
        GestureContext.MusicCall => FeatureResources.GeneralMediaAndCalls,
        GestureContext.IncomingCall => FeatureResources.TutorialStepIncomingCall,
        GestureContext.Gaming => FeatureResources.ProductSupportGamingTitle,
        GestureContext.CaseStateCaseOpen => OneApp.Unfinished.DE16.Text("Earbuds in case"),
        GestureContext.CaseStateCaseClosed => OneApp.Unfinished.DE16.Text("One or both earbuds outside case"),
        _ => throw new NotImplementedException($"Not implemented yet: {context}")
    };

    /// <summary>
    /// True only for the left and right wheels. The mapping's gesture and context are ignored.
    /// </summary>
    public static bool IsWheelComponent(this GestureMapping mapping) =>
     mapping.Component is 
        GestureComponent.LeftWheel or 
        GestureComponent.RightWheel;

    // Tous les gestes sur les disks sont touch disk
    public static bool IsTouchDiskComponent(this GestureMapping mapping) =>
        mapping.Component is 
           GestureComponent.LeftDisk or 
           GestureComponent.RightDisk;

    /// <summary>
    /// Checks the gesture, not the component, and matches only GestureDragCover. A
    /// GestureDragCoverOnly mapping returns false even though ToText gives both the same label.
    /// </summary>
    public static bool IsPalmCover(this GestureMapping mapping) => 
        mapping.Gesture is 
            GestureType.GestureDragCover;

    /// <summary>
    /// This also accepts CenterButton, so a mapping can pass this check and still make ToText on
    /// its component throw.
    /// </summary>
    public static bool IsButtonComponent(this GestureMapping mapping) =>
        mapping.Component is
            GestureComponent.LeftButton or
            GestureComponent.RightButton or
            GestureComponent.CenterButton;

    public static bool IsCaseComponent(this GestureMapping mapping) =>
        mapping.Component is GestureComponent.Case;

    /// <summary>
    /// Combines IsNearTapComponent with the in-ear case state. A NearTapBoth mapping never matches,
    /// because IsNearTapComponent leaves it out.
    /// </summary>
    public static bool IsNearTapSensitivityContext(this GestureMapping mapping) =>
        mapping.IsNearTapComponent() && mapping.Context is GestureContext.CaseStateEarbudInEar;

    /// <summary>
    /// Only the per-side near-tap components count. NearTapBoth, which ToText does label, returns
    /// false.
    /// </summary>
    public static bool IsNearTapComponent(this GestureMapping mapping) =>
         mapping.Component is
           GestureComponent.NearTapLeft or
           GestureComponent.NearTapRight;

    /// <summary>
    /// True only for the single action that covers both reject and hang-up. Mappings that use
    /// CallReject or CallHangUp on their own return false.
    /// </summary>
    public static bool IsCombinedCallAction(this GestureMapping mapping) =>
        mapping.Action is GestureAction.CallRejectOrHangUp;

    /// <summary>
    /// The ringing and incoming-call contexts count. MusicCall, which also involves calls, returns
    /// false.
    /// </summary>
    public static bool IsCallContext(this GestureMapping mapping) =>
        mapping.Context is GestureContext.CallRinging or GestureContext.IncomingCall;
}
