#pragma warning disable 1591

namespace OneApp.Strings {
    /// <summary>
    ///   A strongly-typed resource class, for looking up localized strings, etc.
    /// </summary>
    public static partial class FeatureResources {
        public static string GeneralEligible {
            get {
                return ResourceManager.GetString("GeneralEligible");
            }
        }
        
        public static string GeneralEnable {
            get {
                return ResourceManager.GetString("GeneralEnable");
            }
        }
        
        public static string GeneralEnableAirplay {
            get {
                return ResourceManager.GetString("GeneralEnableAirplay");
            }
        }
        
        public static string GeneralEnableRalvinexModeLG {
            get {
                return ResourceManager.GetString("GeneralEnableRalvinexModeLG");
            }
        }
        
        public static string GeneralEnabled {
            get {
                return ResourceManager.GetString("GeneralEnabled");
            }
        }
        
        public static string GeneralEnabledPlaceholder {
            get {
                return ResourceManager.GetString("GeneralEnabledPlaceholder");
            }
        }
        
        public static string GeneralEnableOrDisableHeadsetGestureControls {
            get {
                return ResourceManager.GetString("GeneralEnableOrDisableHeadsetGestureControls");
            }
        }
        
        public static string GeneralEnablePlaceholder {
            get {
                return ResourceManager.GetString("GeneralEnablePlaceholder");
            }
        }
        
        public static string GeneralEnableWifiOnYourDevice {
            get {
                return ResourceManager.GetString("GeneralEnableWifiOnYourDevice");
            }
        }
        
        public static string GeneralEndCall {
            get {
                return ResourceManager.GetString("GeneralEndCall");
            }
        }
        
        public static string GeneralError {
            get {
                return ResourceManager.GetString("GeneralError");
            }
        }
        
        public static string GeneralErrorIsTheConnectionToTheSpeakerOK {
            get {
                return ResourceManager.GetString("GeneralErrorIsTheConnectionToTheSpeakerOK");
            }
        }
        
        public static string GeneralErrorResetWisa {
            get {
                return ResourceManager.GetString("GeneralErrorResetWisa");
            }
        }
        
        public static string GeneralExit {
            get {
                return ResourceManager.GetString("GeneralExit");
            }
        }
        
        public static string GeneralExpertMode {
            get {
                return ResourceManager.GetString("GeneralExpertMode");
            }
        }
        
        public static string GeneralExplore {
            get {
                return ResourceManager.GetString("GeneralExplore");
            }
        }
        
        public static string GeneralExternalSpeakers {
            get {
                return ResourceManager.GetString("GeneralExternalSpeakers");
            }
        }
        
        public static string GeneralFailedApplyingSetting {
            get {
                return ResourceManager.GetString("GeneralFailedApplyingSetting");
            }
        }
        
        public static string GeneralFailedSettingVoicePrompt {
            get {
                return ResourceManager.GetString("GeneralFailedSettingVoicePrompt");
            }
        }
        
        public static string GeneralFailedToConnectToAllProducts {
            get {
                return ResourceManager.GetString("GeneralFailedToConnectToAllProducts");
            }
        }
        
        public static string GeneralFailedToDeletePlaylist {
            get {
                return ResourceManager.GetString("GeneralFailedToDeletePlaylist");
            }
        }
        
        public static string GeneralFailedToDisable {
            get {
                return ResourceManager.GetString("GeneralFailedToDisable");
            }
        }
        
        public static string GeneralFailedToEnable {
            get {
                return ResourceManager.GetString("GeneralFailedToEnable");
            }
        }
        
        public static string GeneralFailedToSignOut {
            get {
                return ResourceManager.GetString("GeneralFailedToSignOut");
            }
        }
        
        public static string GeneralFailedToUpdateLatency {
            get {
                return ResourceManager.GetString("GeneralFailedToUpdateLatency");
            }
        }
        
        public static string GeneralFailedUpdatingDeviceHistory {
            get {
                return ResourceManager.GetString("GeneralFailedUpdatingDeviceHistory");
            }
        }
        
        public static string GeneralFailedUpdatingNotification {
            get {
                return ResourceManager.GetString("GeneralFailedUpdatingNotification");
            }
        }
        
        public static string GeneralFamily {
            get {
                return ResourceManager.GetString("GeneralFamily");
            }
        }
        
