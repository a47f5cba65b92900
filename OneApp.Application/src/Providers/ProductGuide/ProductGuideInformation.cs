/*
 * Supplies the fixed text that a product guide is built from. One method assembles a single
 * localized string, and every other member is either a static List of ProductGuideModel rows or a
 * nested static class holding such lists. Each row pairs a Strings.FeatureResources value for an
 * action or light label with one for its gesture or meaning. The lists are property initializers,
 * so each is built once, no later than the first access to its class, and every read returns that
 * same mutable List instance. Nested static classes have their own static initialization, so their
 * tables are built independently of the outer class. Parameterless ProductGuideModel entries and
 * rows tagged ProductGuideCellTypeEnum.Title are mixed in with the ordinary rows, so list position
 * matters to anything that enumerates or indexes these tables.
 */
using System;
using System.Collections.Generic;
using OneApp.Core.Extensions;
using OneApp.Core.Models;
using OneApp.Core.Models.ProductGuide;
using OneApp.Strings;

namespace OneApp.Application.Providers.ProductGuide
{
    /// <summary>
    /// A static class holds no instance state and is reached only through its type name. Every list
    /// below is a shared, mutable List object. A caller that adds, removes or reorders rows changes
    /// that table for every later reader in the process, because nothing here hands out copies.
    /// </summary>
    public static class ProductGuideInformation
    {
        /// <summary>
        /// Builds one block of text from either two or three header/body pairs of resources,
        /// depending on the flag. Every string except the last is followed by two
        /// Environment.NewLine sequences, which leaves one empty line between paragraphs. The last
        /// body gets none, so the result ends with its own text. Unlike the lists below, the
        /// resources are read again on every call, so each call sees their current values.
        /// </summary>
        public static string FavouritesBalanceList(bool withGoogleVoice)
        {
            // Starts the accumulator with the Radio header. Environment.NewLine is "\r\n" on
            // Windows and "\n" elsewhere, so two of them give one empty line on either kind of
            // platform.
            var output = Strings.FeatureResources.ProductSupportFavouritesParisBodyRadioHeader + Environment.NewLine + Environment.NewLine;
            // The Radio body follows its header, and in both branches it is the first body in the
            // output.
            output += Strings.FeatureResources.ProductSupportFavouritesParisBodyRadioBody + Environment.NewLine + Environment.NewLine;
            // The flag only inserts or omits one pair, and the other pairs keep their order.
            // Example: with false, the result holds four resource strings (Radio header and body,
            // final header and body); with true, it holds six, with the extra pair between those
            // two.
            if (withGoogleVoice)
            { 
                // Inserted only when the flag is true, and placed after the Radio pair and before
                // the final pair.
                output += Strings.FeatureResources.ProductSupportFavouritesParisBodyGoogleVoiceHeader + Environment.NewLine + Environment.NewLine;
                // This body keeps the same two-newline terminator as the strings around it, so the
                // final header always starts after one empty line, whichever branch ran.
                output += Strings.FeatureResources.ProductSupportFavouritesParisBodyGoogleVoiceBody + Environment.NewLine + Environment.NewLine;
            }
            // The final header is appended in both branches.
            output += Strings.FeatureResources.ProductSupportFavouritesParisBodySpotifyConnectHeader + Environment.NewLine + Environment.NewLine;
            // No newlines are appended after this last body, so the joined text ends with this
            // resource's text.
            output += Strings.FeatureResources.ProductSupportFavouritesParisBodySpotifyConnectBody;

            // Break keywords are replaced only after all the pieces are joined, so a keyword
            // inside any of the four or six resources becomes a line break, whichever branch ran.
            // The joining itself uses Environment.NewLine, while the replaced keywords get
            // whatever ReplaceBreakKeywordsWithNewLines inserts, so the two kinds of break need
            // not match.
            return output.ReplaceBreakKeywordsWithNewLines();
        }

        /// <summary>
        /// Eight action/gesture rows. Only the volume gesture goes through
        /// ReplaceBreakKeywordsWithNewLines, and that happens once, at initialization. Break
        /// keywords in any other resource here reach the model unchanged. The resource values are
        /// read when ProductGuideInformation is initialized, so later changes to what
        /// FeatureResources returns are not seen in this list.
        /// </summary>
        public static List<ProductGuideModel> TelveroE8DailyList { get; } = new List<ProductGuideModel>()
        {
            new ProductGuideModel(Strings.FeatureResources.GeneralPlayPause, Strings.FeatureResources.ProductSupportDailyUseGestureRightTap),
            new ProductGuideModel(Strings.FeatureResources.ProductSupportDailyUseActionNext, Strings.FeatureResources.ProductSupportDailyUseGestureRightDoubleTap),
            new ProductGuideModel(Strings.FeatureResources.ProductSupportDailyUseActionPrevious, Strings.FeatureResources.ProductSupportDailyUseGestureLeftDoubleTap),
            new ProductGuideModel(Strings.FeatureResources.ProductSupportDailyUseActionVolume, Strings.FeatureResources.ProductSupportDailyUseGestureVolume.ReplaceBreakKeywordsWithNewLines()),
            new ProductGuideModel(Strings.FeatureResources.ProductSupportDailyUseActionTransparency, Strings.FeatureResources.ProductSupportDailyUseGestureLeftTap),
            new ProductGuideModel(Strings.FeatureResources.ProductSupportDailyUseActionIncomingCall, Strings.FeatureResources.ProductSupportDailyUseGestureLeftOrRightTap),
            new ProductGuideModel(Strings.FeatureResources.ProductSupportDailyUseActionRejectCall, Strings.FeatureResources.ProductSupportDailyUseGestureLeftOrRightHold),
            new ProductGuideModel(Strings.FeatureResources.ProductSupportDailyUseActionEndCall, Strings.FeatureResources.ProductSupportDailyUseGestureLeftOrRightDoubleTap),
        };

        /// <summary>
        /// The same rows in the same order as the preceding list, plus a voice row on the right
        /// triple-tap resource inserted after the transparency row, for nine rows. It is a separate
        /// List instance, so an edit to one list leaves the other as it was.
        /// </summary>
        public static List<ProductGuideModel> BeopayE8MKIIIDailyList { get; } = new List<ProductGuideModel>()
        {
            new ProductGuideModel(Strings.FeatureResources.GeneralPlayPause, Strings.FeatureResources.ProductSupportDailyUseGestureRightTap),
            new ProductGuideModel(Strings.FeatureResources.ProductSupportDailyUseActionNext, Strings.FeatureResources.ProductSupportDailyUseGestureRightDoubleTap),
            new ProductGuideModel(Strings.FeatureResources.ProductSupportDailyUseActionPrevious, Strings.FeatureResources.ProductSupportDailyUseGestureLeftDoubleTap),
            new ProductGuideModel(Strings.FeatureResources.ProductSupportDailyUseActionVolume, Strings.FeatureResources.ProductSupportDailyUseGestureVolume.ReplaceBreakKeywordsWithNewLines()),
            new ProductGuideModel(Strings.FeatureResources.ProductSupportDailyUseActionTransparency, Strings.FeatureResources.ProductSupportDailyUseGestureLeftTap),
            new ProductGuideModel(Strings.FeatureResources.ProductSupportDailyUseActionVoice, Strings.FeatureResources.ProductSupportDailyUseGestureRightTrippleTap),
            new ProductGuideModel(Strings.FeatureResources.ProductSupportDailyUseActionIncomingCall, Strings.FeatureResources.ProductSupportDailyUseGestureLeftOrRightTap),
            new ProductGuideModel(Strings.FeatureResources.ProductSupportDailyUseActionRejectCall, Strings.FeatureResources.ProductSupportDailyUseGestureLeftOrRightHold),
            new ProductGuideModel(Strings.FeatureResources.ProductSupportDailyUseActionEndCall, Strings.FeatureResources.ProductSupportDailyUseGestureLeftOrRightDoubleTap),
        };

        /// <summary>
        /// Seven rows. The center short tap serves both play/pause and incoming call, so two rows
        /// carry the same gesture string. This list differs from TelveroH9DailyList only in its
        /// end-call row, which here uses the center long press.
        /// </summary>
        public static List<ProductGuideModel> TelveroHXDailyList { get; } = new List<ProductGuideModel>()
        {
            new ProductGuideModel(Strings.FeatureResources.GeneralPlayPause, Strings.FeatureResources.ProductSupportGestureShortTapInCenter),
            new ProductGuideModel(Strings.FeatureResources.ProductSupportDailyUseActionNext, Strings.FeatureResources.ProductSupportDailyUseGestureSwipeForward),
            new ProductGuideModel(Strings.FeatureResources.ProductSupportDailyUseActionPrevious, Strings.FeatureResources.ProductSupportDailyUseGestureSwipeBackwards),
            new ProductGuideModel(Strings.FeatureResources.ProductSupportDailyUseActionVolumeUp, Strings.FeatureResources.ProductSupportDailyUseGestureH9VolumeUp),
            new ProductGuideModel(Strings.FeatureResources.ProductSupportDailyUseActionVolumeDown, Strings.FeatureResources.ProductSupportDailyUseGestureH9VolumeDown),
            new ProductGuideModel(Strings.FeatureResources.ProductSupportDailyUseActionIncomingCall, Strings.FeatureResources.ProductSupportGestureShortTapInCenter),
            new ProductGuideModel(Strings.FeatureResources.ProductSupportDailyUseActionEndCall, Strings.FeatureResources.ProductSupportGestureLongPressInCenter),
        };

        /// <summary>
        /// Five rows, with no call rows. Play/pause takes its own action and gesture resources
        /// instead of GeneralPlayPause. Next, previous and volume reuse the shared action labels
        /// with gesture texts specific to this list. Writing the collection initializer without
        /// parentheses builds the same list as new List&lt;ProductGuideModel&gt;() would.
        /// </summary>
        public static List<ProductGuideModel> TelveroDp3DailyList { get; } = new List<ProductGuideModel>
        {
            new ProductGuideModel(Strings.FeatureResources.ProductGuideTelveroExplorePlayPauseAction, Strings.FeatureResources.ProductGuideTelveroExplorePlayPauseGesture),
            new ProductGuideModel(Strings.FeatureResources.ProductSupportDailyUseActionNext, Strings.FeatureResources.ProductGuideTelveroExploreNextGesture),
            new ProductGuideModel(Strings.FeatureResources.ProductSupportDailyUseActionPrevious, Strings.FeatureResources.ProductGuideTelveroExplorePreviousGesture),
            new ProductGuideModel(Strings.FeatureResources.ProductSupportDailyUseActionVolumeUp, Strings.FeatureResources.ProductGuideTelveroExploreVolumeUpGesture),
            new ProductGuideModel(Strings.FeatureResources.ProductSupportDailyUseActionVolumeDown, Strings.FeatureResources.ProductGuideTelveroExploreVolumeDownGesture)
        };

        /// <summary>
        /// Five light/meaning rows. The white solid label appears in the first row and the last,
        /// with two different meaning resources, so a search by label alone would find two rows.
        /// The blue flashing label comes from the ProductSupportLightIndicator resources, while the
        /// other labels come from ProductGuideStatusLight.
        /// </summary>
        public static List<ProductGuideModel> TelveroDp3StatusLightList { get; } = new List<ProductGuideModel>
        {
            new ProductGuideModel(Strings.FeatureResources.ProductGuideStatusLightWhiteSolid, Strings.FeatureResources.ProductGuideStatusLightWhiteSolidContent),
            new ProductGuideModel(Strings.FeatureResources.ProductSupportLightIndicatorBlueFlashing, Strings.FeatureResources.ProductGuideStatusLightBlueFlashContentAlternative),
            new ProductGuideModel(Strings.FeatureResources.ProductGuideStatusLightBlueSolid, Strings.FeatureResources.ProductGuideStatusLightBlueSolidContentAlternative),
            new ProductGuideModel(Strings.FeatureResources.ProductGuideStatusLightWhiteFlash, Strings.FeatureResources.ProductGuideStatusLightWhiteFlashContentAlternative),
            new ProductGuideModel(Strings.FeatureResources.ProductGuideStatusLightWhiteSolid, Strings.FeatureResources.ProductGuideStatusLightWhiteSolidContentAlternative),
        };

        /// <summary>
        /// Four battery-light rows: green, orange and red solid, then red flashing. Each has its
        /// own Content meaning resource, and no label repeats.
        /// </summary>
        public static List<ProductGuideModel> TelveroDp3BatteryLightList { get; } = new List<ProductGuideModel>
        {
            new ProductGuideModel(Strings.FeatureResources.ProductGuideBatteryLightGreenSolid, Strings.FeatureResources.ProductGuideBatteryLightGreenSolidContent),
            new ProductGuideModel(Strings.FeatureResources.ProductGuideBatteryLightOrangeSolid, Strings.FeatureResources.ProductGuideBatteryLightOrangeSolidContent),
            new ProductGuideModel(Strings.FeatureResources.ProductGuideBatteryLightRedSolid, Strings.FeatureResources.ProductGuideBatteryLightRedSolidContent),
            new ProductGuideModel(Strings.FeatureResources.ProductGuideBatteryLightRedFlashing, Strings.FeatureResources.ProductGuideBatteryLightRedFlashingContent),
        };

