/*
 * Exposes product support text as static read-only string properties, and each getter hands one
 * fixed key to the class's ResourceManager and returns whatever that lookup yields. The properties
 * hold no fields and share no state, so every read runs a fresh lookup, and a change in the active
 * culture or in the resource data shows on the next access. Each key literal is spelled exactly
 * like the property that contains it, and that literal is what links caller code to a stored
 * entry. Because the class is partial, these members join every other declaration of
 * FeatureResources in this namespace to form one static type.
 */
namespace OneApp.Strings;
public static partial class FeatureResources{
    
    /// <summary>
    /// The getter takes no culture argument, so the lookup uses whatever default culture the
    /// resource manager applies at the moment of the call. Getting text for a specific culture
    /// needs a direct call on ResourceManager with a culture, not this property.
    /// </summary>
    public static string ProductSupportDailyUseGestureLeftOrRightHold {
      get {
            // The key literal has to match the resource entry name exactly. Renaming the property
            // leaves this string as it is, while editing only the literal breaks the link to the
            // stored text even though the property name looks right.
            return ResourceManager.GetString("ProductSupportDailyUseGestureLeftOrRightHold");
        }
    }
    
    public static string ProductSupportDailyUseGestureLeftOrRightTap {
      get {
            return ResourceManager.GetString("ProductSupportDailyUseGestureLeftOrRightTap");
        }
    }
    
    /// <summary>
    /// A missing key is not checked here. Nothing in the getter substitutes a default value or
    /// throws, so whatever GetString returns for an unknown name reaches the caller unchanged.
    /// </summary>
    public static string ProductSupportDailyUseGestureLeftTap {
      get {
            return ResourceManager.GetString("ProductSupportDailyUseGestureLeftTap");
        }
    }
    
    public static string ProductSupportDailyUseGestureLeftTapEX {
      get {
            return ResourceManager.GetString("ProductSupportDailyUseGestureLeftTapEX");
        }
    }
    
    public static string ProductSupportDailyUseGestureLeftTripleTap {
      get {
            return ResourceManager.GetString("ProductSupportDailyUseGestureLeftTripleTap");
        }
    }
    
    public static string ProductSupportDailyUseGestureRightDoubleTap {
      get {
            return ResourceManager.GetString("ProductSupportDailyUseGestureRightDoubleTap");
        }
    }
    
    /// <summary>
    /// Entries that share a stem and differ only in a suffix are separate keys with separate text.
    /// A caller chooses between them by reading a different property, because no parameter selects
    /// a variant.
    /// </summary>
    public static string ProductSupportDailyUseGestureRightDoubleTapNoBold {
      get {
            return ResourceManager.GetString("ProductSupportDailyUseGestureRightDoubleTapNoBold");
        }
    }
    
    public static string ProductSupportDailyUseGestureRightTap {
      get {
            return ResourceManager.GetString("ProductSupportDailyUseGestureRightTap");
        }
    }
    
    public static string ProductSupportDailyUseGestureRightTrippleTap {
      get {
            return ResourceManager.GetString("ProductSupportDailyUseGestureRightTrippleTap");
        }
    }
    
    public static string ProductSupportDailyUseGestureRotateOnLeft {
      get {
            return ResourceManager.GetString("ProductSupportDailyUseGestureRotateOnLeft");
        }
    }
    
    public static string ProductSupportDailyUseGestureRotateOnRight {
      get {
            return ResourceManager.GetString("ProductSupportDailyUseGestureRotateOnRight");
        }
    }
    
    public static string ProductSupportDailyUseGestureSwipeBackwards {
      get {
            return ResourceManager.GetString("ProductSupportDailyUseGestureSwipeBackwards");
        }
    }
    
    public static string ProductSupportDailyUseGestureSwipeForward {
      get {
            return ResourceManager.GetString("ProductSupportDailyUseGestureSwipeForward");
        }
    }
    
    public static string ProductSupportDailyUseGestureTap {
      get {
            return ResourceManager.GetString("ProductSupportDailyUseGestureTap");
        }
    }
    
    public static string ProductSupportDailyUseGestureVolume {
      get {
            return ResourceManager.GetString("ProductSupportDailyUseGestureVolume");
        }
    }
    
    /// <summary>
    /// From here several body-label entries share the DailyUse stem, and each one resolves on its
    /// own. Adding another variant means adding both a resource entry and a getter whose literal
    /// matches it.
    /// </summary>
    public static string ProductSupportDailyUseH9BodyLabel {
      get {
            return ResourceManager.GetString("ProductSupportDailyUseH9BodyLabel");
        }
    }
    
    public static string ProductSupportDailyUseHaloBodyLabel {
      get {
            return ResourceManager.GetString("ProductSupportDailyUseHaloBodyLabel");
        }
    }
    
    public static string ProductSupportDailyUseHeaderLabel {
      get {
            return ResourceManager.GetString("ProductSupportDailyUseHeaderLabel");
        }
    }
    
