namespace OneApp.Strings {
    /// <summary>
    ///   A strongly-typed resource class, for looking up localized strings, etc.
    /// </summary>
    public static partial class FeatureResources {
        /// <summary>
        ///   Localized string for ProductSetupSelectorSoundbars.
        /// </summary>
        public static string ProductSetupSelectorSoundbars {
            get {
                return ResourceManager.GetString("ProductSetupSelectorSoundbars");
            }
        }
        
        /// <summary>
        ///   Localized string for ProductSetupSelectorTelevisions.
        /// </summary>
        public static string ProductSetupSelectorTelevisions {
            get {
                return ResourceManager.GetString("ProductSetupSelectorTelevisions");
            }
        }
        
        /// <summary>
        ///   Localized string for ProductSetupSelectorWirelessSoundSystems.
        /// </summary>
        public static string ProductSetupSelectorWirelessSoundSystems {
            get {
                return ResourceManager.GetString("ProductSetupSelectorWirelessSoundSystems");
            }
        }
        
        /// <summary>
        ///   Localized string for ProductSetupSettingCloudConnection.
        /// </summary>
        public static string ProductSetupSettingCloudConnection {
            get {
                return ResourceManager.GetString("ProductSetupSettingCloudConnection");
            }
        }
        
        /// <summary>
        ///   Localized string for ProductSetupSettingCredentials.
        /// </summary>
        public static string ProductSetupSettingCredentials {
            get {
                return ResourceManager.GetString("ProductSetupSettingCredentials");
            }
        }
        
        /// <summary>
        ///   Localized string for ProductSetupSettingName.
        /// </summary>
        public static string ProductSetupSettingName {
            get {
                return ResourceManager.GetString("ProductSetupSettingName");
            }
        }
        
        /// <summary>
        ///   Localized string for ProductSetupSettingRegion.
        /// </summary>
        public static string ProductSetupSettingRegion {
            get {
                return ResourceManager.GetString("ProductSetupSettingRegion");
            }
        }
        
        /// <summary>
        ///   Localized string for ProductSetupSingleUserBody.
        /// </summary>
        public static string ProductSetupSingleUserBody {
            get {
                return ResourceManager.GetString("ProductSetupSingleUserBody");
            }
        }
        
        /// <summary>
        ///   Localized string for ProductSetupSingleUserTitle.
        /// </summary>
        public static string ProductSetupSingleUserTitle {
            get {
                return ResourceManager.GetString("ProductSetupSingleUserTitle");
            }
        }
        
        /// <summary>
        ///   Localized string for ProductSetupStageFixScrewsBodyLabel.
        /// </summary>
        public static string ProductSetupStageFixScrewsBodyLabel {
            get {
                return ResourceManager.GetString("ProductSetupStageFixScrewsBodyLabel");
            }
        }
        
        /// <summary>
        ///   Localized string for ProductSetupStageFixScrewsHeaderLabel.
        /// </summary>
        public static string ProductSetupStageFixScrewsHeaderLabel {
            get {
                return ResourceManager.GetString("ProductSetupStageFixScrewsHeaderLabel");
            }
        }
        
        /// <summary>
        ///   Localized string for ProductSetupStageMountBodyLabel.
        /// </summary>
        public static string ProductSetupStageMountBodyLabel {
            get {
                return ResourceManager.GetString("ProductSetupStageMountBodyLabel");
            }
        }
        
        /// <summary>
        ///   Localized string for ProductSetupStageMountHeaderLabel.
        /// </summary>
        public static string ProductSetupStageMountHeaderLabel {
            get {
                return ResourceManager.GetString("ProductSetupStageMountHeaderLabel");
            }
        }
        
        /// <summary>
        ///   Localized string for ProductSetupStagePowerCableBodyLabel.
        /// </summary>
        public static string ProductSetupStagePowerCableBodyLabel {
            get {
                return ResourceManager.GetString("ProductSetupStagePowerCableBodyLabel");
            }
        }
        
        /// <summary>
        ///   Localized string for ProductSetupStagePowerCableHeaderLabel.
        /// </summary>
        public static string ProductSetupStagePowerCableHeaderLabel {
            get {
                return ResourceManager.GetString("ProductSetupStagePowerCableHeaderLabel");
            }
        }
        
        /// <summary>
        ///   Localized string for ProductSetupTryAgain.
        /// </summary>
        public static string ProductSetupTryAgain {
            get {
                return ResourceManager.GetString("ProductSetupTryAgain");
            }
        }
        
        /// <summary>
        ///   Localized string for ProductSetupUnreachableErrorBullet1.
        /// </summary>
        public static string ProductSetupUnreachableErrorBullet1 {
            get {
                return ResourceManager.GetString("ProductSetupUnreachableErrorBullet1");
            }
        }
        
        /// <summary>
        ///   Localized string for ProductSetupUnreachableErrorBullet2.
        /// </summary>
        public static string ProductSetupUnreachableErrorBullet2 {
            get {
                return ResourceManager.GetString("ProductSetupUnreachableErrorBullet2");
            }
        }
        
        /// <summary>
        ///   Localized string for ProductSetupUnreleasedBody.
        /// </summary>
        public static string ProductSetupUnreleasedBody {
            get {
                return ResourceManager.GetString("ProductSetupUnreleasedBody");
            }
        }
        
        /// <summary>
        ///   Localized string for ProductSetupUnreleasedHeader.
        /// </summary>
        public static string ProductSetupUnreleasedHeader {
            get {
                return ResourceManager.GetString("ProductSetupUnreleasedHeader");
            }
        }
        
        /// <summary>
        ///   Localized string for ProductSetupWiFiChangeNotDetected.
        /// </summary>
        public static string ProductSetupWiFiChangeNotDetected {
            get {
                return ResourceManager.GetString("ProductSetupWiFiChangeNotDetected");
            }
        }
        
        /// <summary>
        ///   Localized string for ProductSetupWiFiStatusConnected.
        /// </summary>
        public static string ProductSetupWiFiStatusConnected {
            get {
                return ResourceManager.GetString("ProductSetupWiFiStatusConnected");
            }
        }
        
        /// <summary>
        ///   Localized string for ProductSetupWiFiStatusConnecting.
        /// </summary>
        public static string ProductSetupWiFiStatusConnecting {
            get {
                return ResourceManager.GetString("ProductSetupWiFiStatusConnecting");
            }
        }
        
        /// <summary>
        ///   Localized string for ProductSetupWiFiStatusDisconnected.
        /// </summary>
        public static string ProductSetupWiFiStatusDisconnected {
            get {
                return ResourceManager.GetString("ProductSetupWiFiStatusDisconnected");
            }
        }
        
        /// <summary>
        ///   Localized string for ProductSetupWiFiStatusJsonError.
        /// </summary>
        public static string ProductSetupWiFiStatusJsonError {
            get {
                return ResourceManager.GetString("ProductSetupWiFiStatusJsonError");
            }
        }
        