        /// <summary>
        /// Seven rows in the same order as TelveroHXDailyList, again with play/pause and incoming
        /// call sharing the center short tap. Only the end-call gesture differs: it uses a resource
        /// of its own instead of the center long press. The two lists are separate instances.
        /// </summary>
        public static List<ProductGuideModel> TelveroH9DailyList { get; } = new List<ProductGuideModel>
        {
            new ProductGuideModel(Strings.FeatureResources.GeneralPlayPause, Strings.FeatureResources.ProductSupportGestureShortTapInCenter),
            new ProductGuideModel(Strings.FeatureResources.ProductSupportDailyUseActionNext, Strings.FeatureResources.ProductSupportDailyUseGestureSwipeForward),
            new ProductGuideModel(Strings.FeatureResources.ProductSupportDailyUseActionPrevious, Strings.FeatureResources.ProductSupportDailyUseGestureSwipeBackwards),
            new ProductGuideModel(Strings.FeatureResources.ProductSupportDailyUseActionVolumeUp, Strings.FeatureResources.ProductSupportDailyUseGestureH9VolumeUp),
            new ProductGuideModel(Strings.FeatureResources.ProductSupportDailyUseActionVolumeDown, Strings.FeatureResources.ProductSupportDailyUseGestureH9VolumeDown),
            new ProductGuideModel(Strings.FeatureResources.ProductSupportDailyUseActionIncomingCall, Strings.FeatureResources.ProductSupportGestureShortTapInCenter),
            new ProductGuideModel(Strings.FeatureResources.ProductSupportDailyUseActionEndCall, Strings.FeatureResources.ProductSupportDailyUseGestureH9EndCall),
        };

        /// <summary>
        /// Eight rows, with every gesture from the H4MKIIDailyUse resources. The one-press text
        /// serves play/pause and incoming call. The two-press text serves next, end call and reject
        /// call, so three rows share one string. Reject call comes after end call here, whereas the
        /// E8 lists put it before.
        /// </summary>
        public static List<ProductGuideModel> TelveroH4MKIIDailyList { get; } = new List<ProductGuideModel>
        {
            new ProductGuideModel(Strings.FeatureResources.GeneralPlayPause, Strings.FeatureResources.ProductSupportH4MKIIDailyUseCenterButtonOneTimeContent),
            new ProductGuideModel(Strings.FeatureResources.ProductSupportDailyUseActionNext, Strings.FeatureResources.ProductSupportH4MKIIDailyUseCenterButtonTwoTimesContent),
            new ProductGuideModel(Strings.FeatureResources.ProductSupportDailyUseActionPrevious, Strings.FeatureResources.ProductSupportH4MKIIDailyUseCenterButtonThreeTimesContent),
            new ProductGuideModel(Strings.FeatureResources.ProductSupportDailyUseActionVolumeUp, Strings.FeatureResources.ProductSupportH4MKIIDailyUseVolumeUpContent),
            new ProductGuideModel(Strings.FeatureResources.ProductSupportDailyUseActionVolumeDown, Strings.FeatureResources.ProductSupportH4MKIIDailyUseVolumeDownContent),
            new ProductGuideModel(Strings.FeatureResources.ProductSupportDailyUseActionIncomingCall, Strings.FeatureResources.ProductSupportH4MKIIDailyUseCenterButtonOneTimeContent),
            new ProductGuideModel(Strings.FeatureResources.ProductSupportDailyUseActionEndCall, Strings.FeatureResources.ProductSupportH4MKIIDailyUseCenterButtonTwoTimesContent),
            new ProductGuideModel(Strings.FeatureResources.ProductSupportDailyUseActionRejectCall, Strings.FeatureResources.ProductSupportH4MKIIDailyUseCenterButtonTwoTimesContent),
        };

        /// <summary>
        /// Four voice-assistant rows: activate, stop, notifications and reply. Activate and reply
        /// use H9-specific gesture resources, and notifications uses the NotificationSingleGesture
        /// resource. Only the stop gesture resource is also used by TelveroE8GVAList.
        /// </summary>
        public static List<ProductGuideModel> TelveroH9GVAList { get; } = new List<ProductGuideModel>
        {
            new ProductGuideModel(Strings.FeatureResources.ProductSupportGoogleVoiceAssistantActivateAction, Strings.FeatureResources.ProductSupportGoogleVoiceAssistantH9ActivateGesture),
            new ProductGuideModel(Strings.FeatureResources.ProductSupportGoogleVoiceAssistantStopAction, Strings.FeatureResources.ProductSupportGoogleVoiceAssistantStopGesture),
            new ProductGuideModel(Strings.FeatureResources.ProductSupportGoogleVoiceAssistantNotificationsAction, Strings.FeatureResources.ProductSupportGoogleVoiceAssistantNotificationSingleGesture),
            new ProductGuideModel(Strings.FeatureResources.ProductSupportGoogleVoiceAssistantReplyAction, Strings.FeatureResources.ProductSupportGoogleVoiceAssistantH9ReplyGesture),
        };

        /// <summary>
        /// Five rows. Volume and the ANC/transparency row use rotation gestures on the right and
        /// the left. Next and previous reuse the forward and backward swipes from the H9 lists. The
        /// volume label is a dedicated H95 resource rather than separate up and down rows.
        /// </summary>
        public static List<ProductGuideModel> TelveroH95DailyUseList { get; } = new List<ProductGuideModel>
        {
            new ProductGuideModel(Strings.FeatureResources.GeneralPlayPause, Strings.FeatureResources.ProductSupportDailyUseGestureCenterTap),
            new ProductGuideModel(Strings.FeatureResources.ProductSupportDailyUseActionNext, Strings.FeatureResources.ProductSupportDailyUseGestureSwipeForward),
            new ProductGuideModel(Strings.FeatureResources.ProductSupportDailyUseActionPrevious, Strings.FeatureResources.ProductSupportDailyUseGestureSwipeBackwards),
            new ProductGuideModel(Strings.FeatureResources.ProductSupportDailyUseActionVolumeH95, Strings.FeatureResources.ProductSupportDailyUseGestureRotateOnRight),
            new ProductGuideModel(Strings.FeatureResources.ProductSupportDailyUseActionAncTransparency, Strings.FeatureResources.ProductSupportDailyUseGestureRotateOnLeft),
        };

        /// <summary>
        /// Three rows in gesture order: the scroll-up end, the in-between position, then the
        /// scroll-down end, paired in turn with the ANC, neutral and transparency labels. Anything
        /// that enumerates the list receives them in that top-to-bottom order.
        /// </summary>
        public static List<ProductGuideModel> TelveroH95TransparencyAncList { get; } = new List<ProductGuideModel>
        {
            new ProductGuideModel(Strings.FeatureResources.ProductSupportActionAnc10, Strings.FeatureResources.ProductSupportGestureScrollUp),
            new ProductGuideModel(Strings.FeatureResources.ProductSupportActionNeutral, Strings.FeatureResources.ProductSupportGestureInBetween),
            new ProductGuideModel(Strings.FeatureResources.ProductSupportActionTransparency10, Strings.FeatureResources.ProductSupportGestureScrollDown)
        };

        /// <summary>
        /// Two rows: press and hold activates voice control, and a double press stops it.
        /// </summary>
        public static List<ProductGuideModel> TelveroH95VoiceControlList { get; } = new List<ProductGuideModel>
        {
            new ProductGuideModel(Strings.FeatureResources.ProductSupportActionActivateVoice, Strings.FeatureResources.ProductSupportGesturePressAndHold),
            new ProductGuideModel(Strings.FeatureResources.ProductSupportActionStopVoice, Strings.FeatureResources.ProductSupportGestureDoublePress),
        };

        /// <summary>
        /// Three call rows. End and reject share one combined label on the long press. Transfer
        /// reuses the forward swipe, which TelveroH95DailyUseList assigns to next.
        /// </summary>
        public static List<ProductGuideModel> TelveroH95CallsList { get; } = new List<ProductGuideModel>
        {
            new ProductGuideModel(Strings.FeatureResources.ProductSupportDailyUseActionIncomingCall, Strings.FeatureResources.ProductSupportGestureShortTap),
            new ProductGuideModel(Strings.FeatureResources.ProductSupportActionEndRejectCall, Strings.FeatureResources.ProductSupportGestureLongPress),
            new ProductGuideModel(Strings.FeatureResources.ProductSupportActionTransferCall, Strings.FeatureResources.ProductSupportDailyUseGestureSwipeForward),
        };

        /// <summary>
        /// Four voice-assistant rows in the same order as TelveroH9GVAList. The stop gesture
        /// resource is shared with that list. Activate, notifications and reply use different
        /// gesture resources here.
        /// </summary>
        public static List<ProductGuideModel> TelveroE8GVAList { get; } = new List<ProductGuideModel>
        {
            new ProductGuideModel(Strings.FeatureResources.ProductSupportGoogleVoiceAssistantActivateAction, Strings.FeatureResources.ProductSupportGoogleVoiceAssistantE8ActivateGesture),
            new ProductGuideModel(Strings.FeatureResources.ProductSupportGoogleVoiceAssistantStopAction, Strings.FeatureResources.ProductSupportGoogleVoiceAssistantStopGesture),
            new ProductGuideModel(Strings.FeatureResources.ProductSupportGoogleVoiceAssistantNotificationsAction, Strings.FeatureResources.ProductSupportGoogleVoiceAssistantNotificationsGesture),
            new ProductGuideModel(Strings.FeatureResources.ProductSupportGoogleVoiceAssistantReplyAction, Strings.FeatureResources.ProductSupportGoogleVoiceAssistantReplyGesture),
        };

        /// <summary>
        /// Two white-light rows, slow flashing then solid, each with a white-specific meaning. The
        /// same label resources recur in the blue, red and amber lists with other meanings, so what
        /// a label means depends on which list it is read from.
        /// </summary>
        public static List<ProductGuideModel> LightIndicatorWhiteList { get; } = new List<ProductGuideModel>
        {
            new ProductGuideModel(Strings.FeatureResources.ProductSupportLightIndicatorFlashingSlowly, Strings.FeatureResources.ProductSupportLightIndicatorWhiteFlashingSlowlyMeaning),
            new ProductGuideModel(Strings.FeatureResources.ProductSupportLightIndicatorSolid, Strings.FeatureResources.ProductSupportLightIndicatorWhiteSolidMeaning),
        };

        /// <summary>
        /// Three blue rows: fast flashing, solid shortly and solid, each paired with a
        /// blue-specific meaning resource.
        /// </summary>
        public static List<ProductGuideModel> LightIndicatorBlueList { get; } = new List<ProductGuideModel>
        {
            new ProductGuideModel(Strings.FeatureResources.ProductSupportLightIndicatorFlashingFast, Strings.FeatureResources.ProductSupportLightIndicatorBlueFlashingFastMeaning),
            new ProductGuideModel(Strings.FeatureResources.ProductSupportLightIndicatorSolidShortly, Strings.FeatureResources.ProductSupportLightIndicatorBlueSolidShortlyMeaning),
            new ProductGuideModel(Strings.FeatureResources.ProductSupportLightIndicatorSolid, Strings.FeatureResources.ProductSupportLightIndicatorBlueSolidMeaning),
        };

        /// <summary>
        /// Three red rows. Solid shortly and solid carry red-specific meanings, and the
        /// fast-flashing label is paired with the Wi-Fi connection failure text rather than a Red
        /// meaning resource.
        /// </summary>
        public static List<ProductGuideModel> LightIndicatorRedList { get; } = new List<ProductGuideModel>
        {
            new ProductGuideModel(Strings.FeatureResources.ProductSupportLightIndicatorSolidShortly, Strings.FeatureResources.ProductSupportLightIndicatorRedSolidShortlyMeaning),
            new ProductGuideModel(Strings.FeatureResources.ProductSupportLightIndicatorSolid, Strings.FeatureResources.ProductSupportLightIndicatorRedSolidMeaning),
            new ProductGuideModel(Strings.FeatureResources.ProductSupportLightIndicatorFlashingFast, Strings.FeatureResources.ProductSupportLightIndicatorFailedToConnectToWifi),
        };

        /// <summary>
        /// Three amber rows in the order fast flashing, slow flashing, solid. Each meaning resource
        /// is an amber-specific one.
        /// </summary>
        public static List<ProductGuideModel> LightIndicatorAmberList { get; } = new List<ProductGuideModel>
        {
            new ProductGuideModel(Strings.FeatureResources.ProductSupportLightIndicatorFlashingFast, Strings.FeatureResources.ProductSupportLightIndicatorAmberFlashingFast),
            new ProductGuideModel(Strings.FeatureResources.ProductSupportLightIndicatorFlashingSlowly, Strings.FeatureResources.ProductSupportLightIndicatorAmberFlashingSlowly),
            new ProductGuideModel(Strings.FeatureResources.ProductSupportLightIndicatorSolid, Strings.FeatureResources.ProductSupportLightIndicatorAmberSolid),
        };