    /// <summary>
    /// This key differs from the header key above only by its suffix. The two lookups are
    /// independent, so changing the text of one has no effect on the other.
    /// </summary>
    public static string ProductSupportDailyUseHeaderLabelNoProduct {
      get {
            return ResourceManager.GetString("ProductSupportDailyUseHeaderLabelNoProduct");
        }
    }
    
    public static string ProductSupportDailyUseHXBody {
      get {
            return ResourceManager.GetString("ProductSupportDailyUseHXBody");
        }
    }
    
    public static string ProductSupportDailyUseLightBodyDh2ps {
      get {
            return ResourceManager.GetString("ProductSupportDailyUseLightBodyDh2ps");
        }
    }
    
    public static string ProductSupportDailyUseLightCaseBody {
      get {
            return ResourceManager.GetString("ProductSupportDailyUseLightCaseBody");
        }
    }
    
    public static string ProductSupportDailyUseLightEarbudBody {
      get {
            return ResourceManager.GetString("ProductSupportDailyUseLightEarbudBody");
        }
    }
    
    public static string ProductSupportDailyUseNewYorkBodyLabel {
      get {
            return ResourceManager.GetString("ProductSupportDailyUseNewYorkBodyLabel");
        }
    }
    
    public static string ProductSupportDailyUseParisBodyLabel {
      get {
            return ResourceManager.GetString("ProductSupportDailyUseParisBodyLabel");
        }
    }
    
    public static string ProductSupportDailyUseS58BodyLabel {
      get {
            return ResourceManager.GetString("ProductSupportDailyUseS58BodyLabel");
        }
    }
    
    public static string ProductSupportDailyUseS58NoteLabel {
      get {
            return ResourceManager.GetString("ProductSupportDailyUseS58NoteLabel");
        }
    }
    
    public static string ProductSupportDailyUseStartVoiceCommand {
      get {
            return ResourceManager.GetString("ProductSupportDailyUseStartVoiceCommand");
        }
    }
    
    /// <summary>
    /// Every getter returns the looked-up string directly without formatting it. Any placeholders
    /// inside the stored text stay in place until a caller fills them in, for example with
    /// string.Format.
    /// </summary>
    public static string ProductSupportDescriptionLabel {
      get {
            return ResourceManager.GetString("ProductSupportDescriptionLabel");
        }
    }
    
    public static string ProductSupportDirectionalSoundBody {
      get {
            return ResourceManager.GetString("ProductSupportDirectionalSoundBody");
        }
    }
    
    public static string ProductSupportDirectionalSoundHeader {
      get {
            return ResourceManager.GetString("ProductSupportDirectionalSoundHeader");
        }
    }
    
    public static string ProductSupportDongleExplanationTextMS {
      get {
            return ResourceManager.GetString("ProductSupportDongleExplanationTextMS");
        }
    }
    
    public static string ProductSupportDongleExplanationTextUC {
      get {
            return ResourceManager.GetString("ProductSupportDongleExplanationTextUC");
        }
    }
    
    /// <summary>
    /// A title and its explanation texts are separate properties. A screen that shows both has to
    /// read each one, and the two lookups can resolve against different cultures if the culture
    /// changes between the reads.
    /// </summary>
    public static string ProductSupportDongleTitle {
      get {
            return ResourceManager.GetString("ProductSupportDongleTitle");
        }
    }
    
    public static string ProductSupportDualModeTitle {
      get {
            return ResourceManager.GetString("ProductSupportDualModeTitle");
        }
    }
    
    public static string ProductSupportEartips {
      get {
            return ResourceManager.GetString("ProductSupportEartips");
        }
    }
    
    /// <summary>
    /// The FactoryReset entries follow the same pattern. A read repeated in a loop repeats the
    /// lookup each time, because the class keeps no cached copy of the result.
    /// </summary>
    public static string ProductSupportFactoryResetA9Body {
      get {
            return ResourceManager.GetString("ProductSupportFactoryResetA9Body");
        }
    }
    
    public static string ProductSupportFactoryResetA9Body5Gen {
      get {
            return ResourceManager.GetString("ProductSupportFactoryResetA9Body5Gen");
        }
    }
    
    public static string ProductSupportFactoryResetJalnoroStageBody {
      get {
            return ResourceManager.GetString("ProductSupportFactoryResetJalnoroStageBody");
        }
    }
    
    public static string ProductSupportFactoryResetDE11BodyLabel {
      get {
            return ResourceManager.GetString("ProductSupportFactoryResetDE11BodyLabel");
        }
    }
    
    public static string ProductSupportFactoryResetDE16BodyLabel {
      get {
            return ResourceManager.GetString("ProductSupportFactoryResetDE16BodyLabel");
        }
    }
    
    public static string ProductSupportFactoryResetE8MKIIIBodyLabel {
      get {
            return ResourceManager.GetString("ProductSupportFactoryResetE8MKIIIBodyLabel");
        }
    }
    