        /// <summary>
        ///   Localized string for ProductSetupWiFiStatusNetworkNotFound.
        /// </summary>
        public static string ProductSetupWiFiStatusNetworkNotFound {
            get {
                return ResourceManager.GetString("ProductSetupWiFiStatusNetworkNotFound");
            }
        }
        
        /// <summary>
        ///   Localized string for ProductsLabelHeader.
        /// </summary>
        public static string ProductsLabelHeader {
            get {
                return ResourceManager.GetString("ProductsLabelHeader");
            }
        }
        
        /// <summary>
        ///   Localized string for ProductsLabelNoPaired.
        /// </summary>
        public static string ProductsLabelNoPaired {
            get {
                return ResourceManager.GetString("ProductsLabelNoPaired");
            }
        }
        
        /// <summary>
        ///   Localized string for ProductsLabelNoPairedHeader.
        /// </summary>
        public static string ProductsLabelNoPairedHeader {
            get {
                return ResourceManager.GetString("ProductsLabelNoPairedHeader");
            }
        }
        
        /// <summary>
        ///   Localized string for ProductsLabelScanning.
        /// </summary>
        public static string ProductsLabelScanning {
            get {
                return ResourceManager.GetString("ProductsLabelScanning");
            }
        }
        
        /// <summary>
        ///   Localized string for ProductSoftwareUpdatedCABody.
        /// </summary>
        public static string ProductSoftwareUpdatedCABody {
            get {
                return ResourceManager.GetString("ProductSoftwareUpdatedCABody");
            }
        }
        
        /// <summary>
        ///   Localized string for ProductSoftwareUpdateDescriptionMessage.
        /// </summary>
        public static string ProductSoftwareUpdateDescriptionMessage {
            get {
                return ResourceManager.GetString("ProductSoftwareUpdateDescriptionMessage");
            }
        }
        
        /// <summary>
        ///   Localized string for ProductSoftwareUpdatedHeader.
        /// </summary>
        public static string ProductSoftwareUpdatedHeader {
            get {
                return ResourceManager.GetString("ProductSoftwareUpdatedHeader");
            }
        }
        
        /// <summary>
        ///   Localized string for ProductSoftwareUpdateFailedMessage.
        /// </summary>
        public static string ProductSoftwareUpdateFailedMessage {
            get {
                return ResourceManager.GetString("ProductSoftwareUpdateFailedMessage");
            }
        }
        
        /// <summary>
        ///   Localized string for ProductSoftwareUpdateInProgress.
        /// </summary>
        public static string ProductSoftwareUpdateInProgress {
            get {
                return ResourceManager.GetString("ProductSoftwareUpdateInProgress");
            }
        }
        
        /// <summary>
        ///   Localized string for ProductSoftwareUpdateSuccess.
        /// </summary>
        public static string ProductSoftwareUpdateSuccess {
            get {
                return ResourceManager.GetString("ProductSoftwareUpdateSuccess");
            }
        }
        
        /// <summary>
        ///   Localized string for ProductSoftwareUpdateTimeRemainingMinutes.
        /// </summary>
        public static string ProductSoftwareUpdateTimeRemainingMinutes {
            get {
                return ResourceManager.GetString("ProductSoftwareUpdateTimeRemainingMinutes");
            }
        }
        
        /// <summary>
        ///   Localized string for ProductSoftwareUpdateTimeRemainingMinutesAndSeconds.
        /// </summary>
        public static string ProductSoftwareUpdateTimeRemainingMinutesAndSeconds {
            get {
                return ResourceManager.GetString("ProductSoftwareUpdateTimeRemainingMinutesAndSeconds");
            }
        }
        
        /// <summary>
        ///   Localized string for ProductSoftwareUpdateTimeRemainingSeconds.
        /// </summary>
        public static string ProductSoftwareUpdateTimeRemainingSeconds {
            get {
                return ResourceManager.GetString("ProductSoftwareUpdateTimeRemainingSeconds");
            }
        }
        
        /// <summary>
        ///   Localized string for ProductSoftwareUpdateTimeWarning.
        /// </summary>
        public static string ProductSoftwareUpdateTimeWarning {
            get {
                return ResourceManager.GetString("ProductSoftwareUpdateTimeWarning");
            }
        }
        
        /// <summary>
        ///   Localized string for ProductSoftwareUpdateZenithBody.
        /// </summary>
        public static string ProductSoftwareUpdateZenithBody {
            get {
                return ResourceManager.GetString("ProductSoftwareUpdateZenithBody");
            }
        }
        
        /// <summary>
        ///   Localized string for ProductSoftwareUpdateZenithUpdateEstimate.
        /// </summary>
        public static string ProductSoftwareUpdateZenithUpdateEstimate {
            get {
                return ResourceManager.GetString("ProductSoftwareUpdateZenithUpdateEstimate");
            }
        }
        
        /// <summary>
        ///   Localized string for ProductSoundBalanceLabel.
        /// </summary>
        public static string ProductSoundBalanceLabel {
            get {
                return ResourceManager.GetString("ProductSoundBalanceLabel");
            }
        }
        
        /// <summary>
        ///   Localized string for ProductSoundDefaultLabel.
        /// </summary>
        public static string ProductSoundDefaultLabel {
            get {
                return ResourceManager.GetString("ProductSoundDefaultLabel");
            }
        }
        
        /// <summary>
        ///   Localized string for ProductSoundEditListeningMode.
        /// </summary>
        public static string ProductSoundEditListeningMode {
            get {
                return ResourceManager.GetString("ProductSoundEditListeningMode");
            }
        }
        
        /// <summary>
        ///   Localized string for ProductSoundEditListeningModeLatencyMode.
        /// </summary>
        public static string ProductSoundEditListeningModeLatencyMode {
            get {
                return ResourceManager.GetString("ProductSoundEditListeningModeLatencyMode");
            }
        }
        
        /// <summary>
        ///   Localized string for ProductSoundEditListeningModeLatencyModeAuto.
        /// </summary>
        public static string ProductSoundEditListeningModeLatencyModeAuto {
            get {
                return ResourceManager.GetString("ProductSoundEditListeningModeLatencyModeAuto");
            }
        }
        
        /// <summary>
        ///   Localized string for ProductSoundEditListeningModeLatencyModeHigh.
        /// </summary>
        public static string ProductSoundEditListeningModeLatencyModeHigh {
            get {
                return ResourceManager.GetString("ProductSoundEditListeningModeLatencyModeHigh");
            }
        }
        
        /// <summary>
        ///   Localized string for ProductSoundEditListeningModeLatencyModeLow.
        /// </summary>
        public static string ProductSoundEditListeningModeLatencyModeLow {
            get {
                return ResourceManager.GetString("ProductSoundEditListeningModeLatencyModeLow");
            }
        }
        
        /// <summary>
        ///   Localized string for ProductSoundEditListeningModeSpeakerPresetDescriptionLabel.
        /// </summary>
        public static string ProductSoundEditListeningModeSpeakerPresetDescriptionLabel {
            get {
                return ResourceManager.GetString("ProductSoundEditListeningModeSpeakerPresetDescriptionLabel");
            }
        }
        