        public static string GeneralFavorite {
            get {
                return ResourceManager.GetString("GeneralFavorite");
            }
        }
        
        public static string GeneralFavoriteXXX {
            get {
                return ResourceManager.GetString("GeneralFavoriteXXX");
            }
        }
        
        public static string GeneralFeelTheBass {
            get {
                return ResourceManager.GetString("GeneralFeelTheBass");
            }
        }
        
        public static string GeneralFollow {
            get {
                return ResourceManager.GetString("GeneralFollow");
            }
        }
        
        public static string GeneralFollowing {
            get {
                return ResourceManager.GetString("GeneralFollowing");
            }
        }
        
        public static string GeneralGain {
            get {
                return ResourceManager.GetString("GeneralGain");
            }
        }
        
        public static string GeneralGeneral {
            get {
                return ResourceManager.GetString("GeneralGeneral");
            }
        }
        
        public static string GeneralGestureControls {
            get {
                return ResourceManager.GetString("GeneralGestureControls");
            }
        }
        
        public static string GeneralGetHelp {
            get {
                return ResourceManager.GetString("GeneralGetHelp");
            }
        }
        
        public static string GeneralGoBack {
            get {
                return ResourceManager.GetString("GeneralGoBack");
            }
        }
        
        public static string GeneralGotIt {
            get {
                return ResourceManager.GetString("GeneralGotIt");
            }
        }
        
        public static string GeneralGoToAlbum {
            get {
                return ResourceManager.GetString("GeneralGoToAlbum");
            }
        }
        
        public static string GeneralGoToArtistRadio {
            get {
                return ResourceManager.GetString("GeneralGoToArtistRadio");
            }
        }
        
        public static string GeneralGoToSettings {
            get {
                return ResourceManager.GetString("GeneralGoToSettings");
            }
        }
        
        public static string GeneralGoToSubscriptions {
            get {
                return ResourceManager.GetString("GeneralGoToSubscriptions");
            }
        }
        
        public static string GeneralGoToTrackRadio {
            get {
                return ResourceManager.GetString("GeneralGoToTrackRadio");
            }
        }
        
        public static string GeneralHdmiSettings {
            get {
                return ResourceManager.GetString("GeneralHdmiSettings");
            }
        }
        
        public static string GeneralHeadTracking {
            get {
                return ResourceManager.GetString("GeneralHeadTracking");
            }
        }
        
        public static string GeneralHealth {
            get {
                return ResourceManager.GetString("GeneralHealth");
            }
        }
        
        public static string GeneralHidden {
            get {
                return ResourceManager.GetString("GeneralHidden");
            }
        }
        
        public static string GeneralHigh {
            get {
                return ResourceManager.GetString("GeneralHigh");
            }
        }
        
        public static string GeneralHingeOrientation {
            get {
                return ResourceManager.GetString("GeneralHingeOrientation");
            }
        }
        
        public static string GeneralHingeSide {
            get {
                return ResourceManager.GetString("GeneralHingeSide");
            }
        }
        
        public static string GeneralHiResAudio {
            get {
                return ResourceManager.GetString("GeneralHiResAudio");
            }
        }
        
        public static string GeneralHowDoesItWork {
            get {
                return ResourceManager.GetString("GeneralHowDoesItWork");
            }
        }
        
        public static string GeneralHowItWorks {
            get {
                return ResourceManager.GetString("GeneralHowItWorks");
            }
        }
        
        public static string GeneralId {
            get {
                return ResourceManager.GetString("GeneralId");
            }
        }
        
        public static string GeneralImagining {
            get {
                return ResourceManager.GetString("GeneralImagining");
            }
        }
        
        public static string GeneralImmersive {
            get {
                return ResourceManager.GetString("GeneralImmersive");
            }
        }
        
        public static string GeneralImportantUpdate {
            get {
                return ResourceManager.GetString("GeneralImportantUpdate");
            }
        }
        
        public static string GeneralInactive {
            get {
                return ResourceManager.GetString("GeneralInactive");
            }
        }
        
        public static string GeneralInputSignal {
            get {
                return ResourceManager.GetString("GeneralInputSignal");
            }
        }
        
        public static string GeneralInputsIn {
            get {
                return ResourceManager.GetString("GeneralInputsIn");
            }
        }
        
        public static string GeneralInstallingDotDot {
            get {
                return ResourceManager.GetString("GeneralInstallingDotDot");
            }
        }
        