    public static string ProductSupportFactoryResetEdgeBodyLabel {
      get {
            return ResourceManager.GetString("ProductSupportFactoryResetEdgeBodyLabel");
        }
    }
    
    public static string ProductSupportFactoryResetEqBodyLabel {
      get {
            return ResourceManager.GetString("ProductSupportFactoryResetEqBodyLabel");
        }
    }
    
    public static string ProductSupportFactoryResetHaloBody {
      get {
            return ResourceManager.GetString("ProductSupportFactoryResetHaloBody");
        }
    }
    
    public static string ProductSupportFactoryResetHeaderLabel {
      get {
            return ResourceManager.GetString("ProductSupportFactoryResetHeaderLabel");
        }
    }
    
    public static string ProductSupportFactoryResetMozartBody {
      get {
            return ResourceManager.GetString("ProductSupportFactoryResetMozartBody");
        }
    }
    
    public static string ProductSupportFactoryResetMozartBodyLedFlash {
      get {
            return ResourceManager.GetString("ProductSupportFactoryResetMozartBodyLedFlash");
        }
    }
    
    public static string ProductSupportFactoryResetMozartStereoPairNote {
      get {
            return ResourceManager.GetString("ProductSupportFactoryResetMozartStereoPairNote");
        }
    }
    
    /// <summary>
    /// Keys are compared as exact strings, so the capitals in this key are part of its identity. A
    /// resource entry spelled with different case is a different name to the lookup.
    /// </summary>
    public static string ProductSupportFAQ {
      get {
            return ResourceManager.GetString("ProductSupportFAQ");
        }
    }
    
    public static string ProductSupportFavourites {
      get {
            return ResourceManager.GetString("ProductSupportFavourites");
        }
    }
    
    public static string ProductSupportFavouritesBody {
      get {
            return ResourceManager.GetString("ProductSupportFavouritesBody");
        }
    }
    
    public static string ProductSupportFavouritesHaloBody {
      get {
            return ResourceManager.GetString("ProductSupportFavouritesHaloBody");
        }
    }
    
    public static string ProductSupportFavouritesParisBodyGoogleVoiceBody {
      get {
            return ResourceManager.GetString("ProductSupportFavouritesParisBodyGoogleVoiceBody");
        }
    }
    
    public static string ProductSupportFavouritesParisBodyGoogleVoiceHeader {
      get {
            return ResourceManager.GetString("ProductSupportFavouritesParisBodyGoogleVoiceHeader");
        }
    }
    
    /// <summary>
    /// The Paris favourites entries come as Header and Body keys for each topic. Nothing here ties
    /// a pair together, so the caller decides which header goes with which body.
    /// </summary>
    public static string ProductSupportFavouritesParisBodyLabel {
      get {
            return ResourceManager.GetString("ProductSupportFavouritesParisBodyLabel");
        }
    }
    
    public static string ProductSupportFavouritesParisBodyRadioBody {
      get {
            return ResourceManager.GetString("ProductSupportFavouritesParisBodyRadioBody");
        }
    }
    
    public static string ProductSupportFavouritesParisBodyRadioHeader {
      get {
            return ResourceManager.GetString("ProductSupportFavouritesParisBodyRadioHeader");
        }
    }
    
    public static string ProductSupportFavouritesParisBodySpotifyConnectBody {
      get {
            return ResourceManager.GetString("ProductSupportFavouritesParisBodySpotifyConnectBody");
        }
    }
    
    public static string ProductSupportFavouritesParisBodySpotifyConnectHeader {
      get {
            return ResourceManager.GetString("ProductSupportFavouritesParisBodySpotifyConnectHeader");
        }
    }
    
    public static string ProductSupportFavouritesParisGVABodyLabel {
      get {
            return ResourceManager.GetString("ProductSupportFavouritesParisGVABodyLabel");
        }
    }
    
    public static string ProductSupportFit {
      get {
            return ResourceManager.GetString("ProductSupportFit");
        }
    }
    
    public static string ProductSupportFitCalranex950 {
      get {
            return ResourceManager.GetString("ProductSupportFitCalranex950");
        }
    }
    
    public static string ProductSupportGamingTitle {
      get {
            return ResourceManager.GetString("ProductSupportGamingTitle");
        }
    }
    
    /// <summary>
    /// This Gesture family is a separate set of keys from the DailyUseGesture entries above. Text
    /// that reads alike in both families is still stored and looked up twice, once under each key.
    /// </summary>
    public static string ProductSupportGestureDoublePress {
      get {
            return ResourceManager.GetString("ProductSupportGestureDoublePress");
        }
    }
    
    public static string ProductSupportGestureDoublePressAndHoldLeft {
      get {
            return ResourceManager.GetString("ProductSupportGestureDoublePressAndHoldLeft");
        }
    }
    