        /// <summary>
        /// Three white rows: solid, then slow flashing, then quick flashing. It reuses the two
        /// white meanings from LightIndicatorWhiteList, in the reverse order, and adds a
        /// quick-flashing meaning. LightTokyoIndicatorWhiteList has the same rows in the same
        /// order.
        /// </summary>
        public static List<ProductGuideModel> LightParisIndicatorWhiteList { get; } = new List<ProductGuideModel>
        {
            new ProductGuideModel(Strings.FeatureResources.ProductSupportLightIndicatorSolid, Strings.FeatureResources.ProductSupportLightIndicatorWhiteSolidMeaning),
            new ProductGuideModel(Strings.FeatureResources.ProductSupportLightIndicatorFlashingSlowly, Strings.FeatureResources.ProductSupportLightIndicatorWhiteFlashingSlowlyMeaning),
            new ProductGuideModel(Strings.FeatureResources.ProductSupportLightIndicatorFlashingQuickly, Strings.FeatureResources.ProductSupportLightIndicatorWhiteFlashingQuicklyMeaning),
        };

        /// <summary>
        /// Two blue rows whose meanings are Bluetooth label resources rather than LightIndicator
        /// meaning resources: a five-second solid for the connected/paired label, and pulsing for
        /// the open-for-pairing label.
        /// </summary>
        public static List<ProductGuideModel> LightMozartIndicatorBlueList { get; } = new List<ProductGuideModel>
        {
            new ProductGuideModel(Strings.FeatureResources.ProductSupportLightIndicatorSolidFiveSeconds, Strings.FeatureResources.ProductSupportBluetoothConnectedPairedLabel),
            new ProductGuideModel(Strings.FeatureResources.ProductSupportLightIndicatorPulsing, Strings.FeatureResources.ProductSupportBluetoothOpenForPairingLabel),
        };

        /// <summary>
        /// Two red rows, solid and pulsing, each with its own meaning resource.
        /// </summary>
        public static List<ProductGuideModel> LightMozartIndicatorRedList { get; } = new List<ProductGuideModel>
        {
            new ProductGuideModel(Strings.FeatureResources.ProductSupportLightIndicatorSolid, Strings.FeatureResources.ProductSupportLightIndicatorParisRedSolidMeaning),
            new ProductGuideModel(Strings.FeatureResources.ProductSupportLightIndicatorPulsing, Strings.FeatureResources.ProductSupportLightIndicatorParisRedFlashingMeaning),
        };

        /// <summary>
        /// Three amber rows. The solid row takes the no-network label resource. The flashing-slowly
        /// and pulsing rows take meaning resources from the amber group that
        /// LightIndicatorAmberList also uses.
        /// </summary>
        public static List<ProductGuideModel> LightMozartIndicatorAmberList { get; } = new List<ProductGuideModel>
        {
            new ProductGuideModel(Strings.FeatureResources.ProductSupportLightIndicatorSolid, Strings.FeatureResources.ProductSupportNoNetworkLightLabel),
            new ProductGuideModel(Strings.FeatureResources.ProductSupportLightIndicatorFlashingSlowly, Strings.FeatureResources.ProductSupportLightIndicatorAmberFlashingFast),
            new ProductGuideModel(Strings.FeatureResources.ProductSupportLightIndicatorPulsing, Strings.FeatureResources.ProductSupportLightIndicatorAmberFlashingSlowly),
        };

        /// <summary>
        /// A one-row list for the green pulsing light. The same meaning resource returns in the
        /// Tortania light tables next to their green pulsing label.
        /// </summary>
        public static List<ProductGuideModel> LightIndicatorGreenList { get; } = new List<ProductGuideModel>
        {
            new ProductGuideModel(Strings.FeatureResources.ProductSupportLightIndicatorPulsing, Strings.FeatureResources.ProductSupportLightIndicatorGreenPulseMeaning),
        };

        /// <summary>
        /// The same rows, in the same order, as LightParisIndicatorWhiteList, but built as a List
        /// of its own, so a change to either list leaves the other untouched.
        /// </summary>
        public static List<ProductGuideModel> LightTokyoIndicatorWhiteList { get; } = new List<ProductGuideModel>
        {
            new ProductGuideModel(Strings.FeatureResources.ProductSupportLightIndicatorSolid, Strings.FeatureResources.ProductSupportLightIndicatorWhiteSolidMeaning),
            new ProductGuideModel(Strings.FeatureResources.ProductSupportLightIndicatorFlashingSlowly, Strings.FeatureResources.ProductSupportLightIndicatorWhiteFlashingSlowlyMeaning),
            new ProductGuideModel(Strings.FeatureResources.ProductSupportLightIndicatorFlashingQuickly, Strings.FeatureResources.ProductSupportLightIndicatorWhiteFlashingQuicklyMeaning),
        };

        /// <summary>
        /// Groups three flat tables, with no parameterless entries and no Title rows. Being a
        /// nested static class, it initializes these lists when Dh2 itself is first used, not when
        /// the outer class is.
        /// </summary>
        public static class Dh2
        {
            /// <summary>
            /// Seven rows. Play and pause are separate rows on one shared double-tap gesture. The
            /// left touchbar's down and up swipes carry ANC and transparency, and the right
            /// touchbar's swipes carry volume. The last row puts a switch action on the left press,
            /// and GamingTable uses the same left press for the switch to Bluetooth.
            /// </summary>
            public static List<ProductGuideModel> MusicTable { get; } = new List<ProductGuideModel>
            {
                new ProductGuideModel(FeatureResources.Play, FeatureResources.ProductSupportGestureDoubleTapLRDisc),
                new ProductGuideModel(FeatureResources.MediaPlayerNotificationPause, FeatureResources.ProductSupportGestureDoubleTapLRDisc),
                new ProductGuideModel(FeatureResources.ProductSupportDailyUseActionVolumeUp, FeatureResources.ProductSupportGestureSwipeUpRightTouchbar),
                new ProductGuideModel(FeatureResources.ProductSupportDailyUseActionVolumeDown, FeatureResources.ProductSupportGestureSwipeDownRightTouchbar),
                new ProductGuideModel(FeatureResources.ProductSupportANCLabel, FeatureResources.ProductSupportGestureSwipeDownLeftTouchbar),
                new ProductGuideModel(FeatureResources.ProductSupportActionAdjustTransparency, FeatureResources.ProductSupportGestureSwipeUpLeftTouchbar),
                new ProductGuideModel(FeatureResources.ProductSupportActionSwitchToXbox, FeatureResources.ProductSupportGesturePressLeft),
            };

            /// <summary>
            /// Six rows. Incoming call and mute share the double tap. The left touchbar's up swipe
            /// adjusts own voice here, where MusicTable uses it for transparency.
            /// </summary>
            public static List<ProductGuideModel> CallsTable { get; } = new List<ProductGuideModel>
            {
                new ProductGuideModel(FeatureResources.ProductSupportDailyUseActionIncomingCall, FeatureResources.ProductSupportGestureDoubleTapLRDisc),
                new ProductGuideModel(FeatureResources.ProductSupportMute, FeatureResources.ProductSupportGestureDoubleTapLRDisc),
                new ProductGuideModel(FeatureResources.ProductSupportDailyUseActionVolumeUp, FeatureResources.ProductSupportGestureSwipeUpRightTouchbar),
                new ProductGuideModel(FeatureResources.ProductSupportDailyUseActionVolumeDown, FeatureResources.ProductSupportGestureSwipeDownRightTouchbar),
                new ProductGuideModel(FeatureResources.ProductSupportANCLabel, FeatureResources.ProductSupportGestureSwipeDownLeftTouchbar),
                new ProductGuideModel(FeatureResources.ProductSupportActionAdjustOwnVoice, FeatureResources.ProductSupportGestureSwipeUpLeftTouchbar),
            };

            /// <summary>
            /// The rows of CallsTable without the incoming-call row, in the same order, followed by
            /// a final left-press row that switches to Bluetooth.
            /// </summary>
            public static List<ProductGuideModel> GamingTable { get; } = new List<ProductGuideModel>
            {
                new ProductGuideModel(FeatureResources.ProductSupportMute, FeatureResources.ProductSupportGestureDoubleTapLRDisc),
                new ProductGuideModel(FeatureResources.ProductSupportDailyUseActionVolumeUp, FeatureResources.ProductSupportGestureSwipeUpRightTouchbar),
                new ProductGuideModel(FeatureResources.ProductSupportDailyUseActionVolumeDown, FeatureResources.ProductSupportGestureSwipeDownRightTouchbar),
                new ProductGuideModel(FeatureResources.ProductSupportANCLabel, FeatureResources.ProductSupportGestureSwipeDownLeftTouchbar),
                new ProductGuideModel(FeatureResources.ProductSupportActionAdjustOwnVoice, FeatureResources.ProductSupportGestureSwipeUpLeftTouchbar),
                new ProductGuideModel(FeatureResources.ProductSupportActionSwitchToBluetooth, FeatureResources.ProductSupportGesturePressLeft),
            };
        }

        /// <summary>
        /// These tables mark groups with parameterless ProductGuideModel entries. DualTable and
        /// LightsTable also use ProductGuideCellTypeEnum.Title rows as section headers. Any code
        /// that counts or indexes rows must allow for both kinds of entry.
        /// </summary>
        public static class Dh2Ps
        {
            /// <summary>
            /// Ten entries: two disc double-tap rows, a parameterless entry, four touchbar swipe
            /// rows, another parameterless entry, then two left-press rows (a short press
            /// disconnects, a long press pairs). The parameterless entries carry no resource
            /// strings, so the eighth row, for example, is at index 8, not 6. The pairing action
            /// reuses ProductSupportBluetoothPairingLabel, which LightsTable uses as a meaning.
            /// </summary>
            public static List<ProductGuideModel> MusicTable { get; } = new List<ProductGuideModel>
            {
                new ProductGuideModel(FeatureResources.GeneralPlaySlashPause, FeatureResources.ProductSupportGestureDoubleTapLDisc),
                new ProductGuideModel(FeatureResources.ProductSupportDailyUseActionNext, FeatureResources.ProductSupportGestureDoubleTapRDisc),
                new ProductGuideModel(),
                new ProductGuideModel(FeatureResources.ProductSupportDailyUseActionVolumeUp, FeatureResources.ProductSupportGestureSwipeUpRightTouchbar),
                new ProductGuideModel(FeatureResources.ProductSupportDailyUseActionVolumeDown, FeatureResources.ProductSupportGestureSwipeDownRightTouchbar),
                new ProductGuideModel(FeatureResources.ProductSupportANCLabel, FeatureResources.ProductSupportGestureSwipeDownLeftTouchbar),
                new ProductGuideModel(FeatureResources.ProductSupportActionAdjustTransparency, FeatureResources.ProductSupportGestureSwipeUpLeftTouchbar),
                new ProductGuideModel(),
                new ProductGuideModel(FeatureResources.ProductSupportDailyUseActionDisconnectBluetooth, FeatureResources.ProductSupportGestureShortPressLeft),
                new ProductGuideModel(FeatureResources.ProductSupportBluetoothPairingLabel, FeatureResources.ProductSupportGestureLongPressLeft),
            };

            /// <summary>
            /// Ten entries in three groups split by parameterless entries: answer and reject, then
            /// end call and mute, then the four swipes. The right-disc and left-disc double taps
            /// each appear twice, with different actions in each group.
            /// </summary>
            public static List<ProductGuideModel> CallsTable { get; } = new List<ProductGuideModel>
            {
                new ProductGuideModel(FeatureResources.ProductSupportDailyUseActionIncomingCall, FeatureResources.ProductSupportGestureDoubleTapRDisc),
                new ProductGuideModel(FeatureResources.ProductSupportDailyUseActionRejectCall, FeatureResources.ProductSupportGestureDoubleTapLDisc),
                new ProductGuideModel(),
                new ProductGuideModel(FeatureResources.ProductSupportDailyUseActionEndCall, FeatureResources.ProductSupportGestureDoubleTapLDisc),
                new ProductGuideModel(FeatureResources.ProductSupportMute, FeatureResources.ProductSupportGestureDoubleTapRDisc),
                new ProductGuideModel(),
                new ProductGuideModel(FeatureResources.ProductSupportDailyUseActionVolumeUp, FeatureResources.ProductSupportGestureSwipeUpRightTouchbar),
                new ProductGuideModel(FeatureResources.ProductSupportDailyUseActionVolumeDown, FeatureResources.ProductSupportGestureSwipeDownRightTouchbar),
                new ProductGuideModel(FeatureResources.ProductSupportANCLabel, FeatureResources.ProductSupportGestureSwipeDownLeftTouchbar),
                new ProductGuideModel(FeatureResources.ProductSupportActionAdjustOwnVoice, FeatureResources.ProductSupportGestureSwipeUpLeftTouchbar),
            };