        public static string GeneralInstallPatch {
            get {
                return ResourceManager.GetString("GeneralInstallPatch");
            }
        }
        
        public static string GeneralInternalSpeakers {
            get {
                return ResourceManager.GetString("GeneralInternalSpeakers");
            }
        }
        
        public static string GeneralInvalidLatencyInput {
            get {
                return ResourceManager.GetString("GeneralInvalidLatencyInput");
            }
        }
        
        public static string GeneralJoin {
            get {
                return ResourceManager.GetString("GeneralJoin");
            }
        }
        
        public static string GeneralJoinServiceName {
            get {
                return ResourceManager.GetString("GeneralJoinServiceName");
            }
        }
        
        public static string GeneralLanNetwork {
            get {
                return ResourceManager.GetString("GeneralLanNetwork");
            }
        }
        
        public static string GeneralLarge {
            get {
                return ResourceManager.GetString("GeneralLarge");
            }
        }
        
        public static string GeneralLater {
            get {
                return ResourceManager.GetString("GeneralLater");
            }
        }
        
        public static string GeneralLearnMore {
            get {
                return ResourceManager.GetString("GeneralLearnMore");
            }
        }
        
        public static string GeneralLearnMoreOnWebsite {
            get {
                return ResourceManager.GetString("GeneralLearnMoreOnWebsite");
            }
        }
        
        public static string GeneralLeft {
            get {
                return ResourceManager.GetString("GeneralLeft");
            }
        }
        
        public static string GeneralLeftButton {
            get {
                return ResourceManager.GetString("GeneralLeftButton");
            }
        }
        
        public static string GeneralLeftForcePress {
            get {
                return ResourceManager.GetString("GeneralLeftForcePress");
            }
        }
        
        public static string GeneralLeftRotationLimitFloorstand {
            get {
                return ResourceManager.GetString("GeneralLeftRotationLimitFloorstand");
            }
        }
        
        public static string GeneralLeftRotationLimitFloorstandInfo {
            get {
                return ResourceManager.GetString("GeneralLeftRotationLimitFloorstandInfo");
            }
        }
        
        public static string GeneralLeftRotationLimitWallstandInfo {
            get {
                return ResourceManager.GetString("GeneralLeftRotationLimitWallstandInfo");
            }
        }
        
        public static string GeneralLeftSide {
            get {
                return ResourceManager.GetString("GeneralLeftSide");
            }
        }
        
        public static string GeneralLeftTouchDisk {
            get {
                return ResourceManager.GetString("GeneralLeftTouchDisk");
            }
        }
        
        public static string GeneralLeftWheel {
            get {
                return ResourceManager.GetString("GeneralLeftWheel");
            }
        }
        
        public static string GeneralLeftWithLeftAbbreviation {
            get {
                return ResourceManager.GetString("GeneralLeftWithLeftAbbreviation");
            }
        }
        
        public static string GeneralLevel {
            get {
                return ResourceManager.GetString("GeneralLevel");
            }
        }
        
        public static string GeneralLGTVApps {
            get {
                return ResourceManager.GetString("GeneralLGTVApps");
            }
        }
        
        public static string GeneralLight {
            get {
                return ResourceManager.GetString("GeneralLight");
            }
        }
        
        public static string GeneralLineIn {
            get {
                return ResourceManager.GetString("GeneralLineIn");
            }
        }
        
        public static string GeneralListening {
            get {
                return ResourceManager.GetString("GeneralListening");
            }
        }
        
        public static string GeneralListeningNoDots {
            get {
                return ResourceManager.GetString("GeneralListeningNoDots");
            }
        }
        
        public static string GeneralListeningPosition {
            get {
                return ResourceManager.GetString("GeneralListeningPosition");
            }
        }
        
        public static string GeneralListeningPositions {
            get {
                return ResourceManager.GetString("GeneralListeningPositions");
            }
        }
        
        public static string GeneralLoading {
            get {
                return ResourceManager.GetString("GeneralLoading");
            }
        }
        
        public static string GeneralLoadingWaitingText1 {
            get {
                return ResourceManager.GetString("GeneralLoadingWaitingText1");
            }
        }
        
        public static string GeneralLoadingWaitingText2 {
            get {
                return ResourceManager.GetString("GeneralLoadingWaitingText2");
            }
        }
        