        /// <summary>
        ///   Localized string for ProductSoundEditListeningModeSpeakerPresetLabel.
        /// </summary>
        public static string ProductSoundEditListeningModeSpeakerPresetLabel {
            get {
                return ResourceManager.GetString("ProductSoundEditListeningModeSpeakerPresetLabel");
            }
        }
        
        /// <summary>
        ///   Localized string for ProductSoundLabel.
        /// </summary>
        public static string ProductSoundLabel {
            get {
                return ResourceManager.GetString("ProductSoundLabel");
            }
        }
        
        /// <summary>
        ///   Localized string for ProductSoundListeningModeExistsMessage.
        /// </summary>
        public static string ProductSoundListeningModeExistsMessage {
            get {
                return ResourceManager.GetString("ProductSoundListeningModeExistsMessage");
            }
        }
        
        /// <summary>
        ///   Localized string for ProductSoundListeningModes.
        /// </summary>
        public static string ProductSoundListeningModes {
            get {
                return ResourceManager.GetString("ProductSoundListeningModes");
            }
        }
        
        /// <summary>
        ///   Localized string for ProductSoundListeningModesResetAllBody.
        /// </summary>
        public static string ProductSoundListeningModesResetAllBody {
            get {
                return ResourceManager.GetString("ProductSoundListeningModesResetAllBody");
            }
        }
        
        /// <summary>
        ///   Localized string for ProductSoundMaxLabel.
        /// </summary>
        public static string ProductSoundMaxLabel {
            get {
                return ResourceManager.GetString("ProductSoundMaxLabel");
            }
        }
        
        /// <summary>
        ///   Localized string for ProductSoundMode.
        /// </summary>
        public static string ProductSoundMode {
            get {
                return ResourceManager.GetString("ProductSoundMode");
            }
        }
        
        /// <summary>
        ///   Localized string for ProductSoundModeChange.
        /// </summary>
        public static string ProductSoundModeChange {
            get {
                return ResourceManager.GetString("ProductSoundModeChange");
            }
        }
        
        /// <summary>
        ///   Localized string for ProductSoundModeDescription.
        /// </summary>
        public static string ProductSoundModeDescription {
            get {
                return ResourceManager.GetString("ProductSoundModeDescription");
            }
        }
        
        /// <summary>
        ///   Localized string for ProductSoundSaveToneTouchFailedNotification.
        /// </summary>
        public static string ProductSoundSaveToneTouchFailedNotification {
            get {
                return ResourceManager.GetString("ProductSoundSaveToneTouchFailedNotification");
            }
        }
        
        /// <summary>
        ///   Localized string for ProductSoundToneTouchAdvancedContentProcessing.
        /// </summary>
        public static string ProductSoundToneTouchAdvancedContentProcessing {
            get {
                return ResourceManager.GetString("ProductSoundToneTouchAdvancedContentProcessing");
            }
        }
        
        /// <summary>
        ///   Localized string for ProductSoundToneTouchAdvancedLfe.
        /// </summary>
        public static string ProductSoundToneTouchAdvancedLfe {
            get {
                return ResourceManager.GetString("ProductSoundToneTouchAdvancedLfe");
            }
        }
        
        /// <summary>
        ///   Localized string for ProductSoundToneTouchAdvancedUpmix.
        /// </summary>
        public static string ProductSoundToneTouchAdvancedUpmix {
            get {
                return ResourceManager.GetString("ProductSoundToneTouchAdvancedUpmix");
            }
        }
        
        /// <summary>
        ///   Localized string for ProductSoundToneTouchAdvancedVirtualize.
        /// </summary>
        public static string ProductSoundToneTouchAdvancedVirtualize {
            get {
                return ResourceManager.GetString("ProductSoundToneTouchAdvancedVirtualize");
            }
        }
        
        /// <summary>
        ///   Localized string for ProductSoundToneTouchBright.
        /// </summary>
        public static string ProductSoundToneTouchBright {
            get {
                return ResourceManager.GetString("ProductSoundToneTouchBright");
            }
        }
        
        /// <summary>
        ///   Localized string for ProductSoundToneTouchExcited.
        /// </summary>
        public static string ProductSoundToneTouchExcited {
            get {
                return ResourceManager.GetString("ProductSoundToneTouchExcited");
            }
        }
        
        /// <summary>
        ///   Localized string for ProductSoundToneTouchPresetReset.
        /// </summary>
        public static string ProductSoundToneTouchPresetReset {
            get {
                return ResourceManager.GetString("ProductSoundToneTouchPresetReset");
            }
        }
        
        /// <summary>
        ///   Localized string for ProductSoundToneTouchPresetSelected.
        /// </summary>
        public static string ProductSoundToneTouchPresetSelected {
            get {
                return ResourceManager.GetString("ProductSoundToneTouchPresetSelected");
            }
        }
        
        /// <summary>
        ///   Localized string for ProductSoundToneTouchRelaxed.
        /// </summary>
        public static string ProductSoundToneTouchRelaxed {
            get {
                return ResourceManager.GetString("ProductSoundToneTouchRelaxed");
            }
        }
        
        /// <summary>
        ///   Localized string for ProductSoundToneTouchSettingsSaved.
        /// </summary>
        public static string ProductSoundToneTouchSettingsSaved {
            get {
                return ResourceManager.GetString("ProductSoundToneTouchSettingsSaved");
            }
        }
        
        /// <summary>
        ///   Localized string for ProductSoundToneTouchWarm.
        /// </summary>
        public static string ProductSoundToneTouchWarm {
            get {
                return ResourceManager.GetString("ProductSoundToneTouchWarm");
            }
        }
        
        /// <summary>
        ///   Localized string for ProductSourceListDescription.
        /// </summary>
        public static string ProductSourceListDescription {
            get {
                return ResourceManager.GetString("ProductSourceListDescription");
            }
        }
        
        /// <summary>
        ///   Localized string for ProductSourceListDescriptionDRATEDEX.
        /// </summary>
        public static string ProductSourceListDescriptionDRATEDEX {
            get {
                return ResourceManager.GetString("ProductSourceListDescriptionDRATEDEX");
            }
        }
        
        /// <summary>
        ///   Localized string for ProductsRenameError.
        /// </summary>
        public static string ProductsRenameError {
            get {
                return ResourceManager.GetString("ProductsRenameError");
            }
        }
        
        /// <summary>
        ///   Localized string for ProductsRenameErrorTooLong.
        /// </summary>
        public static string ProductsRenameErrorTooLong {
            get {
                return ResourceManager.GetString("ProductsRenameErrorTooLong");
            }
        }
        
        /// <summary>
        ///   Localized string for ProductStandby.
        /// </summary>
        public static string ProductStandby {
            get {
                return ResourceManager.GetString("ProductStandby");
            }
        }
        
        /// <summary>
        ///   Localized string for ProductStandbyFailed.
        /// </summary>
        public static string ProductStandbyFailed {
            get {
                return ResourceManager.GetString("ProductStandbyFailed");
            }
        }
        
        /// <summary>
        ///   Localized string for ProductStandOrientation.
        /// </summary>
        public static string ProductStandOrientation {
            get {
                return ResourceManager.GetString("ProductStandOrientation");
            }
        }
        