            /// <summary>
            /// The same layout as MusicTable: two disc rows, a separator, four swipes, a separator,
            /// then short presses on the left and right. Its entries match DongleTable exactly, but
            /// the two are separate List objects.
            /// </summary>
            public static List<ProductGuideModel> GamingTable { get; } = new List<ProductGuideModel>
            {
                new ProductGuideModel(FeatureResources.ProductSupportDailyUseActionToggleEq, FeatureResources.ProductSupportGestureDoubleTapLDisc),
                new ProductGuideModel(FeatureResources.ProductSupportMute, FeatureResources.ProductSupportGestureDoubleTapRDisc),
                new ProductGuideModel(),
                new ProductGuideModel(FeatureResources.ProductSupportDailyUseActionVolumeUp, FeatureResources.ProductSupportGestureSwipeUpRightTouchbar),
                new ProductGuideModel(FeatureResources.ProductSupportDailyUseActionVolumeDown, FeatureResources.ProductSupportGestureSwipeDownRightTouchbar),
                new ProductGuideModel(FeatureResources.ProductSupportANCLabel, FeatureResources.ProductSupportGestureSwipeDownLeftTouchbar),
                new ProductGuideModel(FeatureResources.ProductSupportActionAdjustOwnVoice, FeatureResources.ProductSupportGestureSwipeUpLeftTouchbar),
                new ProductGuideModel(),
                new ProductGuideModel(FeatureResources.ProductSupportDailyUseActionConnectBluetooth, FeatureResources.ProductSupportGestureShortPressLeft),
                new ProductGuideModel(FeatureResources.ProductSupportDailyUseActionDisconnectDongle, FeatureResources.ProductSupportGestureShortPressRight),
            };

            /// <summary>
            /// Twenty-two entries in three sections, each opened by a Title row built with the
            /// three-argument constructor. Each Title row's second column is the shared
            /// gesture-header resource. The first section matches GamingTable, except that the
            /// short left press disconnects Bluetooth instead of connecting. The second section
            /// holds answer and reject. The third holds end call, mute, a separator and the four
            /// swipes, like the last two groups of CallsTable.
            /// </summary>
            public static List<ProductGuideModel> DualTable { get; } = new List<ProductGuideModel>
            {
                new ProductGuideModel(FeatureResources.ProductSupportGamingTitle, FeatureResources.ProductSupportDailyUseGesture, ProductGuideCellTypeEnum.Title),
                new ProductGuideModel(FeatureResources.ProductSupportDailyUseActionToggleEq, FeatureResources.ProductSupportGestureDoubleTapLDisc),
                new ProductGuideModel(FeatureResources.ProductSupportMute, FeatureResources.ProductSupportGestureDoubleTapRDisc),
                new ProductGuideModel(),
                new ProductGuideModel(FeatureResources.ProductSupportDailyUseActionVolumeUp, FeatureResources.ProductSupportGestureSwipeUpRightTouchbar),
                new ProductGuideModel(FeatureResources.ProductSupportDailyUseActionVolumeDown, FeatureResources.ProductSupportGestureSwipeDownRightTouchbar),
                new ProductGuideModel(FeatureResources.ProductSupportANCLabel, FeatureResources.ProductSupportGestureSwipeDownLeftTouchbar),
                new ProductGuideModel(FeatureResources.ProductSupportActionAdjustOwnVoice, FeatureResources.ProductSupportGestureSwipeUpLeftTouchbar),
                new ProductGuideModel(),
                new ProductGuideModel(FeatureResources.ProductSupportDailyUseActionDisconnectBluetooth, FeatureResources.ProductSupportGestureShortPressLeft),
                new ProductGuideModel(FeatureResources.ProductSupportDailyUseActionDisconnectDongle, FeatureResources.ProductSupportGestureShortPressRight),
                new ProductGuideModel(FeatureResources.TutorialStepIncomingCall, FeatureResources.ProductSupportDailyUseGesture, ProductGuideCellTypeEnum.Title),
                new ProductGuideModel(FeatureResources.ProductSupportDailyUseActionIncomingCall, FeatureResources.ProductSupportGestureDoubleTapRDisc),
                new ProductGuideModel(FeatureResources.ProductSupportDailyUseActionRejectCall, FeatureResources.ProductSupportGestureDoubleTapLDisc),
                new ProductGuideModel(FeatureResources.ProductControlMultiButtonInCallTitle, FeatureResources.ProductSupportDailyUseGesture, ProductGuideCellTypeEnum.Title),
                new ProductGuideModel(FeatureResources.ProductSupportDailyUseActionEndCall, FeatureResources.ProductSupportGestureDoubleTapLDisc),
                new ProductGuideModel(FeatureResources.ProductSupportMute, FeatureResources.ProductSupportGestureDoubleTapRDisc),
                new ProductGuideModel(),
                new ProductGuideModel(FeatureResources.ProductSupportDailyUseActionVolumeUp, FeatureResources.ProductSupportGestureSwipeUpRightTouchbar),
                new ProductGuideModel(FeatureResources.ProductSupportDailyUseActionVolumeDown, FeatureResources.ProductSupportGestureSwipeDownRightTouchbar),
                new ProductGuideModel(FeatureResources.ProductSupportANCLabel, FeatureResources.ProductSupportGestureSwipeDownLeftTouchbar),
                new ProductGuideModel(FeatureResources.ProductSupportActionAdjustOwnVoice, FeatureResources.ProductSupportGestureSwipeUpLeftTouchbar),
            };

            /// <summary>
            /// The same entries, in the same order, as GamingTable, built as a separate instance,
            /// so a change to one table must be repeated in the other.
            /// </summary>
            public static List<ProductGuideModel> DongleTable { get; } = new List<ProductGuideModel>
            {
                new ProductGuideModel(FeatureResources.ProductSupportDailyUseActionToggleEq, FeatureResources.ProductSupportGestureDoubleTapLDisc),
                new ProductGuideModel(FeatureResources.ProductSupportMute, FeatureResources.ProductSupportGestureDoubleTapRDisc),
                new ProductGuideModel(),
                new ProductGuideModel(FeatureResources.ProductSupportDailyUseActionVolumeUp, FeatureResources.ProductSupportGestureSwipeUpRightTouchbar),
                new ProductGuideModel(FeatureResources.ProductSupportDailyUseActionVolumeDown, FeatureResources.ProductSupportGestureSwipeDownRightTouchbar),
                new ProductGuideModel(FeatureResources.ProductSupportANCLabel, FeatureResources.ProductSupportGestureSwipeDownLeftTouchbar),
                new ProductGuideModel(FeatureResources.ProductSupportActionAdjustOwnVoice, FeatureResources.ProductSupportGestureSwipeUpLeftTouchbar),
                new ProductGuideModel(),
                new ProductGuideModel(FeatureResources.ProductSupportDailyUseActionConnectBluetooth, FeatureResources.ProductSupportGestureShortPressLeft),
                new ProductGuideModel(FeatureResources.ProductSupportDailyUseActionDisconnectDongle, FeatureResources.ProductSupportGestureShortPressRight),
            };

            /// <summary>
            /// Twenty entries in three Title-headed sections: seven product-light rows, five
            /// battery rows and five dongle rows. Each header pairs a section label with the shared
            /// meaning-header resource. Labels repeat: in the battery section the RedFlashingP
            /// label means both a charging error and very low battery, so a label is not a unique
            /// key. The RedFlashing5Sec label appears in the product and dongle sections, both
            /// times paired with the factory-reset text.
            /// </summary>
            public static List<ProductGuideModel> LightsTable { get; } = new List<ProductGuideModel>
            {
                new ProductGuideModel(FeatureResources.ProductSupportLightIndicatorHeaderProduct, FeatureResources.ProductSupportLightIndicatorMeaning, ProductGuideCellTypeEnum.Title),
                new ProductGuideModel(FeatureResources.ProductGuideStatusLightWhiteSolidP, FeatureResources.ProductGuideStatusLightWhiteSolidContent),
                new ProductGuideModel(FeatureResources.ProductGuideBatteryLightNoLight, FeatureResources.ProductGuideStatusLightMeaningSwitchedOff),
                new ProductGuideModel(FeatureResources.ProductGuideStatusLightBlueSolid5Sec, FeatureResources.ProductGuideStatusLightBlueFlashContent),
                new ProductGuideModel(FeatureResources.ProductSupportLightIndicatorBlueFlashingP, FeatureResources.ProductSupportBluetoothPairingLabel),
                new ProductGuideModel(FeatureResources.ProductGuideBatteryLightRedSolid5Sec, FeatureResources.ProductGuideStatusLightMeaningPairingFailed),
                new ProductGuideModel(FeatureResources.ProductGuideBatteryLightRedFlashing5Sec, FeatureResources.TroubleshootButtonFactoryReset),
                new ProductGuideModel(FeatureResources.ProductGuideBatteryLightGreenFlashing, FeatureResources.ProductGuideStatusLightMeaningSoftwareUpdating),
                new ProductGuideModel(FeatureResources.ProductSupportLightIndicatorHeaderBattery, FeatureResources.ProductSupportLightIndicatorMeaning, ProductGuideCellTypeEnum.Title),
                new ProductGuideModel(FeatureResources.ProductSupportLightIndicatorOrangeFlashing, FeatureResources.ProductSupportLightMeaningBatteryCharging),
                new ProductGuideModel(FeatureResources.ProductGuideBatteryLightGreenSolidP, FeatureResources.ProductSupportLightMeaningBatteryChargingComplete),
                new ProductGuideModel(FeatureResources.ProductGuideBatteryLightRedFlashingP, FeatureResources.ProductSupportLightMeaningBatteryChargingError),
                new ProductGuideModel(FeatureResources.ProductGuideBatteryLightRedSolidP, FeatureResources.ProductSupportLightMeaningBatteryLow2to10),
                new ProductGuideModel(FeatureResources.ProductGuideBatteryLightRedFlashingP, FeatureResources.ProductSupportLightMeaningBatteryVeryLow1),
                new ProductGuideModel(FeatureResources.ProductSupportLightIndicatorHeaderDongle, FeatureResources.ProductSupportLightIndicatorMeaning, ProductGuideCellTypeEnum.Title),
                new ProductGuideModel(FeatureResources.ProductGuideBatteryLightNoLight, FeatureResources.ProductGuideStatusLightMeaningDongleNotConnected),
                new ProductGuideModel(FeatureResources.ProductGuideStatusLightWhiteSolidP, FeatureResources.ProductGuideStatusLightMeaningSwitchedOnConnected),
                new ProductGuideModel(FeatureResources.ProductGuideStatusLightWhiteFlashing1Min, FeatureResources.ProductGuideStatusLightMeaningPairingMode),
                new ProductGuideModel(FeatureResources.ProductGuideStatusLightWhitePulsing, FeatureResources.ProductGuideStatusLightMeaningReconnectingToHeadphones),
                new ProductGuideModel(FeatureResources.ProductGuideBatteryLightRedFlashing5Sec, FeatureResources.TroubleshootButtonFactoryReset),
            };
        }

        /// <summary>
        /// Three tables that use slider gestures on both sides, where Dh2 and Dh2Ps use touchbar
        /// ones. Parameterless entries separate the groups.
        /// </summary>
        public static class Calranex980
        {
            /// <summary>
            /// Eight entries: play/pause, a separator, volume up and down on the right slider plus
            /// one skip row, another separator, then ANC and transparency on the left slider.
            /// Skipping forward and back is one row with a single triple-tap text, not separate
            /// next and previous rows.
            /// </summary>
            public static List<ProductGuideModel> MusicTable { get; } = new List<ProductGuideModel>
            {
                new ProductGuideModel(FeatureResources.GeneralPlayPause, FeatureResources.ProductSupportGestureDoubleTapLRDisc),
                new ProductGuideModel(),
                new ProductGuideModel(FeatureResources.ProductSupportDailyUseActionVolumeUp, FeatureResources.ProductSupportGestureSwipeUpRightSlider),
                new ProductGuideModel(FeatureResources.ProductSupportDailyUseActionVolumeDown, FeatureResources.ProductSupportGestureSwipeDownRightSlider),
                new ProductGuideModel(FeatureResources.ProductSupportSkipSongForwardAndBackward, FeatureResources.ProductSupportGestureTripleTapRightAndLeft),
                new ProductGuideModel(),
                new ProductGuideModel(FeatureResources.ProductSupportANCLabel, FeatureResources.ProductSupportGestureSwipeDownLeftSlider),
                new ProductGuideModel(FeatureResources.ProductSupportActionAdjustTransparency, FeatureResources.ProductSupportGestureSwipeUpLeftSlider),
            };