        public static string GeneralLoadingWaitingText3 {
            get {
                return ResourceManager.GetString("GeneralLoadingWaitingText3");
            }
        }
        
        public static string GeneralLoadingWaitingText4 {
            get {
                return ResourceManager.GetString("GeneralLoadingWaitingText4");
            }
        }
        
        public static string GeneralLocationsIsTurnedOff {
            get {
                return ResourceManager.GetString("GeneralLocationsIsTurnedOff");
            }
        }
        
        public static string GeneralLocationX {
            get {
                return ResourceManager.GetString("GeneralLocationX");
            }
        }
        
        public static string GeneralLocationY {
            get {
                return ResourceManager.GetString("GeneralLocationY");
            }
        }
        
        public static string GeneralLocationZ {
            get {
                return ResourceManager.GetString("GeneralLocationZ");
            }
        }
        
        public static string GeneralLostConnectionToProduct {
            get {
                return ResourceManager.GetString("GeneralLostConnectionToProduct");
            }
        }
        
        public static string GeneralLostConnectionToXXX {
            get {
                return ResourceManager.GetString("GeneralLostConnectionToXXX");
            }
        }
        
        public static string GeneralLow {
            get {
                return ResourceManager.GetString("GeneralLow");
            }
        }
        
        public static string GeneralLowBattery {
            get {
                return ResourceManager.GetString("GeneralLowBattery");
            }
        }
        
        public static string GeneralGender {
            get {
                return ResourceManager.GetString("GeneralGender");
            }
        }
        
        public static string GeneralGenderFemale {
            get {
                return ResourceManager.GetString("GeneralGenderFemale");
            }
        }
        
        public static string GeneralGenderMale {
            get {
                return ResourceManager.GetString("GeneralGenderMale");
            }
        }
        
        public static string GeneralGenderOther {
            get {
                return ResourceManager.GetString("GeneralGenderOther");
            }
        }
        
        public static string GeneralManualControl {
            get {
                return ResourceManager.GetString("GeneralManualControl");
            }
        }
        
        public static string GeneralMax {
            get {
                return ResourceManager.GetString("GeneralMax");
            }
        }
        
        public static string GeneralMaxOuterPosition {
            get {
                return ResourceManager.GetString("GeneralMaxOuterPosition");
            }
        }
        
        public static string GeneralMaxVolume {
            get {
                return ResourceManager.GetString("GeneralMaxVolume");
            }
        }
        
        public static string GeneralMaybeLater {
            get {
                return ResourceManager.GetString("GeneralMaybeLater");
            }
        }
        
        public static string GeneralMedia {
            get {
                return ResourceManager.GetString("GeneralMedia");
            }
        }
        
        public static string GeneralMediaAndCalls {
            get {
                return ResourceManager.GetString("GeneralMediaAndCalls");
            }
        }
        
        public static string GeneralMediaVolumeAdjustment {
            get {
                return ResourceManager.GetString("GeneralMediaVolumeAdjustment");
            }
        }
        
        public static string GeneralMedium {
            get {
                return ResourceManager.GetString("GeneralMedium");
            }
        }
        
        public static string GeneralMicrophoneLabel {
            get {
                return ResourceManager.GetString("GeneralMicrophoneLabel");
            }
        }
        
        public static string GeneralMinimal {
            get {
                return ResourceManager.GetString("GeneralMinimal");
            }
        }
        
        public static string GeneralMinute {
            get {
                return ResourceManager.GetString("GeneralMinute");
            }
        }
        
        public static string GeneralMinutePlaceholder {
            get {
                return ResourceManager.GetString("GeneralMinutePlaceholder");
            }
        }
        
        public static string GeneralMinVolume {
            get {
                return ResourceManager.GetString("GeneralMinVolume");
            }
        }
        
        public static string GeneralMisc {
            get {
                return ResourceManager.GetString("GeneralMisc");
            }
        }
        
        public static string GeneralMissingContactDetails {
            get {
                return ResourceManager.GetString("GeneralMissingContactDetails");
            }
        }
        
        public static string GeneralMissingInformation {
            get {
                return ResourceManager.GetString("GeneralMissingInformation");
            }
        }
        
        public static string GeneralMissingMarketingPermission {
            get {
                return ResourceManager.GetString("GeneralMissingMarketingPermission");
            }
        }
        
        public static string GeneralMore {
            get {
                return ResourceManager.GetString("GeneralMore");
            }
        }
        