    public static string ProductSupportGestureDoublePressAndHoldRight {
      get {
            return ResourceManager.GetString("ProductSupportGestureDoublePressAndHoldRight");
        }
    }
    
    public static string ProductSupportGestureDoublePressAndHoldRightSimple {
      get {
            return ResourceManager.GetString("ProductSupportGestureDoublePressAndHoldRightSimple");
        }
    }
    
    public static string ProductSupportGestureDoubleTapAndHoldLR {
      get {
            return ResourceManager.GetString("ProductSupportGestureDoubleTapAndHoldLR");
        }
    }
    
    public static string ProductSupportGestureDoubleTapAndHoldRL {
      get {
            return ResourceManager.GetString("ProductSupportGestureDoubleTapAndHoldRL");
        }
    }
    
    public static string ProductSupportGestureDoubleTapLDisc {
      get {
            return ResourceManager.GetString("ProductSupportGestureDoubleTapLDisc");
        }
    }
    
    public static string ProductSupportGestureDoubleTapLRDisc {
      get {
            return ResourceManager.GetString("ProductSupportGestureDoubleTapLRDisc");
        }
    }
    
    public static string ProductSupportGestureDoubleTapRDisc {
      get {
            return ResourceManager.GetString("ProductSupportGestureDoubleTapRDisc");
        }
    }
    
    public static string ProductSupportGestureInBetween {
      get {
            return ResourceManager.GetString("ProductSupportGestureInBetween");
        }
    }
    
    public static string ProductSupportGestureLongPress {
      get {
            return ResourceManager.GetString("ProductSupportGestureLongPress");
        }
    }
    
    public static string ProductSupportGestureLongPressInCenter {
      get {
            return ResourceManager.GetString("ProductSupportGestureLongPressInCenter");
        }
    }
    
    public static string ProductSupportGestureLongPressLeft {
      get {
            return ResourceManager.GetString("ProductSupportGestureLongPressLeft");
        }
    }
    
    public static string ProductSupportGestureLongPressRight {
      get {
            return ResourceManager.GetString("ProductSupportGestureLongPressRight");
        }
    }
    
    public static string ProductSupportGesturePressAndHold {
      get {
            return ResourceManager.GetString("ProductSupportGesturePressAndHold");
        }
    }
    
    public static string ProductSupportGesturePressAndHoldLeftEX {
      get {
            return ResourceManager.GetString("ProductSupportGesturePressAndHoldLeftEX");
        }
    }
    
    public static string ProductSupportGesturePressAndHoldMute {
      get {
            return ResourceManager.GetString("ProductSupportGesturePressAndHoldMute");
        }
    }
    
    public static string ProductSupportGesturePressAndHoldRightEX {
      get {
            return ResourceManager.GetString("ProductSupportGesturePressAndHoldRightEX");
        }
    }
    
    public static string ProductSupportGesturePressLeft {
      get {
            return ResourceManager.GetString("ProductSupportGesturePressLeft");
        }
    }
    
    /// <summary>
    /// The key literal copies the property name exactly, including its letter case. Correcting the
    /// spelling in only one of the two places breaks the match between the property and its
    /// resource entry.
    /// </summary>
    public static string ProductSupportGesturePressRIght {
      get {
            return ResourceManager.GetString("ProductSupportGesturePressRIght");
        }
    }
    
    public static string ProductSupportGestureScrollDown {
      get {
            return ResourceManager.GetString("ProductSupportGestureScrollDown");
        }
    }
    
    public static string ProductSupportGestureScrollUp {
      get {
            return ResourceManager.GetString("ProductSupportGestureScrollUp");
        }
    }
    
    public static string ProductSupportGestureShortPressLeft {
      get {
            return ResourceManager.GetString("ProductSupportGestureShortPressLeft");
        }
    }
    
    public static string ProductSupportGestureShortPressRight {
      get {
            return ResourceManager.GetString("ProductSupportGestureShortPressRight");
        }
    }
    
    public static string ProductSupportGestureShortTap {
      get {
            return ResourceManager.GetString("ProductSupportGestureShortTap");
        }
    }
    
    public static string ProductSupportGestureShortTapInCenter {
      get {
            return ResourceManager.GetString("ProductSupportGestureShortTapInCenter");
        }
    }
    
    public static string ProductSupportGestureSinglePressLeft {
      get {
            return ResourceManager.GetString("ProductSupportGestureSinglePressLeft");
        }
    }
    
    public static string ProductSupportGestureSinglePressRight {
      get {
            return ResourceManager.GetString("ProductSupportGestureSinglePressRight");
        }
    }
    
    /// <summary>
    /// The slider and touchbar swipe entries come in up and down pairs for left and right. Each of
    /// the four combinations is its own key, and no property derives one text from another.
    /// </summary>
    public static string ProductSupportGestureSwipeDownLeftSlider {
      get {
            return ResourceManager.GetString("ProductSupportGestureSwipeDownLeftSlider");
        }
    }
    