            /// <summary>
            /// Eleven entries in four groups: answer, end and reject; mute on the left press;
            /// volume on the right slider; ANC and own voice on the left slider. End call and
            /// reject call share the double-tap-and-hold resource.
            /// </summary>
            public static List<ProductGuideModel> CallsTable { get; } = new List<ProductGuideModel>
            {
                new ProductGuideModel(FeatureResources.ProductSupportDailyUseActionIncomingCall, FeatureResources.ProductSupportGestureDoubleTapLRDisc),
                new ProductGuideModel(FeatureResources.ProductSupportDailyUseActionEndCallAsPrimaryCall, FeatureResources.ProductSupportGestureDoubleTapAndHoldRL),
                new ProductGuideModel(FeatureResources.ProductSupportDailyUseActionRejectCallAsPrimaryOrSecondary, FeatureResources.ProductSupportGestureDoubleTapAndHoldRL),
                new ProductGuideModel(),
                new ProductGuideModel(FeatureResources.ProductSupportMute, FeatureResources.ProductSupportGesturePressLeft),
                new ProductGuideModel(),
                new ProductGuideModel(FeatureResources.ProductSupportDailyUseActionVolumeUp, FeatureResources.ProductSupportGestureSwipeUpRightSlider),
                new ProductGuideModel(FeatureResources.ProductSupportDailyUseActionVolumeDown, FeatureResources.ProductSupportGestureSwipeDownRightSlider),
                new ProductGuideModel(),
                new ProductGuideModel(FeatureResources.ProductSupportANCLabel, FeatureResources.ProductSupportGestureSwipeDownLeftSlider),
                new ProductGuideModel(FeatureResources.ProductSupportActionAdjustOwnVoice, FeatureResources.ProductSupportGestureSwipeUpLeftSlider),
            };

            /// <summary>
            /// Two entries: the invoke row, on press and hold of mute, followed by a parameterless
            /// entry.
            /// </summary>
            public static List<ProductGuideModel> VoiceAssistantTable { get; } = new List<ProductGuideModel>
            {
                new ProductGuideModel(FeatureResources.ProductSupportVoiceAssistantEnvoke, FeatureResources.ProductSupportGesturePressAndHoldMute),
                new ProductGuideModel(),
            };
        }

        /// <summary>
        /// Holds music, calls and meeting tables plus two light tables with an MS suffix, matching
        /// the table set of TortaniaPortalUC. Left-slider rows come before right-slider rows here,
        /// the reverse of the order in Calranex980.
        /// </summary>
        public static class TortaniaPortalMS
        {
            /// <summary>
            /// Seven entries: play/pause, a separator, the left slider (up for transparency, down
            /// for ANC), another separator, then the right-slider volume rows.
            /// TortaniaPortalUC.MusicTable has the same entries as a separate instance.
            /// </summary>
            public static List<ProductGuideModel> MusicTable { get; } = new List<ProductGuideModel>
            {
                new ProductGuideModel(FeatureResources.GeneralPlayPause, FeatureResources.ProductSupportGestureDoubleTapLRDisc),
                new ProductGuideModel(),
                new ProductGuideModel(FeatureResources.ProductSupportActionAdjustTransparency, FeatureResources.ProductSupportGestureSwipeUpLeftSlider),
                new ProductGuideModel(FeatureResources.ProductSupportANCLabel, FeatureResources.ProductSupportGestureSwipeDownLeftSlider),
                new ProductGuideModel(),
                new ProductGuideModel(FeatureResources.ProductSupportDailyUseActionVolumeUp, FeatureResources.ProductSupportGestureSwipeUpRightSlider),
                new ProductGuideModel(FeatureResources.ProductSupportDailyUseActionVolumeDown, FeatureResources.ProductSupportGestureSwipeDownRightSlider),
            };

            /// <summary>
            /// Eleven entries. Reject call takes its label from a tutorial-step title resource and
            /// uses the double tap and hold. The final group maps the left press and the left
            /// press-and-hold. TortaniaPortalUC.CallsTable stops before that group, with eight
            /// entries.
            /// </summary>
            public static List<ProductGuideModel> CallsTable { get; } = new List<ProductGuideModel>
            {
                new ProductGuideModel(FeatureResources.ProductSupportDailyUseActionIncomingCall, FeatureResources.ProductSupportGestureDoubleTapLRDisc),
                new ProductGuideModel(FeatureResources.DH17TutorialStep_RejectCall_Title, FeatureResources.ProductSupportGestureDoubleTapAndHoldLR),
                new ProductGuideModel(),
                new ProductGuideModel(FeatureResources.ProductSupportActionAdjustTransparency, FeatureResources.ProductSupportGestureSwipeUpLeftSlider),
                new ProductGuideModel(FeatureResources.ProductSupportANCLabel, FeatureResources.ProductSupportGestureSwipeDownLeftSlider),
                new ProductGuideModel(),
                new ProductGuideModel(FeatureResources.ProductSupportDailyUseActionVolumeUp, FeatureResources.ProductSupportGestureSwipeUpRightSlider),
                new ProductGuideModel(FeatureResources.ProductSupportDailyUseActionVolumeDown, FeatureResources.ProductSupportGestureSwipeDownRightSlider),
                new ProductGuideModel(),
                new ProductGuideModel(FeatureResources.ProductSupportOpenTeams, FeatureResources.ProductSupportGesturePressLeft),
                new ProductGuideModel(FeatureResources.ProductSupportVoiceAssistant, FeatureResources.ProductSupportPressAndHoldL),
            };

            /// <summary>
            /// Eleven entries grouped like CallsTable. The double tap mutes and unmutes, double tap
            /// and hold terminates, and own voice replaces transparency on the left slider's up
            /// swipe. The last group repeats the left-press row and puts raise-hand on the left
            /// press-and-hold.
            /// </summary>
            public static List<ProductGuideModel> MeetingTable { get; } = new List<ProductGuideModel>
            {
                new ProductGuideModel(FeatureResources.ProductControlGesturesActionMuteUnmute, FeatureResources.ProductSupportGestureDoubleTapLRDisc),
                new ProductGuideModel(FeatureResources.DH17TutorialStep_TerminateCall_Title, FeatureResources.ProductSupportGestureDoubleTapAndHoldLR),
                new ProductGuideModel(),
                new ProductGuideModel(FeatureResources.ProductSupportActionAdjustOwnVoice, FeatureResources.ProductSupportGestureSwipeUpLeftSlider),
                new ProductGuideModel(FeatureResources.ProductSupportANCLabel, FeatureResources.ProductSupportGestureSwipeDownLeftSlider),
                new ProductGuideModel(),
                new ProductGuideModel(FeatureResources.ProductSupportDailyUseActionVolumeUp, FeatureResources.ProductSupportGestureSwipeUpRightSlider),
                new ProductGuideModel(FeatureResources.ProductSupportDailyUseActionVolumeDown, FeatureResources.ProductSupportGestureSwipeDownRightSlider),
                new ProductGuideModel(),
                new ProductGuideModel(FeatureResources.ProductSupportOpenTeams, FeatureResources.ProductSupportGesturePressLeft),
                new ProductGuideModel(FeatureResources.DH17TutorialStep_RaiseHand_Title, FeatureResources.ProductSupportPressAndHoldL),
            };

            /// <summary>
            /// Seventeen entries in six groups separated by parameterless entries: white dimmed;
            /// two blue; three red; amber pulsing; green pulsing and green solid; three purple.
            /// LightsTableUC repeats the first thirteen entries and leaves out the last separator
            /// and the purple group.
            /// </summary>
            public static List<ProductGuideModel> LightsTableMS { get; } = new List<ProductGuideModel>
            {
                new ProductGuideModel(FeatureResources.ProductSupportLightIndicatorWhiteDimmed, FeatureResources.ProductSupportLightIndicatorWhiteDimmedExplanation),
                new ProductGuideModel(),
                new ProductGuideModel(FeatureResources.ProductGuideStatusLightBlueSolid2Sec, FeatureResources.ProductGuideStatusLightBlueFlashContent),
                new ProductGuideModel(FeatureResources.ProductSupportLightIndicatorBlueFlashing, FeatureResources.ProductSupportBluetoothOpenForPairingLabel),
                new ProductGuideModel(),
                new ProductGuideModel(FeatureResources.ProductGuideBatteryLightRedFlashingP, FeatureResources.ProductGuideBatteryLightRedFlashingExplanation),
                new ProductGuideModel(FeatureResources.ProductGuideBatteryLightRedSolid2Sec, FeatureResources.ProductGuideBatteryLightRedSolid2SecExplanation),
                new ProductGuideModel(FeatureResources.ProductGuideBatteryLightRedSolid, FeatureResources.ProductGuideBatteryLightRedSolidContent),
                new ProductGuideModel(),
                new ProductGuideModel(FeatureResources.ProductSupportLightIndicatorAmberPulsing, FeatureResources.ProductSupportLightMeaningBatteryCharging),
                new ProductGuideModel(),
                new ProductGuideModel(FeatureResources.ProductGuideBatteryLightGreenPulsing, FeatureResources.ProductSupportLightIndicatorGreenPulseMeaning),
                new ProductGuideModel(FeatureResources.ProductGuideBatteryLightGreenSolidP, FeatureResources.ProductSupportLightMeaningBatteryCharged),
                new ProductGuideModel(),
                new ProductGuideModel(FeatureResources.ProductGuideBatteryLightPurpleFlashing, FeatureResources.ProductGuideBatteryLightPurpleFlashingContent),
                new ProductGuideModel(FeatureResources.ProductGuideBatteryLightPurplePulsing, FeatureResources.ProductGuideBatteryLightPurplePulsingContent),
                new ProductGuideModel(FeatureResources.ProductGuideBatteryLightPurpleSolid, FeatureResources.ProductGuideBatteryLightPurpleSolidContent),
            };

            /// <summary>
            /// Fourteen entries: three blue states, then red solid and red flashing for muted and
            /// resetting, then green solid, pulsing and flashing, then three purple rows, with a
            /// separator between groups. Green flashing reuses the incoming-call tutorial text as
            /// its meaning. LightsTableUCDongle holds the first ten of these entries.
            /// </summary>
            public static List<ProductGuideModel> LightsTableMSDongle { get; } = new List<ProductGuideModel>
            {
                new ProductGuideModel(FeatureResources.ProductSupportLightIndicatorBlueSolid, FeatureResources.ProductSupportLightIndicatorBlueSolidContent),
                new ProductGuideModel(FeatureResources.ProductSupportLightIndicatorBluePulsing, FeatureResources.ProductSupportLightIndicatorBluePulsingContent),
                new ProductGuideModel(FeatureResources.ProductSupportLightIndicatorBlueFlashing, FeatureResources.ProductSupportLightIndicatorBlueFlashingContent),
                new ProductGuideModel(),
                new ProductGuideModel(FeatureResources.ProductGuideBatteryLightRedSolid, FeatureResources.ProductGuideMicrophoneMuted),
                new ProductGuideModel(FeatureResources.ProductGuideBatteryLightRedFlashingP, FeatureResources.ProductGuideDongleResetting),
                new ProductGuideModel(),
                new ProductGuideModel(FeatureResources.ProductGuideBatteryLightGreenSolidP, FeatureResources.ProductGuideMicrophoneUnmuted),
                new ProductGuideModel(FeatureResources.ProductGuideBatteryLightGreenPulsing, FeatureResources.ProductSupportLightIndicatorGreenPulseMeaning),
                new ProductGuideModel(FeatureResources.ProductGuideBatteryLightGreenFlashing, FeatureResources.TutorialStepIncomingCall),
                new ProductGuideModel(),
                new ProductGuideModel(FeatureResources.ProductGuideBatteryLightPurpleSolid, FeatureResources.ProductGuideBatteryLightPurpleSolidContent),
                new ProductGuideModel(FeatureResources.ProductGuideBatteryLightPurpleFlash, FeatureResources.ProductGuideBatteryLightPurpleFlashContent),
                new ProductGuideModel(FeatureResources.ProductGuideBatteryLightPurpleFlashing, FeatureResources.ProductGuideBatteryLightPurpleFlashingContent),
            };
        }

        /// <summary>
        /// The same table names as TortaniaPortalMS, with shorter calls and meeting tables and with
        /// light tables that have no purple rows.
        /// </summary>
        public static class TortaniaPortalUC
        {
            /// <summary>
            /// The same entries as TortaniaPortalMS.MusicTable, in a separate List, so a change to
            /// one must be copied to the other.
            /// </summary>
            public static List<ProductGuideModel> MusicTable { get; } = new List<ProductGuideModel>
            {
                new ProductGuideModel(FeatureResources.GeneralPlayPause, FeatureResources.ProductSupportGestureDoubleTapLRDisc),
                new ProductGuideModel(),
                new ProductGuideModel(FeatureResources.ProductSupportActionAdjustTransparency, FeatureResources.ProductSupportGestureSwipeUpLeftSlider),
                new ProductGuideModel(FeatureResources.ProductSupportANCLabel, FeatureResources.ProductSupportGestureSwipeDownLeftSlider),
                new ProductGuideModel(),
                new ProductGuideModel(FeatureResources.ProductSupportDailyUseActionVolumeUp, FeatureResources.ProductSupportGestureSwipeUpRightSlider),
                new ProductGuideModel(FeatureResources.ProductSupportDailyUseActionVolumeDown, FeatureResources.ProductSupportGestureSwipeDownRightSlider),
            };

