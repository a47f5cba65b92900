/*
 * Gives gesture actions, contexts and components, and left/right section choices, a localized
 * display string, and picks icons for some gesture types and actions. None of these methods throw,
 * unlike the ToText methods. An unlisted value produces fallback text instead: "Not localized: "
 * plus the enum name, or "Unknown" for sections. Icon lookups give null instead. Callers must
 * therefore be ready for text that is not a real translation and for a missing icon. Every type is
 * written fully qualified, since the file has no using directives.
 */
namespace OneApp.Extensions
{
    public static class LocalizationExtensions
    {
        /// <summary>
        /// Covers fewer actions than ToText and sometimes picks a different resource for the same
        /// action, e.g. CallAnswer gives GeneralAccept here but a tutorial-step title there.
        /// Anything else, such as VolumeUp, returns "Not localized: VolumeUp".
        /// </summary>
        public static string Localize(this OneApp.Core.Models.Product.Gesture.GestureAction action)
        {
            return action switch
            {
                OneApp.Core.Models.Product.Gesture.GestureAction.PlayPause => OneApp.Strings.FeatureResources.GeneralPlayPause,
                OneApp.Core.Models.Product.Gesture.GestureAction.NextTrack =>OneApp.Strings.FeatureResources.GeneralNext,
                OneApp.Core.Models.Product.Gesture.GestureAction.PrevTrack => OneApp.Strings.FeatureResources.GeneralPrevious,
                OneApp.Core.Models.Product.Gesture.GestureAction.CallAnswer => OneApp.Strings.FeatureResources.GeneralAccept,
                OneApp.Core.Models.Product.Gesture.GestureAction.CallReject => OneApp.Strings.FeatureResources.ProductSupportDailyUseActionRejectCall,
                OneApp.Core.Models.Product.Gesture.GestureAction.CallHangUp => OneApp.Strings.FeatureResources.GeneralEndCall,
                OneApp.Core.Models.Product.Gesture.GestureAction.StartStopVoiceRecorder => OneApp.Strings.FeatureResources.ProductControlGesturesActionMuteUnmute,
                OneApp.Core.Models.Product.Gesture.GestureAction.CtrlNoiseSupression => OneApp.Strings.FeatureResources.ProductControlGesturesActionToggleEqualizer,
                OneApp.Core.Models.Product.Gesture.GestureAction.CtrlModeAncOnOff => OneApp.Strings.FeatureResources.ProductControlGesturesActionAncOwnVoice,
                OneApp.Core.Models.Product.Gesture.GestureAction.CtrlModeGame=> OneApp.Strings.FeatureResources.ProductControlGesturesActionGameChat,
                OneApp.Core.Models.Product.Gesture.GestureAction.CtrlMuteUnmute=> OneApp.Strings.FeatureResources.ProductControlGesturesActionMuteUnmute,
                _ => $"Not localized: {action}",
            };
        }

        /// <summary>
        /// Only four contexts are translated, and CallRinging maps to an in-call title here while
        /// ToText labels it as calls. Other values, such as MusicCall, fall back to the "Not
        /// localized:" text.
        /// </summary>
        public static string Localize(this OneApp.Core.Models.Product.Gesture.GestureContext context)
        {
            return context switch
            {
                OneApp.Core.Models.Product.Gesture.GestureContext.Music => OneApp.Strings.FeatureResources.SettingsButtonMusic,
                OneApp.Core.Models.Product.Gesture.GestureContext.IncomingCall => OneApp.Strings.FeatureResources.ProductControlGesturesContextGetCall,
                OneApp.Core.Models.Product.Gesture.GestureContext.CallRinging => OneApp.Strings.FeatureResources.ProductControlMultiButtonInCallTitle,
                OneApp.Core.Models.Product.Gesture.GestureContext.Gaming => OneApp.Strings.FeatureResources.ProductSupportGamingTitle,
                _ => $"Not localized: {context}",
            };
        }