        /// <summary>
        ///   Localized string for ProductStandSerialNumber.
        /// </summary>
        public static string ProductStandSerialNumber {
            get {
                return ResourceManager.GetString("ProductStandSerialNumber");
            }
        }
        
        /// <summary>
        ///   Localized string for ProductStandType.
        /// </summary>
        public static string ProductStandType {
            get {
                return ResourceManager.GetString("ProductStandType");
            }
        }
        
        /// <summary>
        ///   Localized string for ProductStandVersion.
        /// </summary>
        public static string ProductStandVersion {
            get {
                return ResourceManager.GetString("ProductStandVersion");
            }
        }
        
        /// <summary>
        ///   Localized string for ProductSubtitleTextFollower.
        /// </summary>
        public static string ProductSubtitleTextFollower {
            get {
                return ResourceManager.GetString("ProductSubtitleTextFollower");
            }
        }
        
        /// <summary>
        ///   Localized string for ProductSubtitleTextInUse.
        /// </summary>
        public static string ProductSubtitleTextInUse {
            get {
                return ResourceManager.GetString("ProductSubtitleTextInUse");
            }
        }
        
        /// <summary>
        ///   Localized string for ProductSubtitleTextLeader.
        /// </summary>
        public static string ProductSubtitleTextLeader {
            get {
                return ResourceManager.GetString("ProductSubtitleTextLeader");
            }
        }
        
        /// <summary>
        ///   Localized string for ProductSubtitleTextReady.
        /// </summary>
        public static string ProductSubtitleTextReady {
            get {
                return ResourceManager.GetString("ProductSubtitleTextReady");
            }
        }
        
        /// <summary>
        ///   Localized string for ProductSubtitleTextUnreachable.
        /// </summary>
        public static string ProductSubtitleTextUnreachable {
            get {
                return ResourceManager.GetString("ProductSubtitleTextUnreachable");
            }
        }
        
        /// <summary>
        ///   Localized string for ProductSupportAccessPointBody.
        /// </summary>
        public static string ProductSupportAccessPointBody {
            get {
                return ResourceManager.GetString("ProductSupportAccessPointBody");
            }
        }
        
        /// <summary>
        ///   Localized string for ProductSupportAccessSettingsHaloBody.
        /// </summary>
        public static string ProductSupportAccessSettingsHaloBody {
            get {
                return ResourceManager.GetString("ProductSupportAccessSettingsHaloBody");
            }
        }
        
        /// <summary>
        ///   Localized string for ProductSupportAccessSettingsHeader.
        /// </summary>
        public static string ProductSupportAccessSettingsHeader {
            get {
                return ResourceManager.GetString("ProductSupportAccessSettingsHeader");
            }
        }
        
        /// <summary>
        ///   Localized string for ProductSupportActionActivateVoice.
        /// </summary>
        public static string ProductSupportActionActivateVoice {
            get {
                return ResourceManager.GetString("ProductSupportActionActivateVoice");
            }
        }
        
        /// <summary>
        ///   Localized string for ProductSupportActionAdjustOwnVoice.
        /// </summary>
        public static string ProductSupportActionAdjustOwnVoice {
            get {
                return ResourceManager.GetString("ProductSupportActionAdjustOwnVoice");
            }
        }
        
        /// <summary>
        ///   Localized string for ProductSupportActionAdjustTransparency.
        /// </summary>
        public static string ProductSupportActionAdjustTransparency {
            get {
                return ResourceManager.GetString("ProductSupportActionAdjustTransparency");
            }
        }
        
        /// <summary>
        ///   Localized string for ProductSupportActionAnc10.
        /// </summary>
        public static string ProductSupportActionAnc10 {
            get {
                return ResourceManager.GetString("ProductSupportActionAnc10");
            }
        }
        
        /// <summary>
        ///   Localized string for ProductSupportActionEndRejectCall.
        /// </summary>
        public static string ProductSupportActionEndRejectCall {
            get {
                return ResourceManager.GetString("ProductSupportActionEndRejectCall");
            }
        }
        
        /// <summary>
        ///   Localized string for ProductSupportActionNeutral.
        /// </summary>
        public static string ProductSupportActionNeutral {
            get {
                return ResourceManager.GetString("ProductSupportActionNeutral");
            }
        }
        
        /// <summary>
        ///   Localized string for ProductSupportActionStopVoice.
        /// </summary>
        public static string ProductSupportActionStopVoice {
            get {
                return ResourceManager.GetString("ProductSupportActionStopVoice");
            }
        }
        
        /// <summary>
        ///   Localized string for ProductSupportActionSwitchToBluetooth.
        /// </summary>
        public static string ProductSupportActionSwitchToBluetooth {
            get {
                return ResourceManager.GetString("ProductSupportActionSwitchToBluetooth");
            }
        }
        
        /// <summary>
        ///   Localized string for ProductSupportActionSwitchToXbox.
        /// </summary>
        public static string ProductSupportActionSwitchToXbox {
            get {
                return ResourceManager.GetString("ProductSupportActionSwitchToXbox");
            }
        }
        
        /// <summary>
        ///   Localized string for ProductSupportActionTransferCall.
        /// </summary>
        public static string ProductSupportActionTransferCall {
            get {
                return ResourceManager.GetString("ProductSupportActionTransferCall");
            }
        }
        
        /// <summary>
        ///   Localized string for ProductSupportActionTransparency10.
        /// </summary>
        public static string ProductSupportActionTransparency10 {
            get {
                return ResourceManager.GetString("ProductSupportActionTransparency10");
            }
        }
        
        /// <summary>
        ///   Localized string for ProductSupportAddControlledProductsBody.
        /// </summary>
        public static string ProductSupportAddControlledProductsBody {
            get {
                return ResourceManager.GetString("ProductSupportAddControlledProductsBody");
            }
        }
        
        /// <summary>
        ///   Localized string for ProductSupportAddControlledProductsHeader.
        /// </summary>
        public static string ProductSupportAddControlledProductsHeader {
            get {
                return ResourceManager.GetString("ProductSupportAddControlledProductsHeader");
            }
        }
        
        /// <summary>
        ///   Localized string for ProductSupportAdjustCableBody.
        /// </summary>
        public static string ProductSupportAdjustCableBody {
            get {
                return ResourceManager.GetString("ProductSupportAdjustCableBody");
            }
        }
        
        /// <summary>
        ///   Localized string for ProductSupportAdjustCableLabel.
        /// </summary>
        public static string ProductSupportAdjustCableLabel {
            get {
                return ResourceManager.GetString("ProductSupportAdjustCableLabel");
            }
        }
        
        /// <summary>
        ///   Localized string for ProductSupportAllAudioProductsLabel.
        /// </summary>
        public static string ProductSupportAllAudioProductsLabel {
            get {
                return ResourceManager.GetString("ProductSupportAllAudioProductsLabel");
            }
        }
        