    public static string ProductSupportGestureSwipeDownLeftTouchbar {
      get {
            return ResourceManager.GetString("ProductSupportGestureSwipeDownLeftTouchbar");
        }
    }
    
    public static string ProductSupportGestureSwipeDownRightSlider {
      get {
            return ResourceManager.GetString("ProductSupportGestureSwipeDownRightSlider");
        }
    }
    
    public static string ProductSupportGestureSwipeDownRightTouchbar {
      get {
            return ResourceManager.GetString("ProductSupportGestureSwipeDownRightTouchbar");
        }
    }
    
    public static string ProductSupportGestureSwipeUpLeftSlider {
      get {
            return ResourceManager.GetString("ProductSupportGestureSwipeUpLeftSlider");
        }
    }
    
    public static string ProductSupportGestureSwipeUpLeftTouchbar {
      get {
            return ResourceManager.GetString("ProductSupportGestureSwipeUpLeftTouchbar");
        }
    }
    
    public static string ProductSupportGestureSwipeUpRightSlider {
      get {
            return ResourceManager.GetString("ProductSupportGestureSwipeUpRightSlider");
        }
    }
    
    public static string ProductSupportGestureSwipeUpRightTouchbar {
      get {
            return ResourceManager.GetString("ProductSupportGestureSwipeUpRightTouchbar");
        }
    }
    
    public static string ProductSupportGestureTapAndHoldLeftRight {
      get {
            return ResourceManager.GetString("ProductSupportGestureTapAndHoldLeftRight");
        }
    }
    
    public static string ProductSupportGestureTriplePress {
      get {
            return ResourceManager.GetString("ProductSupportGestureTriplePress");
        }
    }
    
    public static string ProductSupportGestureTripleTapLeft {
      get {
            return ResourceManager.GetString("ProductSupportGestureTripleTapLeft");
        }
    }
    
    public static string ProductSupportGestureTripleTapRight {
      get {
            return ResourceManager.GetString("ProductSupportGestureTripleTapRight");
        }
    }
    
    public static string ProductSupportGestureTripleTapRightAndLeft {
      get {
            return ResourceManager.GetString("ProductSupportGestureTripleTapRightAndLeft");
        }
    }
    
    /// <summary>
    /// The Google voice assistant entries pair Action keys with Gesture keys, for example Reply,
    /// Stop and Notifications. A screen that lists an action beside its gesture has to read both
    /// properties, because nothing here joins them.
    /// </summary>
    public static string ProductSupportGoogleVoiceAssistantAction {
      get {
            return ResourceManager.GetString("ProductSupportGoogleVoiceAssistantAction");
        }
    }
    
    public static string ProductSupportGoogleVoiceAssistantActivateAction {
      get {
            return ResourceManager.GetString("ProductSupportGoogleVoiceAssistantActivateAction");
        }
    }
    
    public static string ProductSupportGoogleVoiceAssistantE8ActivateGesture {
      get {
            return ResourceManager.GetString("ProductSupportGoogleVoiceAssistantE8ActivateGesture");
        }
    }
    
    public static string ProductSupportGoogleVoiceAssistantGesture {
      get {
            return ResourceManager.GetString("ProductSupportGoogleVoiceAssistantGesture");
        }
    }
    
    public static string ProductSupportGoogleVoiceAssistantH9ActivateGesture {
      get {
            return ResourceManager.GetString("ProductSupportGoogleVoiceAssistantH9ActivateGesture");
        }
    }
    
    public static string ProductSupportGoogleVoiceAssistantH9Body {
      get {
            return ResourceManager.GetString("ProductSupportGoogleVoiceAssistantH9Body");
        }
    }
    
    public static string ProductSupportGoogleVoiceAssistantH9ReplyGesture {
      get {
            return ResourceManager.GetString("ProductSupportGoogleVoiceAssistantH9ReplyGesture");
        }
    }
    
    public static string ProductSupportGoogleVoiceAssistantHeader {
      get {
            return ResourceManager.GetString("ProductSupportGoogleVoiceAssistantHeader");
        }
    }
    
    public static string ProductSupportGoogleVoiceAssistantNotificationsAction {
      get {
            return ResourceManager.GetString("ProductSupportGoogleVoiceAssistantNotificationsAction");
        }
    }
    
    public static string ProductSupportGoogleVoiceAssistantNotificationsGesture {
      get {
            return ResourceManager.GetString("ProductSupportGoogleVoiceAssistantNotificationsGesture");
        }
    }
    
    public static string ProductSupportGoogleVoiceAssistantNotificationSingleGesture {
      get {
            return ResourceManager.GetString("ProductSupportGoogleVoiceAssistantNotificationSingleGesture");
        }
    }
    
    public static string ProductSupportGoogleVoiceAssistantReplyAction {
      get {
            return ResourceManager.GetString("ProductSupportGoogleVoiceAssistantReplyAction");
        }
    }
    
