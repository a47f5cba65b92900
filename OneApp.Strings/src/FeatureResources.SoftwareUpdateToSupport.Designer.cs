namespace OneApp.Strings {
    /// <summary>
    ///   A strongly-typed resource class, for looking up localized strings, etc.
    /// </summary>
    public static partial class FeatureResources {
        
        public static string SoftwareUpdateLabel {
            get {
                return ResourceManager.GetString("SoftwareUpdateLabel");
            }
        }
        
        public static string SoftwareUpdateLabelInfo {
            get {
                return ResourceManager.GetString("SoftwareUpdateLabelInfo");
            }
        }
        
        public static string SoftwareUpdateLongTimeInfo {
            get {
                return ResourceManager.GetString("SoftwareUpdateLongTimeInfo");
            }
        }
        
        public static string SoftwareUpdateMissingRequirementCaseBatteryTooLow {
            get {
                return ResourceManager.GetString("SoftwareUpdateMissingRequirementCaseBatteryTooLow");
            }
        }
        
        public static string SoftwareUpdateMissingRequirementEarbudsNotCharging {
            get {
                return ResourceManager.GetString("SoftwareUpdateMissingRequirementEarbudsNotCharging");
            }
        }
        
        public static string SoftwareUpdateMissingRequirementFailedGettingSoftwareInfo {
            get {
                return ResourceManager.GetString("SoftwareUpdateMissingRequirementFailedGettingSoftwareInfo");
            }
        }
        
        public static string SoftwareUpdateMissingRequirementOnlyOneEarbudConnected {
            get {
                return ResourceManager.GetString("SoftwareUpdateMissingRequirementOnlyOneEarbudConnected");
            }
        }
        
        public static string SoftwareUpdateMissingRequirementProductBatteryTooLow {
            get {
                return ResourceManager.GetString("SoftwareUpdateMissingRequirementProductBatteryTooLow");
            }
        }
        
        public static string SoftwareUpdateMissingRequirementWifiProductIsNotReachable {
            get {
                return ResourceManager.GetString("SoftwareUpdateMissingRequirementWifiProductIsNotReachable");
            }
        }
        
        public static string SoftwareUpdateMissingRequirementWifiProductIsNotReachableGuide {
            get {
                return ResourceManager.GetString("SoftwareUpdateMissingRequirementWifiProductIsNotReachableGuide");
            }
        }
        
        public static string SoftwareUpdateNews {
            get {
                return ResourceManager.GetString("SoftwareUpdateNews");
            }
        }
        
        public static string SoftwareUpdatePreEx1PutInCase {
            get {
                return ResourceManager.GetString("SoftwareUpdatePreEx1PutInCase");
            }
        }
        
        public static string SoftwareUpdatePreEx2OpenCloseLid {
            get {
                return ResourceManager.GetString("SoftwareUpdatePreEx2OpenCloseLid");
            }
        }
        
        public static string SoftwareUpdatePreEx3Start {
            get {
                return ResourceManager.GetString("SoftwareUpdatePreEx3Start");
            }
        }
        
        public static string SoftwareUpdatePreEx4LeaveInCase {
            get {
                return ResourceManager.GetString("SoftwareUpdatePreEx4LeaveInCase");
            }
        }
        
        public static string SoftwareUpdatePreEx5AfterUpdate {
            get {
                return ResourceManager.GetString("SoftwareUpdatePreEx5AfterUpdate");
            }
        }
        
        public static string SoftwareUpdatsolleDexIsNotReachableWarning {
            get {
                return ResourceManager.GetString("SoftwareUpdatsolleDexIsNotReachableWarning");
            }
        }
        
        public static string SoftwareUpdateRequirementBatteryLevelTooLowWithPercentageParameter {
            get {
                return ResourceManager.GetString("SoftwareUpdateRequirementBatteryLevelTooLowWithPercentageParameter");
            }
        }
        
        public static string SoftwareUpdateRequirementIsStereoPaired {
            get {
                return ResourceManager.GetString("SoftwareUpdateRequirementIsStereoPaired");
            }
        }
        
        public static string SoftwareUpdateRequirementLineInCableConnected {
            get {
                return ResourceManager.GetString("SoftwareUpdateRequirementLineInCableConnected");
            }
        }
        
        public static string SoftwareUpdateRequirementMissingVersionOnProduct {
            get {
                return ResourceManager.GetString("SoftwareUpdateRequirementMissingVersionOnProduct");
            }
        }
        
        public static string SoftwareUpdateRequirementNoNetworkAvailable {
            get {
                return ResourceManager.GetString("SoftwareUpdateRequirementNoNetworkAvailable");
            }
        }
        
        public static string SoftwareUpdateRequirementNoProduct {
            get {
                return ResourceManager.GetString("SoftwareUpdateRequirementNoProduct");
            }
        }
        
        public static string SoftwareUpdateRequirementProductIsNotConnected {
            get {
                return ResourceManager.GetString("SoftwareUpdateRequirementProductIsNotConnected");
            }
        }
        
        public static string SoftwareUpdateRequirementUSBCCableConnected {
            get {
                return ResourceManager.GetString("SoftwareUpdateRequirementUSBCCableConnected");
            }
        }
        
        public static string SoftwareUpdateRequirementXboxMode {
            get {
                return ResourceManager.GetString("SoftwareUpdateRequirementXboxMode");
            }
        }
        
        public static string SoftwareUpdateSoftware {
            get {
                return ResourceManager.GetString("SoftwareUpdateSoftware");
            }
        }
        
        public static string SoftwareUpdateTheLastBigOneProcent {
            get {
                return ResourceManager.GetString("SoftwareUpdateTheLastBigOneProcent");
            }
        }
        
        public static string SoftwareUpdateTransferringUpdate {
            get {
                return ResourceManager.GetString("SoftwareUpdateTransferringUpdate");
            }
        }
        
        public static string SoftwareUpdateTransferringUpdateEstimatedTime {
            get {
                return ResourceManager.GetString("SoftwareUpdateTransferringUpdateEstimatedTime");
            }
        }
        
        public static string SoftwareUpdateTransferringUpdateEstimatedTimeInitial {
            get {
                return ResourceManager.GetString("SoftwareUpdateTransferringUpdateEstimatedTimeInitial");
            }
        }
        
        public static string SoftwareUpdateTransferringUpdateEstimatedTimeNone {
            get {
                return ResourceManager.GetString("SoftwareUpdateTransferringUpdateEstimatedTimeNone");
            }
        }
        
        public static string SoftwareUpdateTransferringUpdateEstimatedTimeOne {
            get {
                return ResourceManager.GetString("SoftwareUpdateTransferringUpdateEstimatedTimeOne");
            }
        }
        
        public static string SoftwareUpdateUnableToReadVersion {
            get {
                return ResourceManager.GetString("SoftwareUpdateUnableToReadVersion");
            }
        }
        
        public static string SoftwareUpdateWiredWarning {
            get {
                return ResourceManager.GetString("SoftwareUpdateWiredWarning");
            }
        }
        
        public static string SoftwareUpdateWiredXboxWarning {
            get {
                return ResourceManager.GetString("SoftwareUpdateWiredXboxWarning");
            }
        }
        
        public static string SoftwareUpToDate {
            get {
                return ResourceManager.GetString("SoftwareUpToDate");
            }
        }
        
        public static string SoftwareVersion {
            get {
                return ResourceManager.GetString("SoftwareVersion");
            }
        }
        
        public static string SoftwareVersionReleaseNotesVersion {
            get {
                return ResourceManager.GetString("SoftwareVersionReleaseNotesVersion");
            }
        }
        
        public static string SoftwareWhatIsNew {
            get {
                return ResourceManager.GetString("SoftwareWhatIsNew");
            }
        }
        
        public static string SomeoneUsingYourSpeakerBody {
            get {
                return ResourceManager.GetString("SomeoneUsingYourSpeakerBody");
            }
        }
        
        public static string SomeoneUsingYourSpeakerTitle {
            get {
                return ResourceManager.GetString("SomeoneUsingYourSpeakerTitle");
            }
        }
        
        public static string SoundDirectivityInSetupHelp1 {
            get {
                return ResourceManager.GetString("SoundDirectivityInSetupHelp1");
            }
        }
        
        public static string SoundDirectivityInSetupHelp2 {
            get {
                return ResourceManager.GetString("SoundDirectivityInSetupHelp2");
            }
        }
        
        public static string SoundDirectivityInSetupHelp3 {
            get {
                return ResourceManager.GetString("SoundDirectivityInSetupHelp3");
            }
        }
        
        public static string SoundDirectivityInSetupTitle {
            get {
                return ResourceManager.GetString("SoundDirectivityInSetupTitle");
            }
        }
        
        public static string SoundInfoLabel {
            get {
                return ResourceManager.GetString("SoundInfoLabel");
            }
        }
        
        public static string SoundModeBandOnTheWallDescription {
            get {
                return ResourceManager.GetString("SoundModeBandOnTheWallDescription");
            }
        }
        
        public static string SoundModeFollowingDescription {
            get {
                return ResourceManager.GetString("SoundModeFollowingDescription");
            }
        }
        
        public static string SoundModesDescriptionHeader {
            get {
                return ResourceManager.GetString("SoundModesDescriptionHeader");
            }
        }
        
        public static string SoundModeStereoDescription {
            get {
                return ResourceManager.GetString("SoundModeStereoDescription");
            }
        }
        
        public static string SourceDependentSoundSettings {
            get {
                return ResourceManager.GetString("SourceDependentSoundSettings");
            }
        }
        
        public static string SourceErrorUnabkeToGetMessage {
            get {
                return ResourceManager.GetString("SourceErrorUnabkeToGetMessage");
            }
        }
        
        public static string SourceGain {
            get {
                return ResourceManager.GetString("SourceGain");
            }
        }
        
        public static string SourceMapperMusic {
            get {
                return ResourceManager.GetString("SourceMapperMusic");
            }
        }
        
        public static string SourceMapperNetradio {
            get {
                return ResourceManager.GetString("SourceMapperNetradio");
            }
        }
        
        public static string SourceMapperOther {
            get {
                return ResourceManager.GetString("SourceMapperOther");
            }
        }
        
        public static string SourceMapperSoundbar {
            get {
                return ResourceManager.GetString("SourceMapperSoundbar");
            }
        }
        
        public static string SourceMapperTVHdmiInputs {
            get {
                return ResourceManager.GetString("SourceMapperTVHdmiInputs");
            }
        }
        
        public static string SourceMapperTVSources {
            get {
                return ResourceManager.GetString("SourceMapperTVSources");
            }
        }
        
        public static string SourcesCEC {
            get {
                return ResourceManager.GetString("SourcesCEC");
            }
        }
        
        public static string SourcesDeepColour {
            get {
                return ResourceManager.GetString("SourcesDeepColour");
            }
        }
        
        public static string SourcesEditDescription {
            get {
                return ResourceManager.GetString("SourcesEditDescription");
            }
        }
        
        public static string SourcesEditTitle {
            get {
                return ResourceManager.GetString("SourcesEditTitle");
            }
        }
        
        public static string SourcesLabel {
            get {
                return ResourceManager.GetString("SourcesLabel");
            }
        }
        
        public static string SourcesLineIn {
            get {
                return ResourceManager.GetString("SourcesLineIn");
            }
        }
        
        public static string SourcesOptical {
            get {
                return ResourceManager.GetString("SourcesOptical");
            }
        }
        
        public static string SourcesResetText {
            get {
                return ResourceManager.GetString("SourcesResetText");
            }
        }
        
        public static string SpatialAudioForCallsDescription {
            get {
                return ResourceManager.GetString("SpatialAudioForCallsDescription");
            }
        }
        
        public static string SpatialAudioInfoPageAppsHeader {
            get {
                return ResourceManager.GetString("SpatialAudioInfoPageAppsHeader");
            }
        }
        
        public static string SpatialAudioInfoPageBodyDescription {
            get {
                return ResourceManager.GetString("SpatialAudioInfoPageBodyDescription");
            }
        }
        
        public static string SpatialAudioInfoPageHeadTrackingDescription {
            get {
                return ResourceManager.GetString("SpatialAudioInfoPageHeadTrackingDescription");
            }
        }
        
        public static string SpatialAudioInfoPageImmersiveDescription {
            get {
                return ResourceManager.GetString("SpatialAudioInfoPageImmersiveDescription");
            }
        }
        
        public static string SpatialAudioInfoPageVirtualiseDescription {
            get {
                return ResourceManager.GetString("SpatialAudioInfoPageVirtualiseDescription");
            }
        }
        
        public static string SpatialAudioVirtualisePopupBodyText {
            get {
                return ResourceManager.GetString("SpatialAudioVirtualisePopupBodyText");
            }
        }
        
        public static string SpatialAudioVirtualisePopupTitle {
            get {
                return ResourceManager.GetString("SpatialAudioVirtualisePopupTitle");
            }
        }
        
        public static string SpatialEnhancement {
            get {
                return ResourceManager.GetString("SpatialEnhancement");
            }
        }
        
        public static string SpatialEnhancementDescription {
            get {
                return ResourceManager.GetString("SpatialEnhancementDescription");
            }
        }
        
        public static string SpeakerDistance {
            get {
                return ResourceManager.GetString("SpeakerDistance");
            }
        }
        
        public static string SpeakerFavoriteAssignerNotificationFailed {
            get {
                return ResourceManager.GetString("SpeakerFavoriteAssignerNotificationFailed");
            }
        }
        
        public static string SpeakerFavoriteAssignerNotificationSuccess {
            get {
                return ResourceManager.GetString("SpeakerFavoriteAssignerNotificationSuccess");
            }
        }
        
        public static string SpeakerLatencyDescription {
            get {
                return ResourceManager.GetString("SpeakerLatencyDescription");
            }
        }
        
        public static string SpeakerLatencyMeta {
            get {
                return ResourceManager.GetString("SpeakerLatencyMeta");
            }
        }
        
        public static string SpeakerLinkErrorLabel {
            get {
                return ResourceManager.GetString("SpeakerLinkErrorLabel");
            }
        }
        
        public static string SpeakerLinkErrorStereoTitle {
            get {
                return ResourceManager.GetString("SpeakerLinkErrorStereoTitle");
            }
        }
        
        public static string SpeakerLinkSecondaryLostLabel {
            get {
                return ResourceManager.GetString("SpeakerLinkSecondaryLostLabel");
            }
        }
        
        public static string SpeakerNotAvailableOnNetwork {
            get {
                return ResourceManager.GetString("SpeakerNotAvailableOnNetwork");
            }
        }
        
        public static string SpeakerPositionChooseFittingBody {
            get {
                return ResourceManager.GetString("SpeakerPositionChooseFittingBody");
            }
        }
        
        public static string SpeakerPositionChooseFittingHeader {
            get {
                return ResourceManager.GetString("SpeakerPositionChooseFittingHeader");
            }
        }
        
        public static string SpeakerPositionLabelBody {
            get {
                return ResourceManager.GetString("SpeakerPositionLabelBody");
            }
        }
        
        public static string SpeakerPositionLabelHeader {
            get {
                return ResourceManager.GetString("SpeakerPositionLabelHeader");
            }
        }
        
        public static string SpeakerPositionProgressMessage {
            get {
                return ResourceManager.GetString("SpeakerPositionProgressMessage");
            }
        }
        
        public static string SpeakerPositionsNoPositionsAvailableBody {
            get {
                return ResourceManager.GetString("SpeakerPositionsNoPositionsAvailableBody");
            }
        }
        
        public static string SpeakerPositionsNoPositionsAvailableTitle {
            get {
                return ResourceManager.GetString("SpeakerPositionsNoPositionsAvailableTitle");
            }
        }
        
        public static string SpeakerPresetTvNumberSubtitle {
            get {
                return ResourceManager.GetString("SpeakerPresetTvNumberSubtitle");
            }
        }
        
        public static string SpeakerRoles {
            get {
                return ResourceManager.GetString("SpeakerRoles");
            }
        }
        
        public static string Speakers {
            get {
                return ResourceManager.GetString("Speakers");
            }
        }
        
        public static string SpotifyButtonText {
            get {
                return ResourceManager.GetString("SpotifyButtonText");
            }
        }
        
        public static string SpotifyOpenAppText {
            get {
                return ResourceManager.GetString("SpotifyOpenAppText");
            }
        }
        
        public static string SpotifyWelcomeHeadingText {
            get {
                return ResourceManager.GetString("SpotifyWelcomeHeadingText");
            }
        }
        
        public static string StandardNearTapDescription {
            get {
                return ResourceManager.GetString("StandardNearTapDescription");
            }
        }
        
        public static string Standby {
            get {
                return ResourceManager.GetString("Standby");
            }
        }
        
        public static string StandByDescriptionLabel {
            get {
                return ResourceManager.GetString("StandByDescriptionLabel");
            }
        }
        
        public static string StandbyPositionDescription {
            get {
                return ResourceManager.GetString("StandbyPositionDescription");
            }
        }
        
        public static string StandbyPositionDescriptionWallmount {
            get {
                return ResourceManager.GetString("StandbyPositionDescriptionWallmount");
            }
        }
        
        public static string StandbyStandPositionHelpDescription {
            get {
                return ResourceManager.GetString("StandbyStandPositionHelpDescription");
            }
        }
        
        public static string StandCalibrateFloorStandInfo {
            get {
                return ResourceManager.GetString("StandCalibrateFloorStandInfo");
            }
        }
        
        public static string StandCalibrateFloorStandRotationInfo {
            get {
                return ResourceManager.GetString("StandCalibrateFloorStandRotationInfo");
            }
        }
        
        public static string StandCalibrateMountInfo {
            get {
                return ResourceManager.GetString("StandCalibrateMountInfo");
            }
        }
        
        public static string StandCalibrateMountRotationInfo {
            get {
                return ResourceManager.GetString("StandCalibrateMountRotationInfo");
            }
        }
        
        public static string StandMountPositionInfo {
            get {
                return ResourceManager.GetString("StandMountPositionInfo");
            }
        }
        
        public static string StandMovingToCenter {
            get {
                return ResourceManager.GetString("StandMovingToCenter");
            }
        }
        
        public static string StandMovingToListeningPosition {
            get {
                return ResourceManager.GetString("StandMovingToListeningPosition");
            }
        }
        
        public static string StandMovingToWall {
            get {
                return ResourceManager.GetString("StandMovingToWall");
            }
        }
        
        public static string StandPositionHelpDescription {
            get {
                return ResourceManager.GetString("StandPositionHelpDescription");
            }
        }
        
        public static string StandPositionInfoText {
            get {
                return ResourceManager.GetString("StandPositionInfoText");
            }
        }
        
        public static string StartBluetoothPairingDescription {
            get {
                return ResourceManager.GetString("StartBluetoothPairingDescription");
            }
        }
        
        public static string StartBluetoothPairingTitle {
            get {
                return ResourceManager.GetString("StartBluetoothPairingTitle");
            }
        }
        
        public static string StartFreeTidalTrialButton {
            get {
                return ResourceManager.GetString("StartFreeTidalTrialButton");
            }
        }
        
        public static string StereoPairErrorNoPeersBodyLabel {
            get {
                return ResourceManager.GetString("StereoPairErrorNoPeersBodyLabel");
            }
        }
        
        public static string StereoPairErrorNoPeersHeaderLabel {
            get {
                return ResourceManager.GetString("StereoPairErrorNoPeersHeaderLabel");
            }
        }
        
        public static string StereoPairingCompatiblsolleDexsTitle {
            get {
                return ResourceManager.GetString("StereoPairingCompatiblsolleDexsTitle");
            }
        }
        
        public static string StereoPairingCouldNotConnectText {
            get {
                return ResourceManager.GetString("StereoPairingCouldNotConnectText");
            }
        }
        
        public static string StereoPairingDescriptionText {
            get {
                return ResourceManager.GetString("StereoPairingDescriptionText");
            }
        }
        
        public static string StereoPairingFailedErrorTitle {
            get {
                return ResourceManager.GetString("StereoPairingFailedErrorTitle");
            }
        }
        
        public static string StereoPairingFailedGeneric {
            get {
                return ResourceManager.GetString("StereoPairingFailedGeneric");
            }
        }
        
        public static string StereoPairingFailedNoSecondaries {
            get {
                return ResourceManager.GetString("StereoPairingFailedNoSecondaries");
            }
        }
        
        public static string StereoPairingFailedPairingTitle {
            get {
                return ResourceManager.GetString("StereoPairingFailedPairingTitle");
            }
        }
        
        public static string StereoPairingFoldoutInfo {
            get {
                return ResourceManager.GetString("StereoPairingFoldoutInfo");
            }
        }
        
        public static string StereoPairingFoldoutTitle {
            get {
                return ResourceManager.GetString("StereoPairingFoldoutTitle");
            }
        }
        
        public static string StereoPairingGuidanceText {
            get {
                return ResourceManager.GetString("StereoPairingGuidanceText");
            }
        }
        
        public static string StereoPairingLookingForProductsSubTitle {
            get {
                return ResourceManager.GetString("StereoPairingLookingForProductsSubTitle");
            }
        }
        
        public static string StereoPairingLookingForProductsTitle {
            get {
                return ResourceManager.GetString("StereoPairingLookingForProductsTitle");
            }
        }
        
        public static string StereoPairingNoCompatiblsolleDexText {
            get {
                return ResourceManager.GetString("StereoPairingNoCompatiblsolleDexText");
            }
        }
        
        public static string StereoPairingNotSelectedExplanationLabel {
            get {
                return ResourceManager.GetString("StereoPairingNotSelectedExplanationLabel");
            }
        }
        
        public static string StereoPairingPairedProductsSmallTitle {
            get {
                return ResourceManager.GetString("StereoPairingPairedProductsSmallTitle");
            }
        }
        
        public static string StereoPairingPairingProducts {
            get {
                return ResourceManager.GetString("StereoPairingPairingProducts");
            }
        }
        
        public static string StereoPairingPlaySoundLabel {
            get {
                return ResourceManager.GetString("StereoPairingPlaySoundLabel");
            }
        }
        
        public static string StereoPairingProductAlreadyInAGroupLabel {
            get {
                return ResourceManager.GetString("StereoPairingProductAlreadyInAGroupLabel");
            }
        }
        
        public static string StereoPairingProductNotConnectedLabel {
            get {
                return ResourceManager.GetString("StereoPairingProductNotConnectedLabel");
            }
        }
        
        public static string StereoPairingSelectedExplanationLabel {
            get {
                return ResourceManager.GetString("StereoPairingSelectedExplanationLabel");
            }
        }
        
        public static string StereoPairingSoftwareMismatchLabel {
            get {
                return ResourceManager.GetString("StereoPairingSoftwareMismatchLabel");
            }
        }
        
        public static string StereoPairingStarted {
            get {
                return ResourceManager.GetString("StereoPairingStarted");
            }
        }
        
        public static string StereoPairingStereoDescriptionText {
            get {
                return ResourceManager.GetString("StereoPairingStereoDescriptionText");
            }
        }
        
        public static string StereoPairingStereoTitle {
            get {
                return ResourceManager.GetString("StereoPairingStereoTitle");
            }
        }
        
        public static string StereoPairingStopSoundLabel {
            get {
                return ResourceManager.GetString("StereoPairingStopSoundLabel");
            }
        }
        
        public static string StereoPairingSuccess {
            get {
                return ResourceManager.GetString("StereoPairingSuccess");
            }
        }
        
        public static string StereoPairingSyncTitle {
            get {
                return ResourceManager.GetString("StereoPairingSyncTitle");
            }
        }
        
        public static string StereoPairingThisSpeakerLabel {
            get {
                return ResourceManager.GetString("StereoPairingThisSpeakerLabel");
            }
        }
        
        public static string StereoPairingTitle {
            get {
                return ResourceManager.GetString("StereoPairingTitle");
            }
        }
        
        public static string StereoPairingUnpairDevices {
            get {
                return ResourceManager.GetString("StereoPairingUnpairDevices");
            }
        }
        
        public static string StereoPairingUnpairDevicesAcceptPopupText {
            get {
                return ResourceManager.GetString("StereoPairingUnpairDevicesAcceptPopupText");
            }
        }
        
        public static string StereoPairingUnpairDevicesPopupText {
            get {
                return ResourceManager.GetString("StereoPairingUnpairDevicesPopupText");
            }
        }
        
        public static string StereoPairIssuesInfoBullet1 {
            get {
                return ResourceManager.GetString("StereoPairIssuesInfoBullet1");
            }
        }
        
        public static string StereoPairIssuesInfoBullet2 {
            get {
                return ResourceManager.GetString("StereoPairIssuesInfoBullet2");
            }
        }
        
        public static string StereoPairIssuesInfoBullet3 {
            get {
                return ResourceManager.GetString("StereoPairIssuesInfoBullet3");
            }
        }
        
        public static string StereoPairIssuesInfoBullet4 {
            get {
                return ResourceManager.GetString("StereoPairIssuesInfoBullet4");
            }
        }
        
        public static string StereoPairIssuesInfoBullet5 {
            get {
                return ResourceManager.GetString("StereoPairIssuesInfoBullet5");
            }
        }
        
        public static string StereoPairIssuesInfoContactButton {
            get {
                return ResourceManager.GetString("StereoPairIssuesInfoContactButton");
            }
        }
        
        public static string StereoPairIssuesInfoContactSupport {
            get {
                return ResourceManager.GetString("StereoPairIssuesInfoContactSupport");
            }
        }
        
        public static string StereoPairIssuesInfoHeader {
            get {
                return ResourceManager.GetString("StereoPairIssuesInfoHeader");
            }
        }
        
        public static string StereoPairIssuesInfoPageTitle {
            get {
                return ResourceManager.GetString("StereoPairIssuesInfoPageTitle");
            }
        }
        
        public static string StereoPairIssuesNotificationText {
            get {
                return ResourceManager.GetString("StereoPairIssuesNotificationText");
            }
        }
        
        public static string StereoPairMozartBreakUpAlertDescription {
            get {
                return ResourceManager.GetString("StereoPairMozartBreakUpAlertDescription");
            }
        }
        
        public static string StereoPairMozartBreakUpAlertTitle {
            get {
                return ResourceManager.GetString("StereoPairMozartBreakUpAlertTitle");
            }
        }
        
        public static string StereoPairMozartBreakUpPairButtonTitle {
            get {
                return ResourceManager.GetString("StereoPairMozartBreakUpPairButtonTitle");
            }
        }
        
        public static string StereoPairMozartBreakUpPairSuccessful {
            get {
                return ResourceManager.GetString("StereoPairMozartBreakUpPairSuccessful");
            }
        }
        
        public static string StereoPairMozartBreakUpPairUnsuccessful {
            get {
                return ResourceManager.GetString("StereoPairMozartBreakUpPairUnsuccessful");
            }
        }
        
        public static string StereoPairMozartCreateStereoPairTitle {
            get {
                return ResourceManager.GetString("StereoPairMozartCreateStereoPairTitle");
            }
        }
        
        public static string StereoPairMozartDescriptionText {
            get {
                return ResourceManager.GetString("StereoPairMozartDescriptionText");
            }
        }
        
        public static string StereoPairMozartDescriptionWarningText {
            get {
                return ResourceManager.GetString("StereoPairMozartDescriptionWarningText");
            }
        }
        
        public static string StereoPairMozartHeaderTitle {
            get {
                return ResourceManager.GetString("StereoPairMozartHeaderTitle");
            }
        }
        
        public static string StereoPairMozartLeadSpeakerAdditionalExplanation {
            get {
                return ResourceManager.GetString("StereoPairMozartLeadSpeakerAdditionalExplanation");
            }
        }
        
        public static string StereoPairMozartLeadSpeakerExplanation {
            get {
                return ResourceManager.GetString("StereoPairMozartLeadSpeakerExplanation");
            }
        }
        
        public static string StereoPairMozartLeadSpeakerTitle {
            get {
                return ResourceManager.GetString("StereoPairMozartLeadSpeakerTitle");
            }
        }
        
        public static string StereoPairMozartPairErrorNaming {
            get {
                return ResourceManager.GetString("StereoPairMozartPairErrorNaming");
            }
        }
        
        public static string StereoPairMozartPairNamePlaceholderText {
            get {
                return ResourceManager.GetString("StereoPairMozartPairNamePlaceholderText");
            }
        }
        
        public static string StereoPairMozartSpeakersExplanation {
            get {
                return ResourceManager.GetString("StereoPairMozartSpeakersExplanation");
            }
        }
        
        public static string StereoPairMozartSpeakersLeftTitle {
            get {
                return ResourceManager.GetString("StereoPairMozartSpeakersLeftTitle");
            }
        }
        
        public static string StereoPairMozartSpeakersPrimaryExplanation {
            get {
                return ResourceManager.GetString("StereoPairMozartSpeakersPrimaryExplanation");
            }
        }
        
        public static string StereoPairMozartSpeakersRightTitle {
            get {
                return ResourceManager.GetString("StereoPairMozartSpeakersRightTitle");
            }
        }
        
        public static string StereoPairMozartSpeakersTitle {
            get {
                return ResourceManager.GetString("StereoPairMozartSpeakersTitle");
            }
        }
        
        public static string StereoPairMozartStartStereoPair {
            get {
                return ResourceManager.GetString("StereoPairMozartStartStereoPair");
            }
        }
        
        public static string StereoPairSettingsAudioQuality {
            get {
                return ResourceManager.GetString("StereoPairSettingsAudioQuality");
            }
        }
        
        public static string StereoPairSettingsEditPair {
            get {
                return ResourceManager.GetString("StereoPairSettingsEditPair");
            }
        }
        
        public static string StereoPairSettingsPairSettings {
            get {
                return ResourceManager.GetString("StereoPairSettingsPairSettings");
            }
        }
        
        public static string StereoPairSpeakerWithSecondaryPostfix {
            get {
                return ResourceManager.GetString("StereoPairSpeakerWithSecondaryPostfix");
            }
        }

        public static string StereoSynchronizingSuccess {
            get {
                return ResourceManager.GetString("StereoSynchronizingSuccess");
            }
        }
        
        public static string SteroePairingSpeakerNotAvailableLabel {
            get {
                return ResourceManager.GetString("SteroePairingSpeakerNotAvailableLabel");
            }
        }
        
        public static string StopNoise {
            get {
                return ResourceManager.GetString("StopNoise");
            }
        }
        
        public static string SubnetLabel {
            get {
                return ResourceManager.GetString("SubnetLabel");
            }
        }
        
        public static string SubscriptionNotificationNoActiveTidal {
            get {
                return ResourceManager.GetString("SubscriptionNotificationNoActiveTidal");
            }
        }
        
        public static string SubscriptionNotificationTidalRecommendationBody {
            get {
                return ResourceManager.GetString("SubscriptionNotificationTidalRecommendationBody");
            }
        }
        
        public static string SubscriptionNotificationTidalRecommendationTitle {
            get {
                return ResourceManager.GetString("SubscriptionNotificationTidalRecommendationTitle");
            }
        }
        
        public static string SuccessfullyDisconnectedCurrentSpotifyUser {
            get {
                return ResourceManager.GetString("SuccessfullyDisconnectedCurrentSpotifyUser");
            }
        }
        
        public static string SupportAccountControlSelectorViewButtonGiveControl {
            get {
                return ResourceManager.GetString("SupportAccountControlSelectorViewButtonGiveControl");
            }
        }
        
        public static string SupportAccountControlSelectorViewButtonGiveControlDescription {
            get {
                return ResourceManager.GetString("SupportAccountControlSelectorViewButtonGiveControlDescription");
            }
        }
        
        public static string SupportAccountControlSelectorViewButtonTakeControl {
            get {
                return ResourceManager.GetString("SupportAccountControlSelectorViewButtonTakeControl");
            }
        }
        
        public static string SupportAccountControlSelectorViewButtonTakeControlDescription {
            get {
                return ResourceManager.GetString("SupportAccountControlSelectorViewButtonTakeControlDescription");
            }
        }
        
        public static string SupportCategoryAccount {
            get {
                return ResourceManager.GetString("SupportCategoryAccount");
            }
        }
        
        public static string SupportCategoryHardwareInterface {
            get {
                return ResourceManager.GetString("SupportCategoryHardwareInterface");
            }
        }
        
        public static string SupportCategoryMultiroom {
            get {
                return ResourceManager.GetString("SupportCategoryMultiroom");
            }
        }
        
        public static string SupportCategoryNetwork {
            get {
                return ResourceManager.GetString("SupportCategoryNetwork");
            }
        }
        
        public static string SupportCategoryProductMusicServices {
            get {
                return ResourceManager.GetString("SupportCategoryProductMusicServices");
            }
        }
        
        public static string SupportCategoryProductOther {
            get {
                return ResourceManager.GetString("SupportCategoryProductOther");
            }
        }
        
        public static string SupportCategoryProductRequestForChanges {
            get {
                return ResourceManager.GetString("SupportCategoryProductRequestForChanges");
            }
        }
        
        public static string SupportCategoryProductSetup {
            get {
                return ResourceManager.GetString("SupportCategoryProductSetup");
            }
        }
        
        public static string SupportCategoryReportABug {
            get {
                return ResourceManager.GetString("SupportCategoryReportABug");
            }
        }
        
        public static string SupportCategorySelectorHeader {
            get {
                return ResourceManager.GetString("SupportCategorySelectorHeader");
            }
        }
        
        public static string SupportCategorySelectorTitle {
            get {
                return ResourceManager.GetString("SupportCategorySelectorTitle");
            }
        }
        
        public static string SupportCategorySound {
            get {
                return ResourceManager.GetString("SupportCategorySound");
            }
        }
    }
}