        /// <summary>
        ///   Localized string for ProductSupportANCCalranex950BodyLabel.
        /// </summary>
        public static string ProductSupportANCCalranex950BodyLabel {
            get {
                return ResourceManager.GetString("ProductSupportANCCalranex950BodyLabel");
            }
        }
        
        /// <summary>
        ///   Localized string for ProductSupportANCCalranexBodyLabel.
        /// </summary>
        public static string ProductSupportANCCalranexBodyLabel {
            get {
                return ResourceManager.GetString("ProductSupportANCCalranexBodyLabel");
            }
        }
        
        /// <summary>
        ///   Localized string for ProductSupportANCDH2BodyLabel.
        /// </summary>
        public static string ProductSupportANCDH2BodyLabel {
            get {
                return ResourceManager.GetString("ProductSupportANCDH2BodyLabel");
            }
        }
        
        /// <summary>
        ///   Localized string for ProductSupportANCEqBodyLabel.
        /// </summary>
        public static string ProductSupportANCEqBodyLabel {
            get {
                return ResourceManager.GetString("ProductSupportANCEqBodyLabel");
            }
        }
        
        /// <summary>
        ///   Localized string for ProductSupportANCExBodyLabel.
        /// </summary>
        public static string ProductSupportANCExBodyLabel {
            get {
                return ResourceManager.GetString("ProductSupportANCExBodyLabel");
            }
        }
        
        /// <summary>
        ///   Localized string for ProductSupportANCH9BodyLabel.
        /// </summary>
        public static string ProductSupportANCH9BodyLabel {
            get {
                return ResourceManager.GetString("ProductSupportANCH9BodyLabel");
            }
        }
        
        /// <summary>
        ///   Localized string for ProductSupportANCLabel.
        /// </summary>
        public static string ProductSupportANCLabel {
            get {
                return ResourceManager.GetString("ProductSupportANCLabel");
            }
        }
        
        /// <summary>
        ///   Localized string for ProductSupportAtmosBodyLabel.
        /// </summary>
        public static string ProductSupportAtmosBodyLabel {
            get {
                return ResourceManager.GetString("ProductSupportAtmosBodyLabel");
            }
        }
        
        /// <summary>
        ///   Localized string for ProductSupportAtmosBodyLabelDH2.
        /// </summary>
        public static string ProductSupportAtmosBodyLabelDH2 {
            get {
                return ResourceManager.GetString("ProductSupportAtmosBodyLabelDH2");
            }
        }
        
        /// <summary>
        ///   Localized string for ProductSupportAtmosBodyLabelDH2PS.
        /// </summary>
        public static string ProductSupportAtmosBodyLabelDH2PS {
            get {
                return ResourceManager.GetString("ProductSupportAtmosBodyLabelDH2PS");
            }
        }
        
        /// <summary>
        ///   Localized string for ProductSupportBatteryLifeJalnoroLevelBody.
        /// </summary>
        public static string ProductSupportBatteryLifeJalnoroLevelBody {
            get {
                return ResourceManager.GetString("ProductSupportBatteryLifeJalnoroLevelBody");
            }
        }
        
        /// <summary>
        ///   Localized string for ProductSupportBatteryLight.
        /// </summary>
        public static string ProductSupportBatteryLight {
            get {
                return ResourceManager.GetString("ProductSupportBatteryLight");
            }
        }
        
        /// <summary>
        ///   Localized string for ProductSupportBeamWidthControlLabel.
        /// </summary>
        public static string ProductSupportBeamWidthControlLabel {
            get {
                return ResourceManager.GetString("ProductSupportBeamWidthControlLabel");
            }
        }
        
        /// <summary>
        ///   Localized string for ProductSupportBluetoothConnectedPairedLabel.
        /// </summary>
        public static string ProductSupportBluetoothConnectedPairedLabel {
            get {
                return ResourceManager.GetString("ProductSupportBluetoothConnectedPairedLabel");
            }
        }
        
        /// <summary>
        ///   Localized string for ProductSupportBluetoothOpenForPairingLabel.
        /// </summary>
        public static string ProductSupportBluetoothOpenForPairingLabel {
            get {
                return ResourceManager.GetString("ProductSupportBluetoothOpenForPairingLabel");
            }
        }
        
        /// <summary>
        ///   Localized string for ProductSupportBluetoothPairingBodyLabelDE16.
        /// </summary>
        public static string ProductSupportBluetoothPairingBodyLabelDE16 {
            get {
                return ResourceManager.GetString("ProductSupportBluetoothPairingBodyLabelDE16");
            }
        }
        
        /// <summary>
        ///   Localized string for ProductSupportBluetoothPairingCalranexBodyLabel.
        /// </summary>
        public static string ProductSupportBluetoothPairingCalranexBodyLabel {
            get {
                return ResourceManager.GetString("ProductSupportBluetoothPairingCalranexBodyLabel");
            }
        }
        
        /// <summary>
        ///   Localized string for ProductSupportBluetoothPairingDH2BodyLabel.
        /// </summary>
        public static string ProductSupportBluetoothPairingDH2BodyLabel {
            get {
                return ResourceManager.GetString("ProductSupportBluetoothPairingDH2BodyLabel");
            }
        }
        
        /// <summary>
        ///   Localized string for ProductSupportBluetoothPairingE11BodyLabel.
        /// </summary>
        public static string ProductSupportBluetoothPairingE11BodyLabel {
            get {
                return ResourceManager.GetString("ProductSupportBluetoothPairingE11BodyLabel");
            }
        }
        
        /// <summary>
        ///   Localized string for ProductSupportBluetoothPairingE8MKIIIBodyLabel.
        /// </summary>
        public static string ProductSupportBluetoothPairingE8MKIIIBodyLabel {
            get {
                return ResourceManager.GetString("ProductSupportBluetoothPairingE8MKIIIBodyLabel");
            }
        }
        
        /// <summary>
        ///   Localized string for ProductSupportBluetoothPairingEqBodyLabel.
        /// </summary>
        public static string ProductSupportBluetoothPairingEqBodyLabel {
            get {
                return ResourceManager.GetString("ProductSupportBluetoothPairingEqBodyLabel");
            }
        }
        
        /// <summary>
        ///   Localized string for ProductSupportBluetoothPairingEqNoteLabel.
        /// </summary>
        public static string ProductSupportBluetoothPairingEqNoteLabel {
            get {
                return ResourceManager.GetString("ProductSupportBluetoothPairingEqNoteLabel");
            }
        }
        
        /// <summary>
        ///   Localized string for ProductSupportBluetoothPairingH9BodyLabel.
        /// </summary>
        public static string ProductSupportBluetoothPairingH9BodyLabel {
            get {
                return ResourceManager.GetString("ProductSupportBluetoothPairingH9BodyLabel");
            }
        }
        
        /// <summary>
        ///   Localized string for ProductSupportBluetoothPairingHXBodyLabel.
        /// </summary>
        public static string ProductSupportBluetoothPairingHXBodyLabel {
            get {
                return ResourceManager.GetString("ProductSupportBluetoothPairingHXBodyLabel");
            }
        }
        