    public static string ProductSupportGoogleVoiceAssistantReplyGesture {
      get {
            return ResourceManager.GetString("ProductSupportGoogleVoiceAssistantReplyGesture");
        }
    }
    
    public static string ProductSupportGoogleVoiceAssistantStopAction {
      get {
            return ResourceManager.GetString("ProductSupportGoogleVoiceAssistantStopAction");
        }
    }
    
    public static string ProductSupportGoogleVoiceAssistantStopGesture {
      get {
            return ResourceManager.GetString("ProductSupportGoogleVoiceAssistantStopGesture");
        }
    }
    
    /// <summary>
    /// The H4MKII entries are grouped only by the shared stem in their names. The getters behave
    /// exactly like the rest of the class, and the stem carries no structure the code uses.
    /// </summary>
    public static string ProductSupportH4MKIIDailyUseBodyContent {
      get {
            return ResourceManager.GetString("ProductSupportH4MKIIDailyUseBodyContent");
        }
    }
    
    public static string ProductSupportH4MKIIDailyUseCenterButtonOneTimeContent {
      get {
            return ResourceManager.GetString("ProductSupportH4MKIIDailyUseCenterButtonOneTimeContent");
        }
    }
    
    public static string ProductSupportH4MKIIDailyUseCenterButtonThreeTimesContent {
      get {
            return ResourceManager.GetString("ProductSupportH4MKIIDailyUseCenterButtonThreeTimesContent");
        }
    }
    
    public static string ProductSupportH4MKIIDailyUseCenterButtonTwoTimesContent {
      get {
            return ResourceManager.GetString("ProductSupportH4MKIIDailyUseCenterButtonTwoTimesContent");
        }
    }
    
    public static string ProductSupportH4MKIIDailyUseVolumeDownContent {
      get {
            return ResourceManager.GetString("ProductSupportH4MKIIDailyUseVolumeDownContent");
        }
    }
    
    public static string ProductSupportH4MKIIDailyUseVolumeUpContent {
      get {
            return ResourceManager.GetString("ProductSupportH4MKIIDailyUseVolumeUpContent");
        }
    }
    
    public static string ProductSupportH4MKIINiceToKnowBluetoothPairingContent {
      get {
            return ResourceManager.GetString("ProductSupportH4MKIINiceToKnowBluetoothPairingContent");
        }
    }
    
    public static string ProductSupportH4MKIINiceToKnowChargingContent {
      get {
            return ResourceManager.GetString("ProductSupportH4MKIINiceToKnowChargingContent");
        }
    }
    
    public static string ProductSupportH4MKIINiceToKnowFactoryResetContent {
      get {
            return ResourceManager.GetString("ProductSupportH4MKIINiceToKnowFactoryResetContent");
        }
    }
    
    public static string ProductSupportH4MKIINiceToKnowFactoryResetTitle {
      get {
            return ResourceManager.GetString("ProductSupportH4MKIINiceToKnowFactoryResetTitle");
        }
    }
    
    /// <summary>
    /// Each H95 property resolves one whole block of text under its own key. Splitting a block into
    /// several strings would mean new keys and new getters, not a change to this one.
    /// </summary>
    public static string ProductSupportH95BluetoothPairing {
      get {
            return ResourceManager.GetString("ProductSupportH95BluetoothPairing");
        }
    }
    
    public static string ProductSupportH95ChargeHeadphones {
      get {
            return ResourceManager.GetString("ProductSupportH95ChargeHeadphones");
        }
    }
    
    public static string ProductSupportH95DailyUse {
      get {
            return ResourceManager.GetString("ProductSupportH95DailyUse");
        }
    }
    
    public static string ProductSupportH95LineIn {
      get {
            return ResourceManager.GetString("ProductSupportH95LineIn");
        }
    }
    
    public static string ProductSupportH95StoreHeadphones {
      get {
            return ResourceManager.GetString("ProductSupportH95StoreHeadphones");
        }
    }
    
    public static string ProductSupportH95TakingCare {
      get {
            return ResourceManager.GetString("ProductSupportH95TakingCare");
        }
    }
    
    public static string ProductSupportH95TransparencyAnc {
      get {
            return ResourceManager.GetString("ProductSupportH95TransparencyAnc");
        }
    }
    
    public static string ProductSupportH95VoiceControl {
      get {
            return ResourceManager.GetString("ProductSupportH95VoiceControl");
        }
    }
    
    public static string ProductSupportHeatGenerationBody {
      get {
            return ResourceManager.GetString("ProductSupportHeatGenerationBody");
        }
    }
    
    public static string ProductSupportHeatGenerationHeader {
      get {
            return ResourceManager.GetString("ProductSupportHeatGenerationHeader");
        }
    }
    
    public static string ProductSupportImageChargingPadE8SportBody {
      get {
            return ResourceManager.GetString("ProductSupportImageChargingPadE8SportBody");
        }
    }
    