        public static string GeneralMoreSettings {
            get {
                return ResourceManager.GetString("GeneralMoreSettings");
            }
        }
        
        public static string GeneralMountOrietantion {
            get {
                return ResourceManager.GetString("GeneralMountOrietantion");
            }
        }
        
        public static string GeneralMute {
            get {
                return ResourceManager.GetString("GeneralMute");
            }
        }
        
        public static string GeneralMyMixesText {
            get {
                return ResourceManager.GetString("GeneralMyMixesText");
            }
        }
        
        public static string GeneralMyPlaylists {
            get {
                return ResourceManager.GetString("GeneralMyPlaylists");
            }
        }
        
        public static string GeneralMyStations {
            get {
                return ResourceManager.GetString("GeneralMyStations");
            }
        }
        
        public static string GeneralMyStationsEmpty {
            get {
                return ResourceManager.GetString("GeneralMyStationsEmpty");
            }
        }
        
        public static string GeneralName {
            get {
                return ResourceManager.GetString("GeneralName");
            }
        }
        
        public static string GeneralNeedHelp {
            get {
                return ResourceManager.GetString("GeneralNeedHelp");
            }
        }
        
        public static string GeneralNeutral {
            get {
                return ResourceManager.GetString("GeneralNeutral");
            }
        }
        
        public static string GeneralNeutralANC {
            get {
                return ResourceManager.GetString("GeneralNeutralANC");
            }
        }
        
        public static string GeneralNews {
            get {
                return ResourceManager.GetString("GeneralNews");
            }
        }
        
        public static string GeneralNewSoftwareAvailable {
            get {
                return ResourceManager.GetString("GeneralNewSoftwareAvailable");
            }
        }
        
        public static string GeneralNewSoftwareAvailableCase {
            get {
                return ResourceManager.GetString("GeneralNewSoftwareAvailableCase");
            }
        }
        
        public static string GeneralNewSoftwareDownloading {
            get {
                return ResourceManager.GetString("GeneralNewSoftwareDownloading");
            }
        }
        
        public static string GeneralNext {
            get {
                return ResourceManager.GetString("GeneralNext");
            }
        }
        
        public static string GeneralNextPrevious {
            get {
                return ResourceManager.GetString("GeneralNextPrevious");
            }
        }
        
        public static string GeneralNo {
            get {
                return ResourceManager.GetString("GeneralNo");
            }
        }
        
        public static string GeneralNoAudio {
            get {
                return ResourceManager.GetString("GeneralNoAudio");
            }
        }
        
        public static string GeneralNoCaseFound {
            get {
                return ResourceManager.GetString("GeneralNoCaseFound");
            }
        }
        
        public static string GeneralNoConnections {
            get {
                return ResourceManager.GetString("GeneralNoConnections");
            }
        }
        
        public static string GeneralNoIndicator {
            get {
                return ResourceManager.GetString("GeneralNoIndicator");
            }
        }
        
        public static string GeneralNoiseCancellation {
            get {
                return ResourceManager.GetString("GeneralNoiseCancellation");
            }
        }
        
        public static string GeneralNonCustomisable {
            get {
                return ResourceManager.GetString("GeneralNonCustomisable");
            }
        }
        
        public static string GeneralNone {
            get {
                return ResourceManager.GetString("GeneralNone");
            }
        }
        
        public static string GeneralNormal {
            get {
                return ResourceManager.GetString("GeneralNormal");
            }
        }
        
        public static string GeneralNoSource {
            get {
                return ResourceManager.GetString("GeneralNoSource");
            }
        }
        
        public static string GeneralNoStationsAddedYet {
            get {
                return ResourceManager.GetString("GeneralNoStationsAddedYet");
            }
        }
        
        public static string GeneralNotAPeer {
            get {
                return ResourceManager.GetString("GeneralNotAPeer");
            }
        }
        
        public static string GeneralNotAvailable {
            get {
                return ResourceManager.GetString("GeneralNotAvailable");
            }
        }
        
        public static string GeneralNotConnected {
            get {
                return ResourceManager.GetString("GeneralNotConnected");
            }
        }
        
        public static string GeneralNothing {
            get {
                return ResourceManager.GetString("GeneralNothing");
            }
        }
        
        public static string GeneralNothingToShow {
            get {
                return ResourceManager.GetString("GeneralNothingToShow");
            }
        }
        