            /// <summary>
            /// The first eight entries of TortaniaPortalMS.CallsTable, ending with the volume group
            /// and no final press group.
            /// </summary>
            public static List<ProductGuideModel> CallsTable { get; } = new List<ProductGuideModel>
            {
                new ProductGuideModel(FeatureResources.ProductSupportDailyUseActionIncomingCall, FeatureResources.ProductSupportGestureDoubleTapLRDisc),
                new ProductGuideModel(FeatureResources.DH17TutorialStep_RejectCall_Title, FeatureResources.ProductSupportGestureDoubleTapAndHoldLR),
                new ProductGuideModel(),
                new ProductGuideModel(FeatureResources.ProductSupportActionAdjustTransparency, FeatureResources.ProductSupportGestureSwipeUpLeftSlider),
                new ProductGuideModel(FeatureResources.ProductSupportANCLabel, FeatureResources.ProductSupportGestureSwipeDownLeftSlider),
                new ProductGuideModel(),
                new ProductGuideModel(FeatureResources.ProductSupportDailyUseActionVolumeUp, FeatureResources.ProductSupportGestureSwipeUpRightSlider),
                new ProductGuideModel(FeatureResources.ProductSupportDailyUseActionVolumeDown, FeatureResources.ProductSupportGestureSwipeDownRightSlider),
            };

            /// <summary>
            /// Ten entries. The double tap holds and resumes instead of muting, and terminate stays
            /// on the double tap and hold. The only left-press row mutes the microphone through a
            /// UC-specific tutorial resource. There is no press-and-hold row.
            /// </summary>
            public static List<ProductGuideModel> MeetingTable { get; } = new List<ProductGuideModel>
            {
                new ProductGuideModel(FeatureResources.DH17TutorialStep_HoldResume_Title, FeatureResources.ProductSupportGestureDoubleTapLRDisc),
                new ProductGuideModel(FeatureResources.DH17TutorialStep_TerminateCall_Title, FeatureResources.ProductSupportGestureDoubleTapAndHoldLR),
                new ProductGuideModel(),
                new ProductGuideModel(FeatureResources.ProductSupportActionAdjustOwnVoice, FeatureResources.ProductSupportGestureSwipeUpLeftSlider),
                new ProductGuideModel(FeatureResources.ProductSupportANCLabel, FeatureResources.ProductSupportGestureSwipeDownLeftSlider),
                new ProductGuideModel(),
                new ProductGuideModel(FeatureResources.ProductSupportDailyUseActionVolumeUp, FeatureResources.ProductSupportGestureSwipeUpRightSlider),
                new ProductGuideModel(FeatureResources.ProductSupportDailyUseActionVolumeDown, FeatureResources.ProductSupportGestureSwipeDownRightSlider),
                new ProductGuideModel(),
                new ProductGuideModel(FeatureResources.DH17TutorialStep_MuteMicUC_Title, FeatureResources.ProductSupportGesturePressLeft),
            };

            /// <summary>
            /// The first thirteen entries of TortaniaPortalMS.LightsTableMS, ending with the green
            /// group, with no trailing parameterless entry and no purple rows.
            /// </summary>
            public static List<ProductGuideModel> LightsTableUC { get; } = new List<ProductGuideModel>
            {
                new ProductGuideModel(FeatureResources.ProductSupportLightIndicatorWhiteDimmed, FeatureResources.ProductSupportLightIndicatorWhiteDimmedExplanation),
                new ProductGuideModel(),
                new ProductGuideModel(FeatureResources.ProductGuideStatusLightBlueSolid2Sec, FeatureResources.ProductGuideStatusLightBlueFlashContent),
                new ProductGuideModel(FeatureResources.ProductSupportLightIndicatorBlueFlashing, FeatureResources.ProductSupportBluetoothOpenForPairingLabel),
                new ProductGuideModel(),
                new ProductGuideModel(FeatureResources.ProductGuideBatteryLightRedFlashingP, FeatureResources.ProductGuideBatteryLightRedFlashingExplanation),
                new ProductGuideModel(FeatureResources.ProductGuideBatteryLightRedSolid2Sec, FeatureResources.ProductGuideBatteryLightRedSolid2SecExplanation),
                new ProductGuideModel(FeatureResources.ProductGuideBatteryLightRedSolid, FeatureResources.ProductGuideBatteryLightRedSolidContent),
                new ProductGuideModel(),
                new ProductGuideModel(FeatureResources.ProductSupportLightIndicatorAmberPulsing, FeatureResources.ProductSupportLightMeaningBatteryCharging),
                new ProductGuideModel(),
                new ProductGuideModel(FeatureResources.ProductGuideBatteryLightGreenPulsing, FeatureResources.ProductSupportLightIndicatorGreenPulseMeaning),
                new ProductGuideModel(FeatureResources.ProductGuideBatteryLightGreenSolidP, FeatureResources.ProductSupportLightMeaningBatteryCharged),
            };

            /// <summary>
            /// The first ten entries of TortaniaPortalMS.LightsTableMSDongle: the blue, red and
            /// green groups, with no purple rows.
            /// </summary>
            public static List<ProductGuideModel> LightsTableUCDongle { get; } = new List<ProductGuideModel>
            {
                new ProductGuideModel(FeatureResources.ProductSupportLightIndicatorBlueSolid, FeatureResources.ProductSupportLightIndicatorBlueSolidContent),
                new ProductGuideModel(FeatureResources.ProductSupportLightIndicatorBluePulsing, FeatureResources.ProductSupportLightIndicatorBluePulsingContent),
                new ProductGuideModel(FeatureResources.ProductSupportLightIndicatorBlueFlashing, FeatureResources.ProductSupportLightIndicatorBlueFlashingContent),
                new ProductGuideModel(),
                new ProductGuideModel(FeatureResources.ProductGuideBatteryLightRedSolid, FeatureResources.ProductGuideMicrophoneMuted),
                new ProductGuideModel(FeatureResources.ProductGuideBatteryLightRedFlashingP, FeatureResources.ProductGuideDongleResetting),
                new ProductGuideModel(),
                new ProductGuideModel(FeatureResources.ProductGuideBatteryLightGreenSolidP, FeatureResources.ProductGuideMicrophoneUnmuted),
                new ProductGuideModel(FeatureResources.ProductGuideBatteryLightGreenPulsing, FeatureResources.ProductSupportLightIndicatorGreenPulseMeaning),
                new ProductGuideModel(FeatureResources.ProductGuideBatteryLightGreenFlashing, FeatureResources.TutorialStepIncomingCall),
            };
        }

        /// <summary>
        /// Holds music, calls, single, earbud-light and case-light tables. None of them contains
        /// parameterless entries or Title rows.
        /// </summary>
        public static class Eq
        {
            /// <summary>
            /// Four rows. Double press and hold raises volume on the right and lowers it on the
            /// left. The left double tap cycles ANC and transparency. Play/pause uses the NoBold
            /// variant of the right double-tap text.
            /// </summary>
            public static List<ProductGuideModel> MusicTable { get; } = new List<ProductGuideModel>
            {
                new ProductGuideModel(FeatureResources.GeneralPlayPause, FeatureResources.ProductSupportDailyUseGestureRightDoubleTapNoBold),
                new ProductGuideModel(FeatureResources.ProductSupportDailyUseActionVolumeUp, FeatureResources.ProductSupportGestureDoublePressAndHoldRight),
                new ProductGuideModel(FeatureResources.ProductSupportDailyUseActionVolumeDown, FeatureResources.ProductSupportGestureDoublePressAndHoldLeft),
                new ProductGuideModel(FeatureResources.ProductSupportDailyUseActionAncTransparencyToggle, FeatureResources.ProductSupportDailyUseGestureLeftDoubleTapCycle),
            };

            /// <summary>
            /// Three rows. Incoming call and end call share the NoBold right double tap. The left
            /// double tap cycles ANC and own voice here, while in MusicTable the same gesture
            /// cycles ANC and transparency.
            /// </summary>
            public static List<ProductGuideModel> CallsTable { get; } = new List<ProductGuideModel>
            {
                new ProductGuideModel(FeatureResources.ProductSupportDailyUseActionIncomingCall, FeatureResources.ProductSupportDailyUseGestureRightDoubleTapNoBold),
                new ProductGuideModel(FeatureResources.ProductSupportDailyUseActionEndCall, FeatureResources.ProductSupportDailyUseGestureRightDoubleTapNoBold),
                new ProductGuideModel(FeatureResources.ProductSupportDailyUseActionAncOwnVoiceToggle, FeatureResources.ProductSupportDailyUseGestureLeftDoubleTapCycle),
            };

            /// <summary>
            /// Three rows that all use the double-press gesture resource: play/pause, incoming call
            /// and end call.
            /// </summary>
            public static List<ProductGuideModel> SingleTable { get; } = new List<ProductGuideModel>
            {
                new ProductGuideModel(FeatureResources.GeneralPlayPause, FeatureResources.ProductSupportGestureDoublePress),
                new ProductGuideModel(FeatureResources.ProductSupportDailyUseActionIncomingCall, FeatureResources.ProductSupportGestureDoublePress),
                new ProductGuideModel(FeatureResources.ProductSupportDailyUseActionEndCall, FeatureResources.ProductSupportGestureDoublePress),
            };

            /// <summary>
            /// Five earbud-light rows: a white flash when turning on, blue solid and a five-second
            /// blue flash for the Bluetooth states, then red solid and red fast flashing for low
            /// and very low battery.
            /// </summary>
            public static List<ProductGuideModel> EarbudLightTable { get; } = new List<ProductGuideModel>
            {
                new ProductGuideModel(FeatureResources.ProductSupportLightIndicatorWhiteFlash, FeatureResources.ProductSupportLightMeaningTurningOn),
                new ProductGuideModel(FeatureResources.ProductSupportLightIndicatorBlueSolid, FeatureResources.ProductSupportLightMeaningOpenForBluetoothPairing),
                new ProductGuideModel(FeatureResources.ProductSupportLightIndicatorBlueFlash5sec, FeatureResources.ProductSupportLightMeaningBluetoothConnectDisconnect),
                new ProductGuideModel(FeatureResources.ProductSupportLightIndicatorRedSolid, FeatureResources.ProductSupportLightMeaningBatteryLow),
                new ProductGuideModel(FeatureResources.ProductSupportLightIndicatorRedFastFlashing, FeatureResources.ProductSupportLightMeaningBatteryVeryLow),
            };

            /// <summary>
            /// Five case-light rows: five-second red, amber and green solids for low, medium and
            /// high battery, then amber pulsing for charging and green solid for full.
            /// TelveRoEX.CaseLightTable begins with these same five rows.
            /// </summary>
            public static List<ProductGuideModel> CaseLightTable { get; } = new List<ProductGuideModel>
            {
                new ProductGuideModel(FeatureResources.ProductSupportLightIndicatorRedSolid5Sec, FeatureResources.ProductSupportLightMeaningCaseBatteryLow),
                new ProductGuideModel(FeatureResources.ProductSupportLightIndicatorAmberSolid5Sec, FeatureResources.ProductSupportLightMeaningCaseBatteryMedium),
                new ProductGuideModel(FeatureResources.ProductSupportLightIndicatorGreenSolid5Sec, FeatureResources.ProductSupportLightMeaningCaseBatteryHigh),
                new ProductGuideModel(FeatureResources.ProductSupportLightIndicatorAmberPulsing, FeatureResources.ProductSupportLightMeaningCaseBatteryCharging),
                new ProductGuideModel(FeatureResources.ProductSupportLightIndicatorGreenSolid, FeatureResources.ProductSupportLightMeaningCaseBatteryFull),
            };
        }

        /// <summary>
        /// Several labels in these tables go through ReplaceBreakKeywordsWithNewLines once, at
        /// initialization. The call is applied to the first argument (the action label), whereas
        /// the outer E8 lists apply it to a gesture.
        /// </summary>
        public static class DE10_950
        {
            /// <summary>
            /// Five rows. Only the combined call-and-meeting label is converted with
            /// ReplaceBreakKeywordsWithNewLines. Reject and end share the right double press and
            /// hold. The right tap serves both answering and mute/unmute.
            /// </summary>
            public static List<ProductGuideModel> CallsTable { get; } = new List<ProductGuideModel>
            {
                new ProductGuideModel(Strings.FeatureResources.ProductSupportDailyUseActionIncomingCallAndMeeting.ReplaceBreakKeywordsWithNewLines(), Strings.FeatureResources.ProductSupportDailyUseGestureRightTap),
                new ProductGuideModel(Strings.FeatureResources.ProductSupportDailyUseActionRejectCall, Strings.FeatureResources.ProductSupportGestureDoublePressAndHoldRightSimple),
                new ProductGuideModel(Strings.FeatureResources.ProductSupportDailyUseActionEndCall, Strings.FeatureResources.ProductSupportGestureDoublePressAndHoldRightSimple),
                new ProductGuideModel(Strings.FeatureResources.ProductSupportDailyUseActionAncOwnVoiceToggle, Strings.FeatureResources.ProductSupportDailyUseGestureLeftTapEX),
                new ProductGuideModel(Strings.FeatureResources.ProductControlGesturesActionMuteUnmute, Strings.FeatureResources.ProductSupportDailyUseGestureRightTap),
            };