    public static string ProductSupportInGameAppingBody {
      get {
            return ResourceManager.GetString("ProductSupportInGameAppingBody");
        }
    }
    
    public static string ProductSupportInGameAppingTitle {
      get {
            return ResourceManager.GetString("ProductSupportInGameAppingTitle");
        }
    }
    
    /// <summary>
    /// Colour, pattern and meaning texts are stored as independent entries. No getter combines
    /// them, so a phrase such as a colour with a flashing pattern is either kept whole under a key
    /// such as LightIndicatorBlueSolid or built by the caller from several reads.
    /// </summary>
    public static string ProductSupportLightIndicator {
      get {
            return ResourceManager.GetString("ProductSupportLightIndicator");
        }
    }
    
    public static string ProductSupportLightIndicatorAction {
      get {
            return ResourceManager.GetString("ProductSupportLightIndicatorAction");
        }
    }
    
    public static string ProductSupportLightIndicatorAmber {
      get {
            return ResourceManager.GetString("ProductSupportLightIndicatorAmber");
        }
    }
    
    public static string ProductSupportLightIndicatorAmberFlashingFast {
      get {
            return ResourceManager.GetString("ProductSupportLightIndicatorAmberFlashingFast");
        }
    }
    
    public static string ProductSupportLightIndicatorAmberFlashingSlowly {
      get {
            return ResourceManager.GetString("ProductSupportLightIndicatorAmberFlashingSlowly");
        }
    }
    
    public static string ProductSupportLightIndicatorAmberPulsing {
      get {
            return ResourceManager.GetString("ProductSupportLightIndicatorAmberPulsing");
        }
    }
    
    public static string ProductSupportLightIndicatorAmberSolid {
      get {
            return ResourceManager.GetString("ProductSupportLightIndicatorAmberSolid");
        }
    }
    
    /// <summary>
    /// Entries that differ only by a suffix such as 5Sec resolve separately from their base key.
    /// Falling back from one to the other is not done here.
    /// </summary>
    public static string ProductSupportLightIndicatorAmberSolid5Sec {
      get {
            return ResourceManager.GetString("ProductSupportLightIndicatorAmberSolid5Sec");
        }
    }
    
    public static string ProductSupportLightIndicatorBlue {
      get {
            return ResourceManager.GetString("ProductSupportLightIndicatorBlue");
        }
    }
    
    public static string ProductSupportLightIndicatorBlueFlash5sec {
      get {
            return ResourceManager.GetString("ProductSupportLightIndicatorBlueFlash5sec");
        }
    }
    
    public static string ProductSupportLightIndicatorBlueFlashing {
      get {
            return ResourceManager.GetString("ProductSupportLightIndicatorBlueFlashing");
        }
    }
    
    public static string ProductSupportLightIndicatorBlueFlashingContent {
      get {
            return ResourceManager.GetString("ProductSupportLightIndicatorBlueFlashingContent");
        }
    }
    
    public static string ProductSupportLightIndicatorBlueFlashingFastMeaning {
      get {
            return ResourceManager.GetString("ProductSupportLightIndicatorBlueFlashingFastMeaning");
        }
    }
    
    public static string ProductSupportLightIndicatorBlueFlashingP {
      get {
            return ResourceManager.GetString("ProductSupportLightIndicatorBlueFlashingP");
        }
    }
    
    public static string ProductSupportLightIndicatorBluePulsing {
      get {
            return ResourceManager.GetString("ProductSupportLightIndicatorBluePulsing");
        }
    }
    
    public static string ProductSupportLightIndicatorBluePulsingContent {
      get {
            return ResourceManager.GetString("ProductSupportLightIndicatorBluePulsingContent");
        }
    }
    
    public static string ProductSupportLightIndicatorBlueSolid {
      get {
            return ResourceManager.GetString("ProductSupportLightIndicatorBlueSolid");
        }
    }
    
    public static string ProductSupportLightIndicatorBlueSolid5Sec {
      get {
            return ResourceManager.GetString("ProductSupportLightIndicatorBlueSolid5Sec");
        }
    }
    
    public static string ProductSupportLightIndicatorBlueSolidContent {
      get {
            return ResourceManager.GetString("ProductSupportLightIndicatorBlueSolidContent");
        }
    }
    
    public static string ProductSupportLightIndicatorBlueSolidMeaning {
      get {
            return ResourceManager.GetString("ProductSupportLightIndicatorBlueSolidMeaning");
        }
    }
    
    public static string ProductSupportLightIndicatorBlueSolidShortlyMeaning {
      get {
            return ResourceManager.GetString("ProductSupportLightIndicatorBlueSolidShortlyMeaning");
        }
    }
    
    public static string ProductSupportLightIndicatorBody {
      get {
            return ResourceManager.GetString("ProductSupportLightIndicatorBody");
        }
    }
    