        public static string GeneralNotIncluded {
            get {
                return ResourceManager.GetString("GeneralNotIncluded");
            }
        }
        
        public static string GeneralNotInPairingMode {
            get {
                return ResourceManager.GetString("GeneralNotInPairingMode");
            }
        }
        
        public static string GeneralNotInPairingModeDescription {
            get {
                return ResourceManager.GetString("GeneralNotInPairingModeDescription");
            }
        }
        
        public static string GeneralNotNow {
            get {
                return ResourceManager.GetString("GeneralNotNow");
            }
        }
        
        public static string GeneralNoTonesOnlyVoicePrompts {
            get {
                return ResourceManager.GetString("GeneralNoTonesOnlyVoicePrompts");
            }
        }
        
        public static string GeneralNotReachable {
            get {
                return ResourceManager.GetString("GeneralNotReachable");
            }
        }
        
        public static string GeneralNoUpdateDetected {
            get {
                return ResourceManager.GetString("GeneralNoUpdateDetected");
            }
        }
        
        public static string GeneralOff {
            get {
                return ResourceManager.GetString("GeneralOff");
            }
        }
        
        public static string GeneralOffline {
            get {
                return ResourceManager.GetString("GeneralOffline");
            }
        }
        
        public static string GeneralOfflineDevices {
            get {
                return ResourceManager.GetString("GeneralOfflineDevices");
            }
        }
        
        public static string GeneralOkay {
            get {
                return ResourceManager.GetString("GeneralOkay");
            }
        }
        
        public static string GeneralOn {
            get {
                return ResourceManager.GetString("GeneralOn");
            }
        }
        
        public static string GeneralOpenPlaceholderText {
            get {
                return ResourceManager.GetString("GeneralOpenPlaceholderText");
            }
        }
        
        public static string GeneralOptical {
            get {
                return ResourceManager.GetString("GeneralOptical");
            }
        }
        
        public static string GeneralOptimizing {
            get {
                return ResourceManager.GetString("GeneralOptimizing");
            }
        }
        
        public static string GeneralOther {
            get {
                return ResourceManager.GetString("GeneralOther");
            }
        }
        
        public static string GeneralOtherSettings {
            get {
                return ResourceManager.GetString("GeneralOtherSettings");
            }
        }
        
        public static string GeneralOutputSignal {
            get {
                return ResourceManager.GetString("GeneralOutputSignal");
            }
        }
        
        public static string GeneralOwner {
            get {
                return ResourceManager.GetString("GeneralOwner");
            }
        }
        
        public static string GeneralOwnVoiceANC {
            get {
                return ResourceManager.GetString("GeneralOwnVoiceANC");
            }
        }
        
        public static string GeneralPair {
            get {
                return ResourceManager.GetString("GeneralPair");
            }
        }
        
        public static string GeneralPairBeoreomote {
            get {
                return ResourceManager.GetString("GeneralPairBeoreomote");
            }
        }
        
        public static string GeneralPairing {
            get {
                return ResourceManager.GetString("GeneralPairing");
            }
        }
        
        public static string GeneralPairingLeftAndRightEarbudDotDotDot {
            get {
                return ResourceManager.GetString("GeneralPairingLeftAndRightEarbudDotDotDot");
            }
        }
        
        public static string GeneralPairingWithCase {
            get {
                return ResourceManager.GetString("GeneralPairingWithCase");
            }
        }
        
        public static string GeneralPairNewDevice {
            get {
                return ResourceManager.GetString("GeneralPairNewDevice");
            }
        }
        
        public static string GeneralPalmCover {
            get {
                return ResourceManager.GetString("GeneralPalmCover");
            }
        }
        
        public static string GeneralPayment {
            get {
                return ResourceManager.GetString("GeneralPayment");
            }
        }
        
        public static string GeneralPeripheral {
            get {
                return ResourceManager.GetString("GeneralPeripheral");
            }
        }
        
        public static string GeneralPhone {
            get {
                return ResourceManager.GetString("GeneralPhone");
            }
        }
        
        public static string GeneralPhoneDetails {
            get {
                return ResourceManager.GetString("GeneralPhoneDetails");
            }
        }
        
        public static string GeneralPhoneSoftwareVersion {
            get {
                return ResourceManager.GetString("GeneralPhoneSoftwareVersion");
            }
        }
        
