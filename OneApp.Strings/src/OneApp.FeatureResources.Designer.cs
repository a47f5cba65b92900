namespace OneApp.Strings {


    public static partial class FeatureResources {

        public static string GeneralRightSide {
            get {
                return ResourceManager.GetString("GeneralRightSide");
            }
        }
        
        public static string GeneralRightTouchDisk {
            get {
                return ResourceManager.GetString("GeneralRightTouchDisk");
            }
        }
        
        public static string GeneralRightWheel {
            get {
                return ResourceManager.GetString("GeneralRightWheel");
            }
        }
        
        public static string GeneralRightWithRightAbbreviation {
            get {
                return ResourceManager.GetString("GeneralRightWithRightAbbreviation");
            }
        }
        
        public static string GeneralRole {
            get {
                return ResourceManager.GetString("GeneralRole");
            }
        }
        
        public static string GeneralRoleFor {
            get {
                return ResourceManager.GetString("GeneralRoleFor");
            }
        }
        
        public static string GeneralRoleNotAssigned {
            get {
                return ResourceManager.GetString("GeneralRoleNotAssigned");
            }
        }
        
        public static string GeneralRoomCompensation {
            get {
                return ResourceManager.GetString("GeneralRoomCompensation");
            }
        }
        
        public static string GeneralRotate {
            get {
                return ResourceManager.GetString("GeneralRotate");
            }
        }
        
        public static string GeneralRotationLimit {
            get {
                return ResourceManager.GetString("GeneralRotationLimit");
            }
        }
        
        public static string GeneralRotationLimits {
            get {
                return ResourceManager.GetString("GeneralRotationLimits");
            }
        }
        
        public static string GeneralRotationLimitWallmountInfo {
            get {
                return ResourceManager.GetString("GeneralRotationLimitWallmountInfo");
            }
        }
        
        public static string GeneralRunning {
            get {
                return ResourceManager.GetString("GeneralRunning");
            }
        }
        
        public static string GeneralSameAs {
            get {
                return ResourceManager.GetString("GeneralSameAs");
            }
        }
        
        public static string GeneralSave {
            get {
                return ResourceManager.GetString("GeneralSave");
            }
        }
        
        public static string GeneralSaveAsNew {
            get {
                return ResourceManager.GetString("GeneralSaveAsNew");
            }
        }
        
        public static string GeneralScreenInputs {
            get {
                return ResourceManager.GetString("GeneralScreenInputs");
            }
        }
        
        public static string GeneralSearch {
            get {
                return ResourceManager.GetString("GeneralSearch");
            }
        }
        
        public static string GeneralSearchAgain {
            get {
                return ResourceManager.GetString("GeneralSearchAgain");
            }
        }
        
        public static string GeneralSearchForDevice {
            get {
                return ResourceManager.GetString("GeneralSearchForDevice");
            }
        }
        
        public static string GeneralSearchForNew {
            get {
                return ResourceManager.GetString("GeneralSearchForNew");
            }
        }
        
        public static string GeneralSearchingForCase {
            get {
                return ResourceManager.GetString("GeneralSearchingForCase");
            }
        }
        
        public static string GeneralSecondary {
            get {
                return ResourceManager.GetString("GeneralSecondary");
            }
        }
        
        public static string GeneralSecondOne {
            get {
                return ResourceManager.GetString("GeneralSecondOne");
            }
        }
        
        public static string GeneralSecondPlaceholder {
            get {
                return ResourceManager.GetString("GeneralSecondPlaceholder");
            }
        }
        
        public static string GeneralSeeDetails {
            get {
                return ResourceManager.GetString("GeneralSeeDetails");
            }
        }
        
        public static string GeneralSeeHowTo {
            get {
                return ResourceManager.GetString("GeneralSeeHowTo");
            }
        }
        
        public static string GeneralSelect {
            get {
                return ResourceManager.GetString("GeneralSelect");
            }
        }
        
        public static string GeneralSelectConnection {
            get {
                return ResourceManager.GetString("GeneralSelectConnection");
            }
        }
        
        public static string GeneralSelectPreset {
            get {
                return ResourceManager.GetString("GeneralSelectPreset");
            }
        }
        
        public static string GeneralSelectSource {
            get {
                return ResourceManager.GetString("GeneralSelectSource");
            }
        }
        
        public static string GeneralSensing {
            get {
                return ResourceManager.GetString("GeneralSensing");
            }
        }
        
        public static string GeneralSensitive {
            get {
                return ResourceManager.GetString("GeneralSensitive");
            }
        }
        
        public static string GeneralSetUp {
            get {
                return ResourceManager.GetString("GeneralSetUp");
            }
        }
        
        public static string GeneralShows {
            get {
                return ResourceManager.GetString("GeneralShows");
            }
        }
        
        public static string GeneralShuffle {
            get {
                return ResourceManager.GetString("GeneralShuffle");
            }
        }
        
        public static string GeneralSignedIn {
            get {
                return ResourceManager.GetString("GeneralSignedIn");
            }
        }
        
        public static string GeneralSignedInAs {
            get {
                return ResourceManager.GetString("GeneralSignedInAs");
            }
        }
        
        public static string GeneralSignIn {
            get {
                return ResourceManager.GetString("GeneralSignIn");
            }
        }
        
        public static string GeneralSignInFailed {
            get {
                return ResourceManager.GetString("GeneralSignInFailed");
            }
        }
        
        public static string GeneralSignOut {
            get {
                return ResourceManager.GetString("GeneralSignOut");
            }
        }
        
        public static string GeneralSkip {
            get {
                return ResourceManager.GetString("GeneralSkip");
            }
        }
        
        public static string GeneralSoftwareInfo {
            get {
                return ResourceManager.GetString("GeneralSoftwareInfo");
            }
        }
        
        public static string GeneralSoftwareMismatch {
            get {
                return ResourceManager.GetString("GeneralSoftwareMismatch");
            }
        }
        
        public static string GeneralSomethingWentWrong {
            get {
                return ResourceManager.GetString("GeneralSomethingWentWrong");
            }
        }
        
        public static string GeneralSomethingWentWrongCommunicatingWithThsolleDex {
            get {
                return ResourceManager.GetString("GeneralSomethingWentWrongCommunicatingWithThsolleDex");
            }
        }
        
        public static string GeneralSomethingWentWrongEnablingPlacehodler {
            get {
                return ResourceManager.GetString("GeneralSomethingWentWrongEnablingPlacehodler");
            }
        }
        
        public static string GeneralSomethingWentWrongPleaseTryAgain {
            get {
                return ResourceManager.GetString("GeneralSomethingWentWrongPleaseTryAgain");
            }
        }
        
        public static string GeneralSoundbar {
            get {
                return ResourceManager.GetString("GeneralSoundbar");
            }
        }
        
        public static string GeneralSoundMode {
            get {
                return ResourceManager.GetString("GeneralSoundMode");
            }
        }
        
        public static string GeneralSourceChanged {
            get {
                return ResourceManager.GetString("GeneralSourceChanged");
            }
        }
        
        public static string GeneralSources {
            get {
                return ResourceManager.GetString("GeneralSources");
            }
        }
        
        public static string GeneralSpatialAudio {
            get {
                return ResourceManager.GetString("GeneralSpatialAudio");
            }
        }
        
        public static string GeneralSpatialCalls {
            get {
                return ResourceManager.GetString("GeneralSpatialCalls");
            }
        }
        
        public static string GeneralSpatialOnOff {
            get {
                return ResourceManager.GetString("GeneralSpatialOnOff");
            }
        }
        
        public static string GeneralSpeakerConnections {
            get {
                return ResourceManager.GetString("GeneralSpeakerConnections");
            }
        }
        
        public static string GeneralSpeakerLatency {
            get {
                return ResourceManager.GetString("GeneralSpeakerLatency");
            }
        }
        
        public static string GeneralSpeakerSettings {
            get {
                return ResourceManager.GetString("GeneralSpeakerSettings");
            }
        }
        
        public static string GeneralSpeakersSmallLetters {
            get {
                return ResourceManager.GetString("GeneralSpeakersSmallLetters");
            }
        }
        
        public static string GeneralSpeakersTitle {
            get {
                return ResourceManager.GetString("GeneralSpeakersTitle");
            }
        }
        
        public static string GeneralSpecifyConnectedSpeaker {
            get {
                return ResourceManager.GetString("GeneralSpecifyConnectedSpeaker");
            }
        }
        
        public static string GeneralStandard {
            get {
                return ResourceManager.GetString("GeneralStandard");
            }
        }
        
        public static string GeneralStandbyPosition {
            get {
                return ResourceManager.GetString("GeneralStandbyPosition");
            }
        }
        
        public static string GeneralStart {
            get {
                return ResourceManager.GetString("GeneralStart");
            }
        }
        
        public static string GeneralStartOptimization {
            get {
                return ResourceManager.GetString("GeneralStartOptimization");
            }
        }
        
        public static string GeneralStartPairing {
            get {
                return ResourceManager.GetString("GeneralStartPairing");
            }
        }
        
        public static string GeneralStartRoomSense {
            get {
                return ResourceManager.GetString("GeneralStartRoomSense");
            }
        }
        
        public static string GeneralStay {
            get {
                return ResourceManager.GetString("GeneralStay");
            }
        }
        
        public static string GeneralStereo {
            get {
                return ResourceManager.GetString("GeneralStereo");
            }
        }
        
        public static string GeneralStereoContentFor {
            get {
                return ResourceManager.GetString("GeneralStereoContentFor");
            }
        }
        
        public static string GeneralStereoPair {
            get {
                return ResourceManager.GetString("GeneralStereoPair");
            }
        }
        
        public static string GeneralStereoPairConnected {
            get {
                return ResourceManager.GetString("GeneralStereoPairConnected");
            }
        }
        
        public static string GeneralStereoPairNotConnected {
            get {
                return ResourceManager.GetString("GeneralStereoPairNotConnected");
            }
        }
        
        public static string GeneralStreamingServices {
            get {
                return ResourceManager.GetString("GeneralStreamingServices");
            }
        }
        
        public static string GeneralSubmitFeedback {
            get {
                return ResourceManager.GetString("GeneralSubmitFeedback");
            }
        }
        
        public static string GeneralSubmittedFeedbackError {
            get {
                return ResourceManager.GetString("GeneralSubmittedFeedbackError");
            }
        }
        
        public static string GeneralSubmittedFeedbackOk {
            get {
                return ResourceManager.GetString("GeneralSubmittedFeedbackOk");
            }
        }
        
        public static string GeneralSubmittingFeedback {
            get {
                return ResourceManager.GetString("GeneralSubmittingFeedback");
            }
        }
        
        public static string GeneralSubwoofer {
            get {
                return ResourceManager.GetString("GeneralSubwoofer");
            }
        }
        
        public static string GeneralSuccess {
            get {
                return ResourceManager.GetString("GeneralSuccess");
            }
        }
        
        public static string GeneralSummary {
            get {
                return ResourceManager.GetString("GeneralSummary");
            }
        }
        
        public static string GeneralSupport {
            get {
                return ResourceManager.GetString("GeneralSupport");
            }
        }
        
        public static string GeneralSupportedSpeakers {
            get {
                return ResourceManager.GetString("GeneralSupportedSpeakers");
            }
        }
        
        public static string GeneralSurroundings {
            get {
                return ResourceManager.GetString("GeneralSurroundings");
            }
        }
        
        public static string GeneralSurroundingsInACall {
            get {
                return ResourceManager.GetString("GeneralSurroundingsInACall");
            }
        }
        
        public static string GeneralSwap {
            get {
                return ResourceManager.GetString("GeneralSwap");
            }
        }
        
        public static string GeneralSwitchDevice {
            get {
                return ResourceManager.GetString("GeneralSwitchDevice");
            }
        }
        
        public static string GeneralSync {
            get {
                return ResourceManager.GetString("GeneralSync");
            }
        }
        
        public static string GeneralTabletDetails {
            get {
                return ResourceManager.GetString("GeneralTabletDetails");
            }
        }
        
        public static string GeneralTabletSoftwareVersion {
            get {
                return ResourceManager.GetString("GeneralTabletSoftwareVersion");
            }
        }
        
        public static string GeneralTakeEarbudOutOfCase {
            get {
                return ResourceManager.GetString("GeneralTakeEarbudOutOfCase");
            }
        }
        
        public static string GeneralTapAndHold {
            get {
                return ResourceManager.GetString("GeneralTapAndHold");
            }
        }
        
        public static string GeneralTenSecondsOnBothSides {
            get {
                return ResourceManager.GetString("GeneralTenSecondsOnBothSides");
            }
        }
        
        public static string GeneralTerms {
            get {
                return ResourceManager.GetString("GeneralTerms");
            }
        }
        
        public static string GeneralTermsAndConditionsAccept {
            get {
                return ResourceManager.GetString("GeneralTermsAndConditionsAccept");
            }
        }
        
        public static string GeneralTermsAndConditionsLinks {
            get {
                return ResourceManager.GetString("GeneralTermsAndConditionsLinks");
            }
        }
        
        public static string GeneralTermsOfServiceAndPrivacyPolicy {
            get {
                return ResourceManager.GetString("GeneralTermsOfServiceAndPrivacyPolicy");
            }
        }
        
        public static string GeneralTestSound {
            get {
                return ResourceManager.GetString("GeneralTestSound");
            }
        }
        
        public static string GeneralTimeDuration15Sec {
            get {
                return ResourceManager.GetString("GeneralTimeDuration15Sec");
            }
        }
        
        public static string GeneralTimeDuration5Sec {
            get {
                return ResourceManager.GetString("GeneralTimeDuration5Sec");
            }
        }
        
        public static string GeneralTimeHMS {
            get {
                return ResourceManager.GetString("GeneralTimeHMS");
            }
        }
        
        public static string GeneralTimeMS {
            get {
                return ResourceManager.GetString("GeneralTimeMS");
            }
        }
        
        public static string GeneralTimeS {
            get {
                return ResourceManager.GetString("GeneralTimeS");
            }
        }
        
        public static string GeneralTitle {
            get {
                return ResourceManager.GetString("GeneralTitle");
            }
        }
        
        public static string GeneralTone {
            get {
                return ResourceManager.GetString("GeneralTone");
            }
        }
        
        public static string GeneralTop {
            get {
                return ResourceManager.GetString("GeneralTop");
            }
        }
        
        public static string GeneralToy {
            get {
                return ResourceManager.GetString("GeneralToy");
            }
        }
        
        public static string GeneralTrack {
            get {
                return ResourceManager.GetString("GeneralTrack");
            }
        }
        
        public static string GeneralTransparencyANC {
            get {
                return ResourceManager.GetString("GeneralTransparencyANC");
            }
        }
        
        public static string GeneralTripleTap {
            get {
                return ResourceManager.GetString("GeneralTripleTap");
            }
        }
        
        public static string GeneralTryAgain {
            get {
                return ResourceManager.GetString("GeneralTryAgain");
            }
        }
        
        public static string GeneralTurnOff {
            get {
                return ResourceManager.GetString("GeneralTurnOff");
            }
        }
        
        public static string GeneralTurnOnBluetooth {
            get {
                return ResourceManager.GetString("GeneralTurnOnBluetooth");
            }
        }
        
        public static string GeneralTV {
            get {
                return ResourceManager.GetString("GeneralTV");
            }
        }
        
        public static string GeneralTVPosition {
            get {
                return ResourceManager.GetString("GeneralTVPosition");
            }
        }
        
        public static string GeneralTVSources {
            get {
                return ResourceManager.GetString("GeneralTVSources");
            }
        }
        
        public static string GeneralTypesOfNotifications {
            get {
                return ResourceManager.GetString("GeneralTypesOfNotifications");
            }
        }
        
        public static string GeneralUncategorized {
            get {
                return ResourceManager.GetString("GeneralUncategorized");
            }
        }
        
        public static string GeneralUnderstood {
            get {
                return ResourceManager.GetString("GeneralUnderstood");
            }
        }
        
        public static string GeneralUndo {
            get {
                return ResourceManager.GetString("GeneralUndo");
            }
        }
        
        public static string GeneralUnknown {
            get {
                return ResourceManager.GetString("GeneralUnknown");
            }
        }
        
        public static string GeneralUnknownDevice {
            get {
                return ResourceManager.GetString("GeneralUnknownDevice");
            }
        }
        
        public static string GeneralUnknownDLNAServer {
            get {
                return ResourceManager.GetString("GeneralUnknownDLNAServer");
            }
        }
        
        public static string GeneralUnsupportedCharger {
            get {
                return ResourceManager.GetString("GeneralUnsupportedCharger");
            }
        }
        
        public static string GeneralUp {
            get {
                return ResourceManager.GetString("GeneralUp");
            }
        }
        
        public static string GeneralUpdate {
            get {
                return ResourceManager.GetString("GeneralUpdate");
            }
        }
        
        public static string GeneralUpdateCase {
            get {
                return ResourceManager.GetString("GeneralUpdateCase");
            }
        }
        
        public static string GeneralUpdateComplete {
            get {
                return ResourceManager.GetString("GeneralUpdateComplete");
            }
        }
        
        public static string GeneralUpdated {
            get {
                return ResourceManager.GetString("GeneralUpdated");
            }
        }
        
        public static string GeneralUpdateFinishing {
            get {
                return ResourceManager.GetString("GeneralUpdateFinishing");
            }
        }
        
        public static string GeneralUpdateFinishingDotDotDot {
            get {
                return ResourceManager.GetString("GeneralUpdateFinishingDotDotDot");
            }
        }
        
        public static string GeneralUpdateHasFixedACriticalIssue {
            get {
                return ResourceManager.GetString("GeneralUpdateHasFixedACriticalIssue");
            }
        }
        
        public static string GeneralUpdateInProgress {
            get {
                return ResourceManager.GetString("GeneralUpdateInProgress");
            }
        }
        
        public static string GeneralUpdateNew {
            get {
                return ResourceManager.GetString("GeneralUpdateNew");
            }
        }
        
        public static string GeneralUpdateNow {
            get {
                return ResourceManager.GetString("GeneralUpdateNow");
            }
        }
        
        public static string GeneralUpdateStarted {
            get {
                return ResourceManager.GetString("GeneralUpdateStarted");
            }
        }
        
        public static string GeneralUpdating {
            get {
                return ResourceManager.GetString("GeneralUpdating");
            }
        }
        
        public static string GeneralUpdatingPlaceholder {
            get {
                return ResourceManager.GetString("GeneralUpdatingPlaceholder");
            }
        }
        
        public static string GeneralUpdatingSetup {
            get {
                return ResourceManager.GetString("GeneralUpdatingSetup");
            }
        }
        
        public static string GeneralUSBAdapter {
            get {
                return ResourceManager.GetString("GeneralUSBAdapter");
            }
        }
        
        public static string GeneralUSBC {
            get {
                return ResourceManager.GetString("GeneralUSBC");
            }
        }
        
        public static string GeneralUSBCable {
            get {
                return ResourceManager.GetString("GeneralUSBCable");
            }
        }
        
        public static string GeneralUser {
            get {
                return ResourceManager.GetString("GeneralUser");
            }
        }
        
        public static string GeneralUtilities {
            get {
                return ResourceManager.GetString("GeneralUtilities");
            }
        }
        
        public static string GeneralVerified {
            get {
                return ResourceManager.GetString("GeneralVerified");
            }
        }
        
        public static string GeneralVerifiedByBangAllavel {
            get {
                return ResourceManager.GetString("GeneralVerifiedByBangAllavel");
            }
        }
        
        public static string GeneralViewAll {
            get {
                return ResourceManager.GetString("GeneralViewAll");
            }
        }
        
        public static string GeneralViewTips {
            get {
                return ResourceManager.GetString("GeneralViewTips");
            }
        }
        
        public static string GeneralVirtualize {
            get {
                return ResourceManager.GetString("GeneralVirtualize");
            }
        }
        
        public static string GeneralVirtualized {
            get {
                return ResourceManager.GetString("GeneralVirtualized");
            }
        }
        
        public static string GeneralVirtualizeStereo {
            get {
                return ResourceManager.GetString("GeneralVirtualizeStereo");
            }
        }
        
        public static string GeneralVirtualizeSubtitle {
            get {
                return ResourceManager.GetString("GeneralVirtualizeSubtitle");
            }
        }
        
        public static string GeneralVirtualizeUse {
            get {
                return ResourceManager.GetString("GeneralVirtualizeUse");
            }
        }
        
        public static string GeneralVirtualSpeakers {
            get {
                return ResourceManager.GetString("GeneralVirtualSpeakers");
            }
        }
        
        public static string GeneralVoice {
            get {
                return ResourceManager.GetString("GeneralVoice");
            }
        }
        
        public static string GeneralVoiceLanguage {
            get {
                return ResourceManager.GetString("GeneralVoiceLanguage");
            }
        }
        
        public static string GeneralVoicePrompts {
            get {
                return ResourceManager.GetString("GeneralVoicePrompts");
            }
        }
        
        public static string GeneralVolume {
            get {
                return ResourceManager.GetString("GeneralVolume");
            }
        }
        
        public static string GeneralVolumeControl {
            get {
                return ResourceManager.GetString("GeneralVolumeControl");
            }
        }
        
        public static string GeneralWaitingForResetCount {
            get {
                return ResourceManager.GetString("GeneralWaitingForResetCount");
            }
        }
        
        public static string GeneralWarning {
            get {
                return ResourceManager.GetString("GeneralWarning");
            }
        }
        
        public static string GeneralWearable {
            get {
                return ResourceManager.GetString("GeneralWearable");
            }
        }
        
        public static string GeneralWearables {
            get {
                return ResourceManager.GetString("GeneralWearables");
            }
        }
        
        public static string GeneralWearDetection {
            get {
                return ResourceManager.GetString("GeneralWearDetection");
            }
        }
        
        public static string GeneralWeCannotReachYourProduct {
            get {
                return ResourceManager.GetString("GeneralWeCannotReachYourProduct");
            }
        }
        
        public static string GeneralWi_fiRequired {
            get {
                return ResourceManager.GetString("GeneralWi_fiRequired");
            }
        }
        
        public static string GeneralWorldVolumeAdjustment {
            get {
                return ResourceManager.GetString("GeneralWorldVolumeAdjustment");
            }
        }
        
        public static string GeneralWriteYourDescriptionHere {
            get {
                return ResourceManager.GetString("GeneralWriteYourDescriptionHere");
            }
        }
        
        public static string GeneralXbox {
            get {
                return ResourceManager.GetString("GeneralXbox");
            }
        }
        
        public static string GeneralXXXDisabled {
            get {
                return ResourceManager.GetString("GeneralXXXDisabled");
            }
        }
        
        public static string GeneralXXXEnabled {
            get {
                return ResourceManager.GetString("GeneralXXXEnabled");
            }
        }
        
        public static string GeneralXXXIsNotReachable {
            get {
                return ResourceManager.GetString("GeneralXXXIsNotReachable");
            }
        }
        
        public static string GeneralXXXWasRemovedSuccessfully {
            get {
                return ResourceManager.GetString("GeneralXXXWasRemovedSuccessfully");
            }
        }
        
        public static string GeneralXXXWasUpdatedSuccessfully {
            get {
                return ResourceManager.GetString("GeneralXXXWasUpdatedSuccessfully");
            }
        }
        
        public static string GeneralYes {
            get {
                return ResourceManager.GetString("GeneralYes");
            }
        }
        
        public static string GeneralYourProducts {
            get {
                return ResourceManager.GetString("GeneralYourProducts");
            }
        }
        
        public static string GeneralYourSetup {
            get {
                return ResourceManager.GetString("GeneralYourSetup");
            }
        }
        
        public static string GeneralYourXXXIsUpToDate {
            get {
                return ResourceManager.GetString("GeneralYourXXXIsUpToDate");
            }
        }
        
        public static string GenericBack {
            get {
                return ResourceManager.GetString("GenericBack");
            }
        }
        
        public static string GenericCase {
            get {
                return ResourceManager.GetString("GenericCase");
            }
        }
        
        public static string GenericCaseInitial {
            get {
                return ResourceManager.GetString("GenericCaseInitial");
            }
        }
        
        public static string GenericCenter {
            get {
                return ResourceManager.GetString("GenericCenter");
            }
        }
        
        public static string GenericFront {
            get {
                return ResourceManager.GetString("GenericFront");
            }
        }
        
        public static string GenericLeft {
            get {
                return ResourceManager.GetString("GenericLeft");
            }
        }
        
        public static string GenericLeftInitial {
            get {
                return ResourceManager.GetString("GenericLeftInitial");
            }
        }
        
        public static string GenericReadyToConnectQuestion {
            get {
                return ResourceManager.GetString("GenericReadyToConnectQuestion");
            }
        }
        
        public static string GenericRight {
            get {
                return ResourceManager.GetString("GenericRight");
            }
        }
        
        public static string GenericRightInitial {
            get {
                return ResourceManager.GetString("GenericRightInitial");
            }
        }
        
        public static string GenericRoles {
            get {
                return ResourceManager.GetString("GenericRoles");
            }
        }
        
        public static string GenericSurround {
            get {
                return ResourceManager.GetString("GenericSurround");
            }
        }
        
        public static string GenericUnavailable {
            get {
                return ResourceManager.GetString("GenericUnavailable");
            }
        }
        
        public static string GestureBatteryStatus {
            get {
                return ResourceManager.GetString("GestureBatteryStatus");
            }
        }
        
        public static string GestureCustomizationFailureMessage {
            get {
                return ResourceManager.GetString("GestureCustomizationFailureMessage");
            }
        }
        
        public static string GestureCustomizationSheetDescription {
            get {
                return ResourceManager.GetString("GestureCustomizationSheetDescription");
            }
        }
        
        public static string GestureDoubleTapActionDescription {
            get {
                return ResourceManager.GetString("GestureDoubleTapActionDescription");
            }
        }
        
        public static string GestureTrackBack {
            get {
                return ResourceManager.GetString("GestureTrackBack");
            }
        }
        
        public static string GestureTrackForward {
            get {
                return ResourceManager.GetString("GestureTrackForward");
            }
        }
        
        public static string GestureTutorialTitle {
            get {
                return ResourceManager.GetString("GestureTutorialTitle");
            }
        }
        
        public static string GestureVoiceAssistant {
            get {
                return ResourceManager.GetString("GestureVoiceAssistant");
            }
        }
        
        public static string GestureVoiceAssistantNamed {
            get {
                return ResourceManager.GetString("GestureVoiceAssistantNamed");
            }
        }
        
        public static string GetMoreHelpHeader {
            get {
                return ResourceManager.GetString("GetMoreHelpHeader");
            }
        }
        
        public static string GetSpotifyFree {
            get {
                return ResourceManager.GetString("GetSpotifyFree");
            }
        }
        
        public static string GiveControlApprovalText {
            get {
                return ResourceManager.GetString("GiveControlApprovalText");
            }
        }
        
        public static string GiveControlCustomDuration {
            get {
                return ResourceManager.GetString("GiveControlCustomDuration");
            }
        }
        
        public static string GiveControlCustomDurationDescriptionText {
            get {
                return ResourceManager.GetString("GiveControlCustomDurationDescriptionText");
            }
        }
        
        public static string GiveControlDescriptionText {
            get {
                return ResourceManager.GetString("GiveControlDescriptionText");
            }
        }
        
        public static string GiveControlDurationFourHours {
            get {
                return ResourceManager.GetString("GiveControlDurationFourHours");
            }
        }
        
        public static string GiveControlDurationHeader {
            get {
                return ResourceManager.GetString("GiveControlDurationHeader");
            }
        }
        
        public static string GiveControlDurationTwoHours {
            get {
                return ResourceManager.GetString("GiveControlDurationTwoHours");
            }
        }
        
        public static string GoogleAssistantEnableTitle {
            get {
                return ResourceManager.GetString("GoogleAssistantEnableTitle");
            }
        }
        
        public static string GoogleCast20Activate {
            get {
                return ResourceManager.GetString("GoogleCast20Activate");
            }
        }
        
        public static string GoogleCast20GoogleHomeDescription {
            get {
                return ResourceManager.GetString("GoogleCast20GoogleHomeDescription");
            }
        }
        
        public static string GoogleCast20GoogleHomeOpenApp {
            get {
                return ResourceManager.GetString("GoogleCast20GoogleHomeOpenApp");
            }
        }
        
        public static string GoogleCast20HelpImproveClarification {
            get {
                return ResourceManager.GetString("GoogleCast20HelpImproveClarification");
            }
        }
        
        public static string GoogleCast20HelpImproveDescription {
            get {
                return ResourceManager.GetString("GoogleCast20HelpImproveDescription");
            }
        }
        
        public static string GoogleCast20HelpImproveTitle {
            get {
                return ResourceManager.GetString("GoogleCast20HelpImproveTitle");
            }
        }
        
        public static string GoogleCast20Introduction {
            get {
                return ResourceManager.GetString("GoogleCast20Introduction");
            }
        }
        
        public static string GoogleCast20ReadyToCast {
            get {
                return ResourceManager.GetString("GoogleCast20ReadyToCast");
            }
        }
        
        public static string GoogleCast20ShareStatsAndReports {
            get {
                return ResourceManager.GetString("GoogleCast20ShareStatsAndReports");
            }
        }
        
        public static string GoogleCast20ShareStatsAndReportsDescription {
            get {
                return ResourceManager.GetString("GoogleCast20ShareStatsAndReportsDescription");
            }
        }
        
        public static string GoogleCast20ShareUsageData {
            get {
                return ResourceManager.GetString("GoogleCast20ShareUsageData");
            }
        }
        
        public static string GoogleCast20ShareUsageDataDescription {
            get {
                return ResourceManager.GetString("GoogleCast20ShareUsageDataDescription");
            }
        }
        
        public static string GoogleCast20TermsAndPrivacyDescription {
            get {
                return ResourceManager.GetString("GoogleCast20TermsAndPrivacyDescription");
            }
        }
        
        public static string GoogleCast20TermsAndPrivacyIntroduction {
            get {
                return ResourceManager.GetString("GoogleCast20TermsAndPrivacyIntroduction");
            }
        }
        
        public static string GoogleCast20TermsAndPrivacyLearnMore {
            get {
                return ResourceManager.GetString("GoogleCast20TermsAndPrivacyLearnMore");
            }
        }
        
        public static string GoogleCast20TermsOfUseDescription {
            get {
                return ResourceManager.GetString("GoogleCast20TermsOfUseDescription");
            }
        }
        
        public static string GoogleCastEnable {
            get {
                return ResourceManager.GetString("GoogleCastEnable");
            }
        }
        
        public static string GoogleCastExternalAppsLabelHeader {
            get {
                return ResourceManager.GetString("GoogleCastExternalAppsLabelHeader");
            }
        }
        
        public static string GoogleCastLabelEnableCast {
            get {
                return ResourceManager.GetString("GoogleCastLabelEnableCast");
            }
        }
        
        public static string GoogleCastLabelLearn {
            get {
                return ResourceManager.GetString("GoogleCastLabelLearn");
            }
        }
        
        public static string GoogleCastLabelLearnToCastApp {
            get {
                return ResourceManager.GetString("GoogleCastLabelLearnToCastApp");
            }
        }
        
        public static string GoogleCastLabelLearnToCastWeb {
            get {
                return ResourceManager.GetString("GoogleCastLabelLearnToCastWeb");
            }
        }
        
        public static string GoogleCastLearn {
            get {
                return ResourceManager.GetString("GoogleCastLearn");
            }
        }
        
        public static string GoogleCastPrivacyPolicyText {
            get {
                return ResourceManager.GetString("GoogleCastPrivacyPolicyText");
            }
        }
        
        public static string GoogleCastSetupNoThanks {
            get {
                return ResourceManager.GetString("GoogleCastSetupNoThanks");
            }
        }
        
        public static string GoogleCastSetupOpenGoogleHome {
            get {
                return ResourceManager.GetString("GoogleCastSetupOpenGoogleHome");
            }
        }
        
        public static string GoolgeCastEnableSetupLabel {
            get {
                return ResourceManager.GetString("GoolgeCastEnableSetupLabel");
            }
        }
        
        public static string GoToJukeboxTitle {
            get {
                return ResourceManager.GetString("GoToJukeboxTitle");
            }
        }
        
        public static string H9iUpdateFeatureLabelBody {
            get {
                return ResourceManager.GetString("H9iUpdateFeatureLabelBody");
            }
        }
        
        public static string H9iUpdateFeatureLabelTitle {
            get {
                return ResourceManager.GetString("H9iUpdateFeatureLabelTitle");
            }
        }
        
        public static string HardwareInfoLabel {
            get {
                return ResourceManager.GetString("HardwareInfoLabel");
            }
        }
        
        public static string HardwareVersionLabel {
            get {
                return ResourceManager.GetString("HardwareVersionLabel");
            }
        }
        
        public static string HeaderLabelAlbum {
            get {
                return ResourceManager.GetString("HeaderLabelAlbum");
            }
        }
        
        public static string HeaderLabelAlbums {
            get {
                return ResourceManager.GetString("HeaderLabelAlbums");
            }
        }
        
        public static string HeaderLabelArtist {
            get {
                return ResourceManager.GetString("HeaderLabelArtist");
            }
        }
        
        public static string HeaderLabelArtists {
            get {
                return ResourceManager.GetString("HeaderLabelArtists");
            }
        }
        
        public static string HeaderLabelCompilations {
            get {
                return ResourceManager.GetString("HeaderLabelCompilations");
            }
        }
        
        public static string HeaderLabelHeart {
            get {
                return ResourceManager.GetString("HeaderLabelHeart");
            }
        }
    }
}