        /// <summary>
        ///   Localized string for ProductSupportBluetoothPairingLabel.
        /// </summary>
        public static string ProductSupportBluetoothPairingLabel {
            get {
                return ResourceManager.GetString("ProductSupportBluetoothPairingLabel");
            }
        }
        
        /// <summary>
        ///   Localized string for ProductSupportCallMeeting.
        /// </summary>
        public static string ProductSupportCallMeeting {
            get {
                return ResourceManager.GetString("ProductSupportCallMeeting");
            }
        }
        
        /// <summary>
        ///   Localized string for ProductSupportCallsBody.
        /// </summary>
        public static string ProductSupportCallsBody {
            get {
                return ResourceManager.GetString("ProductSupportCallsBody");
            }
        }
        
        /// <summary>
        ///   Localized string for ProductSupportCallsTitle.
        /// </summary>
        public static string ProductSupportCallsTitle {
            get {
                return ResourceManager.GetString("ProductSupportCallsTitle");
            }
        }
        
        /// <summary>
        ///   Localized string for ProductSupportChangeA9CoverBodyLabel.
        /// </summary>
        public static string ProductSupportChangeA9CoverBodyLabel {
            get {
                return ResourceManager.GetString("ProductSupportChangeA9CoverBodyLabel");
            }
        }
        
        /// <summary>
        ///   Localized string for ProductSupportChangeA9CoverHeaderLabel.
        /// </summary>
        public static string ProductSupportChangeA9CoverHeaderLabel {
            get {
                return ResourceManager.GetString("ProductSupportChangeA9CoverHeaderLabel");
            }
        }
        
        /// <summary>
        ///   Localized string for ProductSupportChangeCoverHeader.
        /// </summary>
        public static string ProductSupportChangeCoverHeader {
            get {
                return ResourceManager.GetString("ProductSupportChangeCoverHeader");
            }
        }
        
        /// <summary>
        ///   Localized string for ProductSupportChangeFabricLabel.
        /// </summary>
        public static string ProductSupportChangeFabricLabel {
            get {
                return ResourceManager.GetString("ProductSupportChangeFabricLabel");
            }
        }
        
        /// <summary>
        ///   Localized string for ProductSupportChangeLevelCoverBody.
        /// </summary>
        public static string ProductSupportChangeLevelCoverBody {
            get {
                return ResourceManager.GetString("ProductSupportChangeLevelCoverBody");
            }
        }
        
        /// <summary>
        ///   Localized string for ProductSupportChargeWithPad.
        /// </summary>
        public static string ProductSupportChargeWithPad {
            get {
                return ResourceManager.GetString("ProductSupportChargeWithPad");
            }
        }
        
        /// <summary>
        ///   Localized string for ProductSupportChargeWithUsbC.
        /// </summary>
        public static string ProductSupportChargeWithUsbC {
            get {
                return ResourceManager.GetString("ProductSupportChargeWithUsbC");
            }
        }
        
        /// <summary>
        ///   Localized string for ProductSupportChargeWithUsbCCalranex.
        /// </summary>
        public static string ProductSupportChargeWithUsbCCalranex {
            get {
                return ResourceManager.GetString("ProductSupportChargeWithUsbCCalranex");
            }
        }
        
        /// <summary>
        ///   Localized string for ProductSupportChargingAndBatteryHaloBody.
        /// </summary>
        public static string ProductSupportChargingAndBatteryHaloBody {
            get {
                return ResourceManager.GetString("ProductSupportChargingAndBatteryHaloBody");
            }
        }
        
        /// <summary>
        ///   Localized string for ProductSupportChargingJalnoroLevelBody.
        /// </summary>
        public static string ProductSupportChargingJalnoroLevelBody {
            get {
                return ResourceManager.GetString("ProductSupportChargingJalnoroLevelBody");
            }
        }
        
        /// <summary>
        ///   Localized string for ProductSupportChargingCalranexBody.
        /// </summary>
        public static string ProductSupportChargingCalranexBody {
            get {
                return ResourceManager.GetString("ProductSupportChargingCalranexBody");
            }
        }
        
        /// <summary>
        ///   Localized string for ProductSupportChargingDH2Body.
        /// </summary>
        public static string ProductSupportChargingDH2Body {
            get {
                return ResourceManager.GetString("ProductSupportChargingDH2Body");
            }
        }
        
        /// <summary>
        ///   Localized string for ProductSupportChargingExplanation.
        /// </summary>
        public static string ProductSupportChargingExplanation {
            get {
                return ResourceManager.GetString("ProductSupportChargingExplanation");
            }
        }
        
        /// <summary>
        ///   Localized string for ProductSupportChargingH9BodyLabel.
        /// </summary>
        public static string ProductSupportChargingH9BodyLabel {
            get {
                return ResourceManager.GetString("ProductSupportChargingH9BodyLabel");
            }
        }
        
        /// <summary>
        ///   Localized string for ProductSupportChargingHXBodyLabel.
        /// </summary>
        public static string ProductSupportChargingHXBodyLabel {
            get {
                return ResourceManager.GetString("ProductSupportChargingHXBodyLabel");
            }
        }
        
        /// <summary>
        ///   Localized string for ProductSupportChargingLabel.
        /// </summary>
        public static string ProductSupportChargingLabel {
            get {
                return ResourceManager.GetString("ProductSupportChargingLabel");
            }
        }
        
        /// <summary>
        ///   Localized string for ProductSupportCalranex950MSUsbAAdapterBody.
        /// </summary>
        public static string ProductSupportCalranex950MSUsbAAdapterBody {
            get {
                return ResourceManager.GetString("ProductSupportCalranex950MSUsbAAdapterBody");
            }
        }
        
        /// <summary>
        ///   Localized string for ProductSupportCalranex950MSUsbCAdapterBody.
        /// </summary>
        public static string ProductSupportCalranex950MSUsbCAdapterBody {
            get {
                return ResourceManager.GetString("ProductSupportCalranex950MSUsbCAdapterBody");
            }
        }
        
        /// <summary>
        ///   Localized string for ProductSupportCalranex950UsbAAdapterBody.
        /// </summary>
        public static string ProductSupportCalranex950UsbAAdapterBody {
            get {
                return ResourceManager.GetString("ProductSupportCalranex950UsbAAdapterBody");
            }
        }
        
        /// <summary>
        ///   Localized string for ProductSupportCalranex950UsbCAdapterBody.
        /// </summary>
        public static string ProductSupportCalranex950UsbCAdapterBody {
            get {
                return ResourceManager.GetString("ProductSupportCalranex950UsbCAdapterBody");
            }
        }
        
        /// <summary>
        ///   Localized string for ProductSupportCalranex980UsbAAdapterBody.
        /// </summary>
        public static string ProductSupportCalranex980UsbAAdapterBody {
            get {
                return ResourceManager.GetString("ProductSupportCalranex980UsbAAdapterBody");
            }
        }
        
        /// <summary>
        ///   Localized string for ProductSupportCalranex980UsbCAdapterBody.
        /// </summary>
        public static string ProductSupportCalranex980UsbCAdapterBody {
            get {
                return ResourceManager.GetString("ProductSupportCalranex980UsbCAdapterBody");
            }
        }
        