        public static string GeneralPlaceEarbudsInCase {
            get {
                return ResourceManager.GetString("GeneralPlaceEarbudsInCase");
            }
        }
        
        public static string GeneralPlayback {
            get {
                return ResourceManager.GetString("GeneralPlayback");
            }
        }
        
        public static string GeneralPlaylist {
            get {
                return ResourceManager.GetString("GeneralPlaylist");
            }
        }
        
        public static string GeneralPlaylistDeleted {
            get {
                return ResourceManager.GetString("GeneralPlaylistDeleted");
            }
        }
        
        public static string GeneralPlaylistDescription {
            get {
                return ResourceManager.GetString("GeneralPlaylistDescription");
            }
        }
        
        public static string GeneralPlayPause {
            get {
                return ResourceManager.GetString("GeneralPlayPause");
            }
        }
        
        public static string GeneralPlaySlashPause {
            get {
                return ResourceManager.GetString("GeneralPlaySlashPause");
            }
        }
        
        public static string GeneralPleaseTryAgain {
            get {
                return ResourceManager.GetString("GeneralPleaseTryAgain");
            }
        }
        
        public static string GeneralPosition {
            get {
                return ResourceManager.GetString("GeneralPosition");
            }
        }
        
        public static string GeneralPowerOff {
            get {
                return ResourceManager.GetString("GeneralPowerOff");
            }
        }
        
        public static string GeneralPowerOffAfter {
            get {
                return ResourceManager.GetString("GeneralPowerOffAfter");
            }
        }
        
        public static string GeneralPowerOn {
            get {
                return ResourceManager.GetString("GeneralPowerOn");
            }
        }
        
        public static string GeneralPreparing {
            get {
                return ResourceManager.GetString("GeneralPreparing");
            }
        }
        
        public static string GeneralPreparingSpeakers {
            get {
                return ResourceManager.GetString("GeneralPreparingSpeakers");
            }
        }
        
        public static string GeneralPressLongVery {
            get {
                return ResourceManager.GetString("GeneralPressLongVery");
            }
        }
        
        public static string GeneralPrevious {
            get {
                return ResourceManager.GetString("GeneralPrevious");
            }
        }
        
        public static string GeneralPrimary {
            get {
                return ResourceManager.GetString("GeneralPrimary");
            }
        }
        
        public static string GeneralPrimarySpeaker {
            get {
                return ResourceManager.GetString("GeneralPrimarySpeaker");
            }
        }
        
        public static string GeneralProceed {
            get {
                return ResourceManager.GetString("GeneralProceed");
            }
        }
        
        public static string GeneralProcessing {
            get {
                return ResourceManager.GetString("GeneralProcessing");
            }
        }
        
        public static string GeneralProcessingWithoutDots {
            get {
                return ResourceManager.GetString("GeneralProcessingWithoutDots");
            }
        }
        
        public static string GeneralProduct {
            get {
                return ResourceManager.GetString("GeneralProduct");
            }
        }
        
        public static string GeneralProductNotAvailable {
            get {
                return ResourceManager.GetString("GeneralProductNotAvailable");
            }
        }
        
        public static string GeneralProductNotSupported {
            get {
                return ResourceManager.GetString("GeneralProductNotSupported");
            }
        }
        
        public static string GeneralProducts {
            get {
                return ResourceManager.GetString("GeneralProducts");
            }
        }
        
        public static string GeneralProfile {
            get {
                return ResourceManager.GetString("GeneralProfile");
            }
        }
        
        public static string GeneralPUCControls {
            get {
                return ResourceManager.GetString("GeneralPUCControls");
            }
        }
        
        public static string GeneralPutAllInStandby {
            get {
                return ResourceManager.GetString("GeneralPutAllInStandby");
            }
        }
        
        public static string GeneralQuickListen {
            get {
                return ResourceManager.GetString("GeneralQuickListen");
            }
        }
        
        public static string GeneralQuickListenDescriptionCall {
            get {
                return ResourceManager.GetString("GeneralQuickListenDescriptionCall");
            }
        }
        
        public static string GeneralQuickListenDescriptionMusic {
            get {
                return ResourceManager.GetString("GeneralQuickListenDescriptionMusic");
            }
        }
        
        public static string GeneralRadio {
            get {
                return ResourceManager.GetString("GeneralRadio");
            }
        }
        