    public static string ProductSupportLightIndicatorFailedToConnectToWifi {
      get {
            return ResourceManager.GetString("ProductSupportLightIndicatorFailedToConnectToWifi");
        }
    }
    
    public static string ProductSupportLightIndicatorFlashingFast {
      get {
            return ResourceManager.GetString("ProductSupportLightIndicatorFlashingFast");
        }
    }
    
    public static string ProductSupportLightIndicatorFlashingQuickly {
      get {
            return ResourceManager.GetString("ProductSupportLightIndicatorFlashingQuickly");
        }
    }
    
    public static string ProductSupportLightIndicatorFlashingSlowly {
      get {
            return ResourceManager.GetString("ProductSupportLightIndicatorFlashingSlowly");
        }
    }
    
    public static string ProductSupportLightIndicatorGreen {
      get {
            return ResourceManager.GetString("ProductSupportLightIndicatorGreen");
        }
    }
    
    public static string ProductSupportLightIndicatorGreenPulseMeaning {
      get {
            return ResourceManager.GetString("ProductSupportLightIndicatorGreenPulseMeaning");
        }
    }
    
    public static string ProductSupportLightIndicatorGreenSolid {
      get {
            return ResourceManager.GetString("ProductSupportLightIndicatorGreenSolid");
        }
    }
    
    public static string ProductSupportLightIndicatorGreenSolid5Sec {
      get {
            return ResourceManager.GetString("ProductSupportLightIndicatorGreenSolid5Sec");
        }
    }
    
    /// <summary>
    /// The header entries for the light indicator section are looked up one by one. The class
    /// provides no list or enumeration of them, so a caller that shows several headers names each
    /// property explicitly.
    /// </summary>
    public static string ProductSupportLightIndicatorHeader {
      get {
            return ResourceManager.GetString("ProductSupportLightIndicatorHeader");
        }
    }
    
    public static string ProductSupportLightIndicatorHeaderBattery {
      get {
            return ResourceManager.GetString("ProductSupportLightIndicatorHeaderBattery");
        }
    }
    
    public static string ProductSupportLightIndicatorHeaderDongle {
      get {
            return ResourceManager.GetString("ProductSupportLightIndicatorHeaderDongle");
        }
    }
    
    public static string ProductSupportLightIndicatorHeaderProduct {
      get {
            return ResourceManager.GetString("ProductSupportLightIndicatorHeaderProduct");
        }
    }
    
    public static string ProductSupportLightIndicatorMeaning {
      get {
            return ResourceManager.GetString("ProductSupportLightIndicatorMeaning");
        }
    }
    
    public static string ProductSupportLightIndicatorMeaningExplanationDongle {
      get {
            return ResourceManager.GetString("ProductSupportLightIndicatorMeaningExplanationDongle");
        }
    }
    
    public static string ProductSupportLightIndicatorMeaningExplanationHeadset {
      get {
            return ResourceManager.GetString("ProductSupportLightIndicatorMeaningExplanationHeadset");
        }
    }
    
    public static string ProductSupportLightIndicatorOrangeFlashing {
      get {
            return ResourceManager.GetString("ProductSupportLightIndicatorOrangeFlashing");
        }
    }
    
    /// <summary>
    /// Properties whose names include Paris are ordinary lookups like the others. Any choice of
    /// when to show them is made by whoever reads the property, not by this class.
    /// </summary>
    public static string ProductSupportLightIndicatorParisRedFlashingMeaning {
      get {
            return ResourceManager.GetString("ProductSupportLightIndicatorParisRedFlashingMeaning");
        }
    }
    
    public static string ProductSupportLightIndicatorParisRedSolidMeaning {
      get {
            return ResourceManager.GetString("ProductSupportLightIndicatorParisRedSolidMeaning");
        }
    }
    
    public static string ProductSupportLightIndicatorPulsing {
      get {
            return ResourceManager.GetString("ProductSupportLightIndicatorPulsing");
        }
    }
    
    public static string ProductSupportLightIndicatorRed {
      get {
            return ResourceManager.GetString("ProductSupportLightIndicatorRed");
        }
    }
    
    public static string ProductSupportLightIndicatorRedFastFlashing {
      get {
            return ResourceManager.GetString("ProductSupportLightIndicatorRedFastFlashing");
        }
    }
    
    public static string ProductSupportLightIndicatorRedSolid {
      get {
            return ResourceManager.GetString("ProductSupportLightIndicatorRedSolid");
        }
    }
    
    /// <summary>
    /// This is the same lookup as every other property. Removing the resource entry leaves this
    /// getter compiling, and the problem shows up only at runtime, in whatever GetString returns
    /// for the missing key.
    /// </summary>
    public static string ProductSupportLightIndicatorRedSolid5Sec {
      get {
            return ResourceManager.GetString("ProductSupportLightIndicatorRedSolid5Sec");
        }
    }
}