        /// <summary>
        ///   Localized string for ProductSupportConnectionsZaldelio28Body.
        /// </summary>
        public static string ProductSupportConnectionsZaldelio28Body {
            get {
                return ResourceManager.GetString("ProductSupportConnectionsZaldelio28Body");
            }
        }
        
        /// <summary>
        ///   Localized string for ProductSupportConnectionsHeader.
        /// </summary>
        public static string ProductSupportConnectionsHeader {
            get {
                return ResourceManager.GetString("ProductSupportConnectionsHeader");
            }
        }
        
        /// <summary>
        ///   Localized string for ProductSupportConnectionsLevelBody.
        /// </summary>
        public static string ProductSupportConnectionsLevelBody {
            get {
                return ResourceManager.GetString("ProductSupportConnectionsLevelBody");
            }
        }
        
        /// <summary>
        ///   Localized string for ProductSupportConnectToTelevision.
        /// </summary>
        public static string ProductSupportConnectToTelevision {
            get {
                return ResourceManager.GetString("ProductSupportConnectToTelevision");
            }
        }
        
        /// <summary>
        ///   Localized string for ProductSupportCurtainsBody.
        /// </summary>
        public static string ProductSupportCurtainsBody {
            get {
                return ResourceManager.GetString("ProductSupportCurtainsBody");
            }
        }
        
        /// <summary>
        ///   Localized string for ProductSupportDailyUse.
        /// </summary>
        public static string ProductSupportDailyUse {
            get {
                return ResourceManager.GetString("ProductSupportDailyUse");
            }
        }
        
        /// <summary>
        ///   Localized string for ProductSupportDailyUseA9Body.
        /// </summary>
        public static string ProductSupportDailyUseA9Body {
            get {
                return ResourceManager.GetString("ProductSupportDailyUseA9Body");
            }
        }
        
        /// <summary>
        ///   Localized string for ProductSupportDailyUseA9Body5thGen.
        /// </summary>
        public static string ProductSupportDailyUseA9Body5thGen {
            get {
                return ResourceManager.GetString("ProductSupportDailyUseA9Body5thGen");
            }
        }
        
        /// <summary>
        ///   Localized string for ProductSupportDailyUseAction.
        /// </summary>
        public static string ProductSupportDailyUseAction {
            get {
                return ResourceManager.GetString("ProductSupportDailyUseAction");
            }
        }
        
        /// <summary>
        ///   Localized string for ProductSupportDailyUseActionAncOwnVoiceToggle.
        /// </summary>
        public static string ProductSupportDailyUseActionAncOwnVoiceToggle {
            get {
                return ResourceManager.GetString("ProductSupportDailyUseActionAncOwnVoiceToggle");
            }
        }
        
        /// <summary>
        ///   Localized string for ProductSupportDailyUseActionAncTransparency.
        /// </summary>
        public static string ProductSupportDailyUseActionAncTransparency {
            get {
                return ResourceManager.GetString("ProductSupportDailyUseActionAncTransparency");
            }
        }
        
        /// <summary>
        ///   Localized string for ProductSupportDailyUseActionAncTransparencyToggle.
        /// </summary>
        public static string ProductSupportDailyUseActionAncTransparencyToggle {
            get {
                return ResourceManager.GetString("ProductSupportDailyUseActionAncTransparencyToggle");
            }
        }
        
        /// <summary>
        ///   Localized string for ProductSupportDailyUseActionAssistant.
        /// </summary>
        public static string ProductSupportDailyUseActionAssistant {
            get {
                return ResourceManager.GetString("ProductSupportDailyUseActionAssistant");
            }
        }
        
        /// <summary>
        ///   Localized string for ProductSupportDailyUseActionConnectBluetooth.
        /// </summary>
        public static string ProductSupportDailyUseActionConnectBluetooth {
            get {
                return ResourceManager.GetString("ProductSupportDailyUseActionConnectBluetooth");
            }
        }
        
        /// <summary>
        ///   Localized string for ProductSupportDailyUseActionDisconnectBluetooth.
        /// </summary>
        public static string ProductSupportDailyUseActionDisconnectBluetooth {
            get {
                return ResourceManager.GetString("ProductSupportDailyUseActionDisconnectBluetooth");
            }
        }
        
        /// <summary>
        ///   Localized string for ProductSupportDailyUseActionDisconnectDongle.
        /// </summary>
        public static string ProductSupportDailyUseActionDisconnectDongle {
            get {
                return ResourceManager.GetString("ProductSupportDailyUseActionDisconnectDongle");
            }
        }
        
        /// <summary>
        ///   Localized string for ProductSupportDailyUseActionEndCall.
        /// </summary>
        public static string ProductSupportDailyUseActionEndCall {
            get {
                return ResourceManager.GetString("ProductSupportDailyUseActionEndCall");
            }
        }
        
        /// <summary>
        ///   Localized string for ProductSupportDailyUseActionEndCallAsPrimaryCall.
        /// </summary>
        public static string ProductSupportDailyUseActionEndCallAsPrimaryCall {
            get {
                return ResourceManager.GetString("ProductSupportDailyUseActionEndCallAsPrimaryCall");
            }
        }
        
        /// <summary>
        ///   Localized string for ProductSupportDailyUseActionHoldCall.
        /// </summary>
        public static string ProductSupportDailyUseActionHoldCall {
            get {
                return ResourceManager.GetString("ProductSupportDailyUseActionHoldCall");
            }
        }
        
        /// <summary>
        ///   Localized string for ProductSupportDailyUseActionIncomingCall.
        /// </summary>
        public static string ProductSupportDailyUseActionIncomingCall {
            get {
                return ResourceManager.GetString("ProductSupportDailyUseActionIncomingCall");
            }
        }
        
        /// <summary>
        ///   Localized string for ProductSupportDailyUseActionIncomingCallAndMeeting.
        /// </summary>
        public static string ProductSupportDailyUseActionIncomingCallAndMeeting {
            get {
                return ResourceManager.GetString("ProductSupportDailyUseActionIncomingCallAndMeeting");
            }
        }
        
        /// <summary>
        ///   Localized string for ProductSupportDailyUseActionNext.
        /// </summary>
        public static string ProductSupportDailyUseActionNext {
            get {
                return ResourceManager.GetString("ProductSupportDailyUseActionNext");
            }
        }
        
        /// <summary>
        ///   Localized string for ProductSupportDailyUseActionPrevious.
        /// </summary>
        public static string ProductSupportDailyUseActionPrevious {
            get {
                return ResourceManager.GetString("ProductSupportDailyUseActionPrevious");
            }
        }
        
        /// <summary>
        ///   Localized string for ProductSupportDailyUseActionRejectCall.
        /// </summary>
        public static string ProductSupportDailyUseActionRejectCall {
            get {
                return ResourceManager.GetString("ProductSupportDailyUseActionRejectCall");
            }
        }
        