        /// <summary>
        /// Both touch disks share one touch-panel label, so left and right read the same in this
        /// text. Any component besides these three gets the fallback text.
        /// </summary>
        public static string Localize(this OneApp.Core.Models.Product.Gesture.GestureComponent component)
        {
            return component switch
            {
                OneApp.Core.Models.Product.Gesture.GestureComponent.Touchbar => OneApp.Strings.FeatureResources.ProductControlGesturesComponentTouchbar,
                OneApp.Core.Models.Product.Gesture.GestureComponent.LeftDisk => OneApp.Strings.FeatureResources.ProductControlGesturesComponentTouchPanel,
                OneApp.Core.Models.Product.Gesture.GestureComponent.RightDisk => OneApp.Strings.FeatureResources.ProductControlGesturesComponentTouchPanel,
                _ => $"Not localized: {component}",
            };
        }

        /// <summary>
        /// ToUpper() with no arguments uses the current culture's casing rules, so the result can
        /// differ between cultures. Any section other than the two choices returns the literal
        /// "Unknown".
        /// </summary>
        public static string Localize(this OneApp.Core.Enums.SectionEnum sectionEnum)
        {
            return sectionEnum switch
            {
                OneApp.Core.Enums.SectionEnum.ChooseLeft => OneApp.Strings.FeatureResources.GenericLeft.ToUpper(),
                OneApp.Core.Enums.SectionEnum.ChooseRight => OneApp.Strings.FeatureResources.GenericRight.ToUpper(),
                _ => "Unknown"
            };
        }

        /// <summary>
        /// Only swipe-forward and the two rotate gestures have an image. Every other gesture
        /// returns null, so callers must handle a missing icon.
        /// </summary>
        public static OneApp.Core.Models.Images.ImageType? GetIcon(this OneApp.Core.Models.Product.Gesture.GestureType gesture)
        {
            return gesture switch
            {
                OneApp.Core.Models.Product.Gesture.GestureType.GestureSwipeForward => OneApp.Core.Models.Images.ImageType.MediaControlswipeForward,
                OneApp.Core.Models.Product.Gesture.GestureType.GestureRotateForward => OneApp.Core.Models.Images.ImageType.MediaControlRotateForward,
                OneApp.Core.Models.Product.Gesture.GestureType.GestureRotateBackward => OneApp.Core.Models.Images.ImageType.MediaControlRotateForward,
                _ => null,
            };
        }

        /// <summary>
        /// VolumeUp, VolumeDown and CtrlModeAncAwarenessTransparency are listed with null, which
        /// gives the same result as the default arm. Only five actions produce an icon, so the
        /// nullable result must be checked before use.
        /// </summary>
        public static OneApp.Core.Models.Common.Menus.MenuIcons? GetMenuIcon(this OneApp.Core.Models.Product.Gesture.GestureAction action)
        {
            return action switch
            {
                OneApp.Core.Models.Product.Gesture.GestureAction.StartStopVoiceRecorder => OneApp.Core.Models.Common.Menus.MenuIcons.MuteUnmuteControl,
                OneApp.Core.Models.Product.Gesture.GestureAction.PlayPause => OneApp.Core.Models.Common.Menus.MenuIcons.MultiButtonShop,
                OneApp.Core.Models.Product.Gesture.GestureAction.NextTrack => OneApp.Core.Models.Common.Menus.MenuIcons.MediaSkipNext,
                OneApp.Core.Models.Product.Gesture.GestureAction.PrevTrack => OneApp.Core.Models.Common.Menus.MenuIcons.MediaSkipBackward,
                OneApp.Core.Models.Product.Gesture.GestureAction.VolumeUp => null,
                OneApp.Core.Models.Product.Gesture.GestureAction.VolumeDown => null,
                OneApp.Core.Models.Product.Gesture.GestureAction.CtrlModeAncAwarenessTransparency => null,
                OneApp.Core.Models.Product.Gesture.GestureAction.CtrlNoiseSupression => OneApp.Core.Models.Common.Menus.MenuIcons.GestureEqualizerControl,
                _ => null,
            };
        }
    }
}