            /// <summary>
            /// Five rows. Only the custom-selection label, on the right double tap, is converted.
            /// Volume uses the EX press-and-hold resources, which the TelveRoEX tables also use.
            /// </summary>
            public static List<ProductGuideModel> MusicTable { get; } = new List<ProductGuideModel>
            {
                new ProductGuideModel(Strings.FeatureResources.GeneralPlayPause, Strings.FeatureResources.ProductSupportDailyUseGestureRightTap),
                new ProductGuideModel(Strings.FeatureResources.ProductSupportMusicCustomSelection.ReplaceBreakKeywordsWithNewLines(), Strings.FeatureResources.ProductSupportDailyUseGestureRightDoubleTap),
                new ProductGuideModel(Strings.FeatureResources.ProductSupportDailyUseActionVolumeUp, Strings.FeatureResources.ProductSupportGesturePressAndHoldRightEX),
                new ProductGuideModel(Strings.FeatureResources.ProductSupportDailyUseActionVolumeDown, Strings.FeatureResources.ProductSupportGesturePressAndHoldLeftEX),
                new ProductGuideModel(Strings.FeatureResources.ProductSupportDailyUseActionAncTransparencyToggle, Strings.FeatureResources.ProductSupportDailyUseGestureLeftTapEX),
            };

            /// <summary>
            /// Six rows on the undirected tap, mixing call and music actions. The converted labels
            /// are the call-and-meeting and custom-selection ones. DE10_950_MS.SingleTable holds
            /// this same List by reference, so any edit here shows up there as well.
            /// </summary>
            public static List<ProductGuideModel> SingleTable { get; } = new List<ProductGuideModel>
            {
                new ProductGuideModel(Strings.FeatureResources.GeneralPlayPause, Strings.FeatureResources.ProductSupportDailyUseGestureTap),
                new ProductGuideModel(Strings.FeatureResources.ProductSupportDailyUseActionIncomingCallAndMeeting.ReplaceBreakKeywordsWithNewLines(), Strings.FeatureResources.ProductSupportDailyUseGestureTap),
                new ProductGuideModel(Strings.FeatureResources.ProductSupportDailyUseActionRejectCall, Strings.FeatureResources.ProductSupportGestureDoublePressAndHoldRightSimple),
                new ProductGuideModel(Strings.FeatureResources.ProductSupportDailyUseActionEndCall, Strings.FeatureResources.ProductSupportGestureDoublePressAndHoldRightSimple),
                new ProductGuideModel(Strings.FeatureResources.ProductControlGesturesActionMuteUnmute, Strings.FeatureResources.ProductSupportDailyUseGestureTap),
                new ProductGuideModel(Strings.FeatureResources.ProductSupportMusicCustomSelection.ReplaceBreakKeywordsWithNewLines(), Strings.FeatureResources.ProductSupportDailyUseGestureRightDoubleTap),
            };
        }

        /// <summary>
        /// Extends the DE10_950 calls and music tables with extra left-tap rows, and takes its
        /// single table from DE10_950 instead of building one.
        /// </summary>
        public static class DE10_950_MS
        {
            /// <summary>
            /// The first five rows match DE10_950.CallsTable. Two more rows add an activate action
            /// on the left double tap and a hand toggle on the left triple tap.
            /// </summary>
            public static List<ProductGuideModel> CallsTable { get; } = new List<ProductGuideModel>
            {
                new ProductGuideModel(Strings.FeatureResources.ProductSupportDailyUseActionIncomingCallAndMeeting.ReplaceBreakKeywordsWithNewLines(), Strings.FeatureResources.ProductSupportDailyUseGestureRightTap),
                new ProductGuideModel(Strings.FeatureResources.ProductSupportDailyUseActionRejectCall, Strings.FeatureResources.ProductSupportGestureDoublePressAndHoldRightSimple),
                new ProductGuideModel(Strings.FeatureResources.ProductSupportDailyUseActionEndCall, Strings.FeatureResources.ProductSupportGestureDoublePressAndHoldRightSimple),
                new ProductGuideModel(Strings.FeatureResources.ProductSupportDailyUseActionAncOwnVoiceToggle, Strings.FeatureResources.ProductSupportDailyUseGestureLeftTapEX),
                new ProductGuideModel(Strings.FeatureResources.ProductControlGesturesActionMuteUnmute, Strings.FeatureResources.ProductSupportDailyUseGestureRightTap),
                new ProductGuideModel(Strings.FeatureResources.ProductControlGesturesActivateTeams, Strings.FeatureResources.ProductSupportDailyUseGestureLeftDoubleTap),
                new ProductGuideModel(Strings.FeatureResources.ProductControlGesturesToggleHandTeams, Strings.FeatureResources.ProductSupportDailyUseGestureLeftTripleTap),
            };

            /// <summary>
            /// The five rows of DE10_950.MusicTable, followed by the same left-double-tap activate
            /// row as this class's CallsTable.
            /// </summary>
            public static List<ProductGuideModel> MusicTable { get; } = new List<ProductGuideModel>
            {
                new ProductGuideModel(Strings.FeatureResources.GeneralPlayPause, Strings.FeatureResources.ProductSupportDailyUseGestureRightTap),
                new ProductGuideModel(Strings.FeatureResources.ProductSupportMusicCustomSelection.ReplaceBreakKeywordsWithNewLines(), Strings.FeatureResources.ProductSupportDailyUseGestureRightDoubleTap),
                new ProductGuideModel(Strings.FeatureResources.ProductSupportDailyUseActionVolumeUp, Strings.FeatureResources.ProductSupportGesturePressAndHoldRightEX),
                new ProductGuideModel(Strings.FeatureResources.ProductSupportDailyUseActionVolumeDown, Strings.FeatureResources.ProductSupportGesturePressAndHoldLeftEX),
                new ProductGuideModel(Strings.FeatureResources.ProductSupportDailyUseActionAncTransparencyToggle, Strings.FeatureResources.ProductSupportDailyUseGestureLeftTapEX),
                new ProductGuideModel(Strings.FeatureResources.ProductControlGesturesActivateTeams, Strings.FeatureResources.ProductSupportDailyUseGestureLeftDoubleTap),
            };

            /// <summary>
            /// Not a copy: this initializer stores the very List that DE10_950.SingleTable returns,
            /// so both properties hand out one object, and an edit through either is seen through
            /// both. Reading DE10_950.SingleTable here runs DE10_950's static initialization first,
            /// and that initialization only builds new lists, so the value stored is already built.
            /// </summary>
            public static List<ProductGuideModel> SingleTable { get; } = DE10_950.SingleTable;
        }

        /// <summary>
        /// Four tables. TelveRoEX_UC and TelveRoEX_MS below reuse this layout with rows reordered
        /// and some added or dropped.
        /// </summary>
        public static class TelveRoEX
        {
            /// <summary>
            /// Seven rows: the right tap for play/pause, the right and left double taps for next
            /// and previous, EX press and hold for volume, the left tap for the ANC/transparency
            /// toggle, and a voice command on the right triple tap.
            /// </summary>
            public static List<ProductGuideModel> MusicTable { get; } = new List<ProductGuideModel>
            {
                new ProductGuideModel(Strings.FeatureResources.GeneralPlayPause, Strings.FeatureResources.ProductSupportDailyUseGestureRightTap),
                new ProductGuideModel(Strings.FeatureResources.ProductSupportDailyUseActionNext, Strings.FeatureResources.ProductSupportDailyUseGestureRightDoubleTap),
                new ProductGuideModel(Strings.FeatureResources.ProductSupportDailyUseActionPrevious, Strings.FeatureResources.ProductSupportDailyUseGestureLeftDoubleTap),
                new ProductGuideModel(Strings.FeatureResources.ProductSupportDailyUseActionVolumeUp, Strings.FeatureResources.ProductSupportGesturePressAndHoldRightEX),
                new ProductGuideModel(Strings.FeatureResources.ProductSupportDailyUseActionVolumeDown, Strings.FeatureResources.ProductSupportGesturePressAndHoldLeftEX),
                new ProductGuideModel(Strings.FeatureResources.ProductSupportDailyUseActionAncTransparencyToggle, Strings.FeatureResources.ProductSupportDailyUseGestureLeftTapEX),
                new ProductGuideModel(Strings.FeatureResources.ProductSupportDailyUseStartVoiceCommand, Strings.FeatureResources.ProductSupportDailyUseGestureRightTrippleTap),
            };

            /// <summary>
            /// Four rows. Reject and end call share the left-or-right double tap. The left tap
            /// toggles ANC and own voice here, but ANC and transparency in MusicTable.
            /// </summary>
            public static List<ProductGuideModel> CallsTable { get; } = new List<ProductGuideModel>
            {
                new ProductGuideModel(Strings.FeatureResources.ProductSupportDailyUseActionIncomingCall, Strings.FeatureResources.ProductSupportDailyUseGestureLeftOrRightTap),
                new ProductGuideModel(Strings.FeatureResources.ProductSupportDailyUseActionRejectCall, Strings.FeatureResources.ProductSupportDailyUseGestureLeftOrRightDoubleTap),
                new ProductGuideModel(Strings.FeatureResources.ProductSupportDailyUseActionEndCall, Strings.FeatureResources.ProductSupportDailyUseGestureLeftOrRightDoubleTap),
                new ProductGuideModel(Strings.FeatureResources.ProductSupportDailyUseActionAncOwnVoiceToggle, Strings.FeatureResources.ProductSupportDailyUseGestureLeftTapEX),
            };

            /// <summary>
            /// Four rows on the undirected tap and double tap resources, where the two-sided tables
            /// name a side. Reject precedes end call, as in CallsTable.
            /// </summary>
            public static List<ProductGuideModel> SingleTable { get; } = new List<ProductGuideModel>
            {
                new ProductGuideModel(Strings.FeatureResources.GeneralPlayPause, Strings.FeatureResources.ProductSupportDailyUseGestureTap),
                new ProductGuideModel(Strings.FeatureResources.ProductSupportDailyUseActionIncomingCall, Strings.FeatureResources.ProductSupportDailyUseGestureTap),
                new ProductGuideModel(Strings.FeatureResources.ProductSupportDailyUseActionRejectCall, Strings.FeatureResources.ProductSupportDailyUseGestureDoubleTap),
                new ProductGuideModel(Strings.FeatureResources.ProductSupportDailyUseActionEndCall, Strings.FeatureResources.ProductSupportDailyUseGestureDoubleTap),
            };

            /// <summary>
            /// Eight rows: the five case-battery rows also found in Eq.CaseLightTable, then blue
            /// flashing for pairing, then five-second blue and red solids that reuse the Shortly
            /// meanings of LightIndicatorBlueList and LightIndicatorRedList. The five-second red
            /// label therefore appears twice, first meaning low case battery and last with the red
            /// Shortly meaning.
            /// </summary>
            public static List<ProductGuideModel> CaseLightTable { get; } = new List<ProductGuideModel>
            {
                new ProductGuideModel(Strings.FeatureResources.ProductSupportLightIndicatorRedSolid5Sec, Strings.FeatureResources.ProductSupportLightMeaningCaseBatteryLow),
                new ProductGuideModel(Strings.FeatureResources.ProductSupportLightIndicatorAmberSolid5Sec, Strings.FeatureResources.ProductSupportLightMeaningCaseBatteryMedium),
                new ProductGuideModel(Strings.FeatureResources.ProductSupportLightIndicatorGreenSolid5Sec, Strings.FeatureResources.ProductSupportLightMeaningCaseBatteryHigh),
                new ProductGuideModel(Strings.FeatureResources.ProductSupportLightIndicatorAmberPulsing, Strings.FeatureResources.ProductSupportLightMeaningCaseBatteryCharging),
                new ProductGuideModel(Strings.FeatureResources.ProductSupportLightIndicatorGreenSolid, Strings.FeatureResources.ProductSupportLightMeaningCaseBatteryFull),
                new ProductGuideModel(Strings.FeatureResources.ProductSupportLightIndicatorBlueFlashing, Strings.FeatureResources.ProductSupportLightMeaningOpenForBluetoothPairing),
                new ProductGuideModel(Strings.FeatureResources.ProductSupportLightIndicatorBlueSolid5Sec, Strings.FeatureResources.ProductSupportLightIndicatorBlueSolidShortlyMeaning),
                new ProductGuideModel(Strings.FeatureResources.ProductSupportLightIndicatorRedSolid5Sec, Strings.FeatureResources.ProductSupportLightIndicatorRedSolidShortlyMeaning),
            };
        }