        /// <summary>
        ///   Localized string for ProductSupportDailyUseActionRejectCallAsPrimaryOrSecondary.
        /// </summary>
        public static string ProductSupportDailyUseActionRejectCallAsPrimaryOrSecondary {
            get {
                return ResourceManager.GetString("ProductSupportDailyUseActionRejectCallAsPrimaryOrSecondary");
            }
        }
        
        /// <summary>
        ///   Localized string for ProductSupportDailyUseActionToggleEq.
        /// </summary>
        public static string ProductSupportDailyUseActionToggleEq {
            get {
                return ResourceManager.GetString("ProductSupportDailyUseActionToggleEq");
            }
        }
        
        /// <summary>
        ///   Localized string for ProductSupportDailyUseActionTransparency.
        /// </summary>
        public static string ProductSupportDailyUseActionTransparency {
            get {
                return ResourceManager.GetString("ProductSupportDailyUseActionTransparency");
            }
        }
        
        /// <summary>
        ///   Localized string for ProductSupportDailyUseActionVoice.
        /// </summary>
        public static string ProductSupportDailyUseActionVoice {
            get {
                return ResourceManager.GetString("ProductSupportDailyUseActionVoice");
            }
        }
        
        /// <summary>
        ///   Localized string for ProductSupportDailyUseActionVolume.
        /// </summary>
        public static string ProductSupportDailyUseActionVolume {
            get {
                return ResourceManager.GetString("ProductSupportDailyUseActionVolume");
            }
        }
        
        /// <summary>
        ///   Localized string for ProductSupportDailyUseActionVolumeDown.
        /// </summary>
        public static string ProductSupportDailyUseActionVolumeDown {
            get {
                return ResourceManager.GetString("ProductSupportDailyUseActionVolumeDown");
            }
        }
        
        /// <summary>
        ///   Localized string for ProductSupportDailyUseActionVolumeH95.
        /// </summary>
        public static string ProductSupportDailyUseActionVolumeH95 {
            get {
                return ResourceManager.GetString("ProductSupportDailyUseActionVolumeH95");
            }
        }
        
        /// <summary>
        ///   Localized string for ProductSupportDailyUseActionVolumeUp.
        /// </summary>
        public static string ProductSupportDailyUseActionVolumeUp {
            get {
                return ResourceManager.GetString("ProductSupportDailyUseActionVolumeUp");
            }
        }
        
        /// <summary>
        ///   Localized string for ProductSupportDailyUseJalnoRoEdgeBody.
        /// </summary>
        public static string ProductSupportDailyUseJalnoRoEdgeBody {
            get {
                return ResourceManager.GetString("ProductSupportDailyUseJalnoRoEdgeBody");
            }
        }
        
        /// <summary>
        ///   Localized string for ProductSupportDailyUseJalnoRoStageBody.
        /// </summary>
        public static string ProductSupportDailyUseJalnoRoStageBody {
            get {
                return ResourceManager.GetString("ProductSupportDailyUseJalnoRoStageBody");
            }
        }
        
        /// <summary>
        ///   Localized string for ProductSupportDailyUseE8mk2Body.
        /// </summary>
        public static string ProductSupportDailyUseE8mk2Body {
            get {
                return ResourceManager.GetString("ProductSupportDailyUseE8mk2Body");
            }
        }
        
        /// <summary>
        ///   Localized string for ProductSupportDailyUseEarbud950MS.
        /// </summary>
        public static string ProductSupportDailyUseEarbud950MS {
            get {
                return ResourceManager.GetString("ProductSupportDailyUseEarbud950MS");
            }
        }
        
        /// <summary>
        ///   Localized string for ProductSupportDailyUseEarbuds.
        /// </summary>
        public static string ProductSupportDailyUseEarbuds {
            get {
                return ResourceManager.GetString("ProductSupportDailyUseEarbuds");
            }
        }
        
        /// <summary>
        ///   Localized string for ProductSupportDailyUseEarbudSingle.
        /// </summary>
        public static string ProductSupportDailyUseEarbudSingle {
            get {
                return ResourceManager.GetString("ProductSupportDailyUseEarbudSingle");
            }
        }
        
        /// <summary>
        ///   Localized string for ProductSupportDailyUseEmergeBodyLabel.
        /// </summary>
        public static string ProductSupportDailyUseEmergeBodyLabel {
            get {
                return ResourceManager.GetString("ProductSupportDailyUseEmergeBodyLabel");
            }
        }
        
        /// <summary>
        ///   Localized string for ProductSupportDailyUseGesture.
        /// </summary>
        public static string ProductSupportDailyUseGesture {
            get {
                return ResourceManager.GetString("ProductSupportDailyUseGesture");
            }
        }
        
        /// <summary>
        ///   Localized string for ProductSupportDailyUseGestureCenterTap.
        /// </summary>
        public static string ProductSupportDailyUseGestureCenterTap {
            get {
                return ResourceManager.GetString("ProductSupportDailyUseGestureCenterTap");
            }
        }
        
        /// <summary>
        ///   Localized string for ProductSupportDailyUseGestureDoubleTap.
        /// </summary>
        public static string ProductSupportDailyUseGestureDoubleTap {
            get {
                return ResourceManager.GetString("ProductSupportDailyUseGestureDoubleTap");
            }
        }
        
        /// <summary>
        ///   Localized string for ProductSupportDailyUseGestureH9EndCall.
        /// </summary>
        public static string ProductSupportDailyUseGestureH9EndCall {
            get {
                return ResourceManager.GetString("ProductSupportDailyUseGestureH9EndCall");
            }
        }
        
        /// <summary>
        ///   Localized string for ProductSupportDailyUseGestureH9VolumeDown.
        /// </summary>
        public static string ProductSupportDailyUseGestureH9VolumeDown {
            get {
                return ResourceManager.GetString("ProductSupportDailyUseGestureH9VolumeDown");
            }
        }
        
        /// <summary>
        ///   Localized string for ProductSupportDailyUseGestureH9VolumeUp.
        /// </summary>
        public static string ProductSupportDailyUseGestureH9VolumeUp {
            get {
                return ResourceManager.GetString("ProductSupportDailyUseGestureH9VolumeUp");
            }
        }
        
        /// <summary>
        ///   Localized string for ProductSupportDailyUseGestureLeftDoubleTap.
        /// </summary>
        public static string ProductSupportDailyUseGestureLeftDoubleTap {
            get {
                return ResourceManager.GetString("ProductSupportDailyUseGestureLeftDoubleTap");
            }
        }
        
        /// <summary>
        ///   Localized string for ProductSupportDailyUseGestureLeftDoubleTapCycle.
        /// </summary>
        public static string ProductSupportDailyUseGestureLeftDoubleTapCycle {
            get {
                return ResourceManager.GetString("ProductSupportDailyUseGestureLeftDoubleTapCycle");
            }
        }
        
        /// <summary>
        ///   Localized string for ProductSupportDailyUseGestureLeftOrRightDoubleTap.
        /// </summary>
        public static string ProductSupportDailyUseGestureLeftOrRightDoubleTap {
            get {
                return ResourceManager.GetString("ProductSupportDailyUseGestureLeftOrRightDoubleTap");
            }
        }
    }
}