        public static string GeneralReadMore {
            get {
                return ResourceManager.GetString("GeneralReadMore");
            }
        }
        
        public static string GeneralReadMoreLink {
            get {
                return ResourceManager.GetString("GeneralReadMoreLink");
            }
        }
        
        public static string GeneralRear {
            get {
                return ResourceManager.GetString("GeneralRear");
            }
        }
        
        public static string GeneralReason {
            get {
                return ResourceManager.GetString("GeneralReason");
            }
        }
        
        public static string GeneralRecommendedParanthesis {
            get {
                return ResourceManager.GetString("GeneralRecommendedParanthesis");
            }
        }
        
        public static string GeneralRedeem {
            get {
                return ResourceManager.GetString("GeneralRedeem");
            }
        }
        
        public static string GeneralRegistation {
            get {
                return ResourceManager.GetString("GeneralRegistation");
            }
        }
        
        public static string GeneralRegisteringWithCloud {
            get {
                return ResourceManager.GetString("GeneralRegisteringWithCloud");
            }
        }
        
        public static string GeneralReload {
            get {
                return ResourceManager.GetString("GeneralReload");
            }
        }
        
        public static string GeneralRemove {
            get {
                return ResourceManager.GetString("GeneralRemove");
            }
        }
        
        public static string GeneralRemoveXXX_ProductName {
            get {
                return ResourceManager.GetString("GeneralRemoveXXX_ProductName");
            }
        }
        
        public static string GeneralRename {
            get {
                return ResourceManager.GetString("GeneralRename");
            }
        }
        
        public static string GeneralReorder {
            get {
                return ResourceManager.GetString("GeneralReorder");
            }
        }
        
        public static string GeneralReplaceEarbud {
            get {
                return ResourceManager.GetString("GeneralReplaceEarbud");
            }
        }
        
        public static string GeneralReportHasBeenSent {
            get {
                return ResourceManager.GetString("GeneralReportHasBeenSent");
            }
        }
        
        public static string GeneralRequiredPlaceholder {
            get {
                return ResourceManager.GetString("GeneralRequiredPlaceholder");
            }
        }
        
        public static string GeneralRequiresSoftwareUpdate {
            get {
                return ResourceManager.GetString("GeneralRequiresSoftwareUpdate");
            }
        }
        
        public static string GeneralReSendEmail {
            get {
                return ResourceManager.GetString("GeneralReSendEmail");
            }
        }
        
        public static string GeneralResetAll {
            get {
                return ResourceManager.GetString("GeneralResetAll");
            }
        }
        
        public static string GeneralResetSuccessful {
            get {
                return ResourceManager.GetString("GeneralResetSuccessful");
            }
        }
        
        public static string GeneralResetToRalvinexDefault {
            get {
                return ResourceManager.GetString("GeneralResetToRalvinexDefault");
            }
        }
        
        public static string GeneralRestart {
            get {
                return ResourceManager.GetString("GeneralRestart");
            }
        }
        
        public static string GeneralRestartNow {
            get {
                return ResourceManager.GetString("GeneralRestartNow");
            }
        }
        
        public static string GeneralRestartToComplete {
            get {
                return ResourceManager.GetString("GeneralRestartToComplete");
            }
        }
        
        public static string GeneralRetry {
            get {
                return ResourceManager.GetString("GeneralRetry");
            }
        }
        
        public static string GeneralRevoke {
            get {
                return ResourceManager.GetString("GeneralRevoke");
            }
        }
        
        public static string GeneralRight {
            get {
                return ResourceManager.GetString("GeneralRight");
            }
        }
        
        public static string GeneralRightButton {
            get {
                return ResourceManager.GetString("GeneralRightButton");
            }
        }
        
        public static string GeneralRightForcePress {
            get {
                return ResourceManager.GetString("GeneralRightForcePress");
            }
        }
        
        public static string GeneralRightRotationLimitFloorstand {
            get {
                return ResourceManager.GetString("GeneralRightRotationLimitFloorstand");
            }
        }
        
        public static string GeneralRightRotationLimitFloorstandInfo {
            get {
                return ResourceManager.GetString("GeneralRightRotationLimitFloorstandInfo");
            }
        }
        
        public static string GeneralRightRotationLimitWallmountInfo {
            get {
                return ResourceManager.GetString("GeneralRightRotationLimitWallmountInfo");
            }
        }
    }
}

#pragma warning restore 1591