        /// <summary>
        /// A variant of TelveRoEX: the volume rows move up, there is no voice-command row, and the
        /// calls table adds volume rows and a converted mute row.
        /// </summary>
        public static class TelveRoEX_UC
        {
            /// <summary>
            /// The rows of TelveRoEX.MusicTable without the voice command, reordered: volume
            /// directly after play/pause, then next and previous, then the toggle.
            /// </summary>
            public static List<ProductGuideModel> MusicTable { get; } = new List<ProductGuideModel>
            {
                new ProductGuideModel(Strings.FeatureResources.GeneralPlayPause, Strings.FeatureResources.ProductSupportDailyUseGestureRightTap),
                new ProductGuideModel(Strings.FeatureResources.ProductSupportDailyUseActionVolumeUp, Strings.FeatureResources.ProductSupportGesturePressAndHoldRightEX),
                new ProductGuideModel(Strings.FeatureResources.ProductSupportDailyUseActionVolumeDown, Strings.FeatureResources.ProductSupportGesturePressAndHoldLeftEX),
                new ProductGuideModel(Strings.FeatureResources.ProductSupportDailyUseActionNext, Strings.FeatureResources.ProductSupportDailyUseGestureRightDoubleTap),
                new ProductGuideModel(Strings.FeatureResources.ProductSupportDailyUseActionPrevious, Strings.FeatureResources.ProductSupportDailyUseGestureLeftDoubleTap),
                new ProductGuideModel(Strings.FeatureResources.ProductSupportDailyUseActionAncTransparencyToggle, Strings.FeatureResources.ProductSupportDailyUseGestureLeftTapEX),
            };

            /// <summary>
            /// Seven rows. End call is listed before reject call, both on the left-or-right double
            /// tap, and the volume rows repeat from MusicTable. The last label is converted with
            /// ReplaceBreakKeywordsWithNewLines at initialization and is the only call row on the
            /// right tap.
            /// </summary>
            public static List<ProductGuideModel> CallsTable { get; } = new List<ProductGuideModel>
            {
                new ProductGuideModel(Strings.FeatureResources.ProductSupportDailyUseActionIncomingCall, Strings.FeatureResources.ProductSupportDailyUseGestureLeftOrRightTap),
                new ProductGuideModel(Strings.FeatureResources.ProductSupportDailyUseActionEndCall, Strings.FeatureResources.ProductSupportDailyUseGestureLeftOrRightDoubleTap),
                new ProductGuideModel(Strings.FeatureResources.ProductSupportDailyUseActionRejectCall, Strings.FeatureResources.ProductSupportDailyUseGestureLeftOrRightDoubleTap),
                new ProductGuideModel(Strings.FeatureResources.ProductSupportDailyUseActionVolumeUp, Strings.FeatureResources.ProductSupportGesturePressAndHoldRightEX),
                new ProductGuideModel(Strings.FeatureResources.ProductSupportDailyUseActionVolumeDown, Strings.FeatureResources.ProductSupportGesturePressAndHoldLeftEX),
                new ProductGuideModel(Strings.FeatureResources.ProductSupportDailyUseActionAncOwnVoiceToggle, Strings.FeatureResources.ProductSupportDailyUseGestureLeftTapEX),
                new ProductGuideModel(Strings.FeatureResources.ProductControlGesturesActionMuteUnmuteDranolorDongle.ReplaceBreakKeywordsWithNewLines(), Strings.FeatureResources.ProductSupportDailyUseGestureRightTap),
            };

            /// <summary>
            /// Six rows: the TelveRoEX.SingleTable actions, with reject moved last, plus next and
            /// previous on the sided double taps. TelveRoEX_MS.SingleTable has the same entries in
            /// a separate List.
            /// </summary>
            public static List<ProductGuideModel> SingleTable { get; } = new List<ProductGuideModel>
            {
                new ProductGuideModel(Strings.FeatureResources.GeneralPlayPause, Strings.FeatureResources.ProductSupportDailyUseGestureTap),
                new ProductGuideModel(Strings.FeatureResources.ProductSupportDailyUseActionIncomingCall, Strings.FeatureResources.ProductSupportDailyUseGestureTap),
                new ProductGuideModel(Strings.FeatureResources.ProductSupportDailyUseActionEndCall, Strings.FeatureResources.ProductSupportDailyUseGestureDoubleTap),
                new ProductGuideModel(Strings.FeatureResources.ProductSupportDailyUseActionNext, Strings.FeatureResources.ProductSupportDailyUseGestureRightDoubleTap),
                new ProductGuideModel(Strings.FeatureResources.ProductSupportDailyUseActionPrevious, Strings.FeatureResources.ProductSupportDailyUseGestureLeftDoubleTap),
                new ProductGuideModel(Strings.FeatureResources.ProductSupportDailyUseActionRejectCall, Strings.FeatureResources.ProductSupportDailyUseGestureDoubleTap),
            };

            /// <summary>
            /// The same eight rows as TelveRoEX.CaseLightTable, built as a separate instance.
            /// </summary>
            public static List<ProductGuideModel> CaseLightTable { get; } = new List<ProductGuideModel>
            {
                new ProductGuideModel(Strings.FeatureResources.ProductSupportLightIndicatorRedSolid5Sec, Strings.FeatureResources.ProductSupportLightMeaningCaseBatteryLow),
                new ProductGuideModel(Strings.FeatureResources.ProductSupportLightIndicatorAmberSolid5Sec, Strings.FeatureResources.ProductSupportLightMeaningCaseBatteryMedium),
                new ProductGuideModel(Strings.FeatureResources.ProductSupportLightIndicatorGreenSolid5Sec, Strings.FeatureResources.ProductSupportLightMeaningCaseBatteryHigh),
                new ProductGuideModel(Strings.FeatureResources.ProductSupportLightIndicatorAmberPulsing, Strings.FeatureResources.ProductSupportLightMeaningCaseBatteryCharging),
                new ProductGuideModel(Strings.FeatureResources.ProductSupportLightIndicatorGreenSolid, Strings.FeatureResources.ProductSupportLightMeaningCaseBatteryFull),
                new ProductGuideModel(Strings.FeatureResources.ProductSupportLightIndicatorBlueFlashing, Strings.FeatureResources.ProductSupportLightMeaningOpenForBluetoothPairing),
                new ProductGuideModel(Strings.FeatureResources.ProductSupportLightIndicatorBlueSolid5Sec, Strings.FeatureResources.ProductSupportLightIndicatorBlueSolidShortlyMeaning),
                new ProductGuideModel(Strings.FeatureResources.ProductSupportLightIndicatorRedSolid5Sec, Strings.FeatureResources.ProductSupportLightIndicatorRedSolidShortlyMeaning),
            };
        }

        /// <summary>
        /// Follows the TelveRoEX_UC layout, but moves previous to the right triple tap and puts
        /// answering and ending calls on right-side gestures only.
        /// </summary>
        public static class TelveRoEX_MS
        {
            /// <summary>
            /// The same order as TelveRoEX_UC.MusicTable. Only the previous row differs, using the
            /// right triple-tap resource.
            /// </summary>
            public static List<ProductGuideModel> MusicTable { get; } = new List<ProductGuideModel>
            {
                new ProductGuideModel(Strings.FeatureResources.GeneralPlayPause, Strings.FeatureResources.ProductSupportDailyUseGestureRightTap),
                new ProductGuideModel(Strings.FeatureResources.ProductSupportDailyUseActionVolumeUp, Strings.FeatureResources.ProductSupportGesturePressAndHoldRightEX),
                new ProductGuideModel(Strings.FeatureResources.ProductSupportDailyUseActionVolumeDown, Strings.FeatureResources.ProductSupportGesturePressAndHoldLeftEX),
                new ProductGuideModel(Strings.FeatureResources.ProductSupportDailyUseActionNext, Strings.FeatureResources.ProductSupportDailyUseGestureRightDoubleTap),
                new ProductGuideModel(Strings.FeatureResources.ProductSupportDailyUseActionPrevious, Strings.FeatureResources.ProductSupportDailyUseGestureRightTrippleTap),
                new ProductGuideModel(Strings.FeatureResources.ProductSupportDailyUseActionAncTransparencyToggle, Strings.FeatureResources.ProductSupportDailyUseGestureLeftTapEX),
            };

            /// <summary>
            /// The same seven actions as TelveRoEX_UC.CallsTable. Answer uses the right tap, and
            /// end and reject use the right double tap instead of the left-or-right variants, so
            /// the right tap serves both answering and the final converted mute row.
            /// </summary>
            public static List<ProductGuideModel> CallsTable { get; } = new List<ProductGuideModel>
            {
                new ProductGuideModel(Strings.FeatureResources.ProductSupportDailyUseActionIncomingCall, Strings.FeatureResources.ProductSupportDailyUseGestureRightTap),
                new ProductGuideModel(Strings.FeatureResources.ProductSupportDailyUseActionEndCall, Strings.FeatureResources.ProductSupportDailyUseGestureRightDoubleTap),
                new ProductGuideModel(Strings.FeatureResources.ProductSupportDailyUseActionRejectCall, Strings.FeatureResources.ProductSupportDailyUseGestureRightDoubleTap),
                new ProductGuideModel(Strings.FeatureResources.ProductSupportDailyUseActionVolumeUp, Strings.FeatureResources.ProductSupportGesturePressAndHoldRightEX),
                new ProductGuideModel(Strings.FeatureResources.ProductSupportDailyUseActionVolumeDown, Strings.FeatureResources.ProductSupportGesturePressAndHoldLeftEX),
                new ProductGuideModel(Strings.FeatureResources.ProductSupportDailyUseActionAncOwnVoiceToggle, Strings.FeatureResources.ProductSupportDailyUseGestureLeftTapEX),
                new ProductGuideModel(Strings.FeatureResources.ProductControlGesturesActionMuteUnmuteDranolorDongle.ReplaceBreakKeywordsWithNewLines(), Strings.FeatureResources.ProductSupportDailyUseGestureRightTap),
            };

            /// <summary>
            /// The same entries, in the same order, as TelveRoEX_UC.SingleTable, but as a separate
            /// List rather than a shared one.
            /// </summary>
            public static List<ProductGuideModel> SingleTable { get; } = new List<ProductGuideModel>
            {
                new ProductGuideModel(Strings.FeatureResources.GeneralPlayPause, Strings.FeatureResources.ProductSupportDailyUseGestureTap),
                new ProductGuideModel(Strings.FeatureResources.ProductSupportDailyUseActionIncomingCall, Strings.FeatureResources.ProductSupportDailyUseGestureTap),
                new ProductGuideModel(Strings.FeatureResources.ProductSupportDailyUseActionEndCall, Strings.FeatureResources.ProductSupportDailyUseGestureDoubleTap),
                new ProductGuideModel(Strings.FeatureResources.ProductSupportDailyUseActionNext, Strings.FeatureResources.ProductSupportDailyUseGestureRightDoubleTap),
                new ProductGuideModel(Strings.FeatureResources.ProductSupportDailyUseActionPrevious, Strings.FeatureResources.ProductSupportDailyUseGestureLeftDoubleTap),
                new ProductGuideModel(Strings.FeatureResources.ProductSupportDailyUseActionRejectCall, Strings.FeatureResources.ProductSupportDailyUseGestureDoubleTap),
            };

            /// <summary>
            /// The same eight rows as TelveRoEX.CaseLightTable and TelveRoEX_UC.CaseLightTable.
            /// Three separate instances hold identical contents, so a change to these rows must be
            /// made in each of them.
            /// </summary>
            public static List<ProductGuideModel> CaseLightTable { get; } = new List<ProductGuideModel>
            {
                new ProductGuideModel(Strings.FeatureResources.ProductSupportLightIndicatorRedSolid5Sec, Strings.FeatureResources.ProductSupportLightMeaningCaseBatteryLow),
                new ProductGuideModel(Strings.FeatureResources.ProductSupportLightIndicatorAmberSolid5Sec, Strings.FeatureResources.ProductSupportLightMeaningCaseBatteryMedium),
                new ProductGuideModel(Strings.FeatureResources.ProductSupportLightIndicatorGreenSolid5Sec, Strings.FeatureResources.ProductSupportLightMeaningCaseBatteryHigh),
                new ProductGuideModel(Strings.FeatureResources.ProductSupportLightIndicatorAmberPulsing, Strings.FeatureResources.ProductSupportLightMeaningCaseBatteryCharging),
                new ProductGuideModel(Strings.FeatureResources.ProductSupportLightIndicatorGreenSolid, Strings.FeatureResources.ProductSupportLightMeaningCaseBatteryFull),
                new ProductGuideModel(Strings.FeatureResources.ProductSupportLightIndicatorBlueFlashing, Strings.FeatureResources.ProductSupportLightMeaningOpenForBluetoothPairing),
                new ProductGuideModel(Strings.FeatureResources.ProductSupportLightIndicatorBlueSolid5Sec, Strings.FeatureResources.ProductSupportLightIndicatorBlueSolidShortlyMeaning),
                new ProductGuideModel(Strings.FeatureResources.ProductSupportLightIndicatorRedSolid5Sec, Strings.FeatureResources.ProductSupportLightIndicatorRedSolidShortlyMeaning),
            };
        }
    }
}
