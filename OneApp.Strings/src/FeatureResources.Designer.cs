namespace OneApp.Strings {
    /// <summary>
    ///   A strongly-typed resource class, for looking up localized strings, etc.
    /// </summary>
    public static partial class FeatureResources {
        
        public static string AllowRemoteDiagnosticsNotAccepted {
            get {
                return ResourceManager.GetString("AllowRemoteDiagnosticsNotAccepted");
            }
        }
        
        public static string AllowRemoteDiagnosticsRevokeAccess {
            get {
                return ResourceManager.GetString("AllowRemoteDiagnosticsRevokeAccess");
            }
        }
        
        public static string AllowRemoteDiagnosticsText {
            get {
                return ResourceManager.GetString("AllowRemoteDiagnosticsText");
            }
        }
        
        public static string AllowRemoteDiagnosticsTitle {
            get {
                return ResourceManager.GetString("AllowRemoteDiagnosticsTitle");
            }
        }
        
        public static string AlreadyHaveTidalAccountButton {
            get {
                return ResourceManager.GetString("AlreadyHaveTidalAccountButton");
            }
        }
        
        public static string AlternativeDNSLabel {
            get {
                return ResourceManager.GetString("AlternativeDNSLabel");
            }
        }
        
        public static string SyrotecStereoPairingPreconditionDescription {
            get {
                return ResourceManager.GetString("SyrotecStereoPairingPreconditionDescription");
            }
        }
        
        public static string SyrotecStereoPairingSearchingText {
            get {
                return ResourceManager.GetString("SyrotecStereoPairingSearchingText");
            }
        }
        
        public static string ANCTransparencyDescriptionDE16 {
            get {
                return ResourceManager.GetString("ANCTransparencyDescriptionDE16");
            }
        }
        
        public static string AnErrorOccuredInstallingNewLanguage {
            get {
                return ResourceManager.GetString("AnErrorOccuredInstallingNewLanguage");
            }
        }
        
        public static string AppApplicationName {
            get {
                return ResourceManager.GetString("AppApplicationName");
            }
        }
        
        public static string AppHeader {
            get {
                return ResourceManager.GetString("AppHeader");
            }
        }
        
        public static string AppNavigationbarEdit {
            get {
                return ResourceManager.GetString("AppNavigationbarEdit");
            }
        }
        
        public static string AppNavigationbarOk {
            get {
                return ResourceManager.GetString("AppNavigationbarOk");
            }
        }
        
        public static string AppNotificationButtonCancel {
            get {
                return ResourceManager.GetString("AppNotificationButtonCancel");
            }
        }
        
        public static string AppNotificationButtonDelete {
            get {
                return ResourceManager.GetString("AppNotificationButtonDelete");
            }
        }
        
        public static string AppNotificationButtonOk {
            get {
                return ResourceManager.GetString("AppNotificationButtonOk");
            }
        }
        
        public static string AppVersionCheckNewerVersionAvailableDismiss {
            get {
                return ResourceManager.GetString("AppVersionCheckNewerVersionAvailableDismiss");
            }
        }
        
        public static string AppVersionCheckNewerVersionAvailablePrompt {
            get {
                return ResourceManager.GetString("AppVersionCheckNewerVersionAvailablePrompt");
            }
        }
        
        public static string AppVersionCheckNewerVersionAvailableUpdate {
            get {
                return ResourceManager.GetString("AppVersionCheckNewerVersionAvailableUpdate");
            }
        }
        
        public static string ArtistCellFansPostFix {
            get {
                return ResourceManager.GetString("ArtistCellFansPostFix");
            }
        }
        
        public static string ArtistDetailsViewNoRelatedArtist {
            get {
                return ResourceManager.GetString("ArtistDetailsViewNoRelatedArtist");
            }
        }
        
        public static string AssetCheckerFetchingResources {
            get {
                return ResourceManager.GetString("AssetCheckerFetchingResources");
            }
        }
        
        public static string AudioIndicator_BatteryLow {
            get {
                return ResourceManager.GetString("AudioIndicator_BatteryLow");
            }
        }
        
        public static string AudioIndicator_CallEnded {
            get {
                return ResourceManager.GetString("AudioIndicator_CallEnded");
            }
        }
        
        public static string AudioIndicator_CallIgnored {
            get {
                return ResourceManager.GetString("AudioIndicator_CallIgnored");
            }
        }
        
        public static string AudioIndicator_CallIncoming {
            get {
                return ResourceManager.GetString("AudioIndicator_CallIncoming");
            }
        }
        
        public static string AudioIndicator_CallRejected {
            get {
                return ResourceManager.GetString("AudioIndicator_CallRejected");
            }
        }
        
        public static string AudioIndicator_CallWaiting {
            get {
                return ResourceManager.GetString("AudioIndicator_CallWaiting");
            }
        }
        
        public static string AudioIndicator_HeadsetOff {
            get {
                return ResourceManager.GetString("AudioIndicator_HeadsetOff");
            }
        }
        
        public static string AudioIndicator_HeadsetOn {
            get {
                return ResourceManager.GetString("AudioIndicator_HeadsetOn");
            }
        }
        
        public static string AudioIndicator_JoinMeeting {
            get {
                return ResourceManager.GetString("AudioIndicator_JoinMeeting");
            }
        }
        
        public static string AudioIndicator_MultipleMeetingWarning {
            get {
                return ResourceManager.GetString("AudioIndicator_MultipleMeetingWarning");
            }
        }
        
        public static string AudioIndicator_Mute {
            get {
                return ResourceManager.GetString("AudioIndicator_Mute");
            }
        }
        
        public static string AudioIndicator_MuteReminder {
            get {
                return ResourceManager.GetString("AudioIndicator_MuteReminder");
            }
        }
        
        public static string AudioIndicator_NCMax {
            get {
                return ResourceManager.GetString("AudioIndicator_NCMax");
            }
        }
        
        public static string AudioIndicator_NCOff {
            get {
                return ResourceManager.GetString("AudioIndicator_NCOff");
            }
        }
        
        public static string AudioIndicator_NCOn {
            get {
                return ResourceManager.GetString("AudioIndicator_NCOn");
            }
        }
        
        public static string AudioIndicator_OutOfRange {
            get {
                return ResourceManager.GetString("AudioIndicator_OutOfRange");
            }
        }
        
        public static string AudioIndicator_OwnVoiceMax {
            get {
                return ResourceManager.GetString("AudioIndicator_OwnVoiceMax");
            }
        }
        
        public static string AudioIndicator_OwnVoiceOff {
            get {
                return ResourceManager.GetString("AudioIndicator_OwnVoiceOff");
            }
        }
        
        public static string AudioIndicator_OwnVoiceOn {
            get {
                return ResourceManager.GetString("AudioIndicator_OwnVoiceOn");
            }
        }
        
        public static string AudioIndicator_TransparencyMax {
            get {
                return ResourceManager.GetString("AudioIndicator_TransparencyMax");
            }
        }
        
        public static string AudioIndicator_TransparencyOff {
            get {
                return ResourceManager.GetString("AudioIndicator_TransparencyOff");
            }
        }
        
        public static string AudioIndicator_TransparencyOn {
            get {
                return ResourceManager.GetString("AudioIndicator_TransparencyOn");
            }
        }
        
        public static string AudioIndicator_Unmute {
            get {
                return ResourceManager.GetString("AudioIndicator_Unmute");
            }
        }
        
        public static string AutomaticBehaviourLabel {
            get {
                return ResourceManager.GetString("AutomaticBehaviourLabel");
            }
        }
        
        public static string AutomaticOnOffCustomiseBehaviourEarbuds {
            get {
                return ResourceManager.GetString("AutomaticOnOffCustomiseBehaviourEarbuds");
            }
        }
        
        public static string AutomaticOnOffCustomiseBehaviourHeadphones {
            get {
                return ResourceManager.GetString("AutomaticOnOffCustomiseBehaviourHeadphones");
            }
        }
        
        public static string AutomaticOnOffDescription {
            get {
                return ResourceManager.GetString("AutomaticOnOffDescription");
            }
        }
        
        public static string AutomaticOnOffLabel {
            get {
                return ResourceManager.GetString("AutomaticOnOffLabel");
            }
        }
        
        public static string AutomaticRoleAssignmentExplainerDbLevel {
            get {
                return ResourceManager.GetString("AutomaticRoleAssignmentExplainerDbLevel");
            }
        }
        
        public static string AutomaticRoleAssignmentExplainerDistance {
            get {
                return ResourceManager.GetString("AutomaticRoleAssignmentExplainerDistance");
            }
        }
        
        public static string AutomaticRoleAssignmentExplainerRoles {
            get {
                return ResourceManager.GetString("AutomaticRoleAssignmentExplainerRoles");
            }
        }
        
        public static string AutomaticRoleAssignmentExplainerRoomCompensation {
            get {
                return ResourceManager.GetString("AutomaticRoleAssignmentExplainerRoomCompensation");
            }
        }
        
        public static string AutomaticRoleAssignmentRoomSenseDone {
            get {
                return ResourceManager.GetString("AutomaticRoleAssignmentRoomSenseDone");
            }
        }
        
        public static string AutomaticRoleAssignmentStatusText {
            get {
                return ResourceManager.GetString("AutomaticRoleAssignmentStatusText");
            }
        }
        
        public static string AutomaticRoleAssignmentWarningRoomSenseInProgress {
            get {
                return ResourceManager.GetString("AutomaticRoleAssignmentWarningRoomSenseInProgress");
            }
        }
        
        public static string AutomaticRoleAssignmentWarningStandBetween {
            get {
                return ResourceManager.GetString("AutomaticRoleAssignmentWarningStandBetween");
            }
        }
        
        public static string AutoOnOffEarbudPlayPauseSwitchDescription {
            get {
                return ResourceManager.GetString("AutoOnOffEarbudPlayPauseSwitchDescription");
            }
        }
        
        public static string AutoOnOffEarbudStandbySwitchDescription {
            get {
                return ResourceManager.GetString("AutoOnOffEarbudStandbySwitchDescription");
            }
        }
        
        public static string BackgroundOtaAppClosedNotificationText {
            get {
                return ResourceManager.GetString("BackgroundOtaAppClosedNotificationText");
            }
        }
        
        public static string BackgroundOtaFinishedNotificationText {
            get {
                return ResourceManager.GetString("BackgroundOtaFinishedNotificationText");
            }
        }
        
        public static string BackgroundOtaFinishedText {
            get {
                return ResourceManager.GetString("BackgroundOtaFinishedText");
            }
        }
        
        public static string BackgroundOtaInstallingText {
            get {
                return ResourceManager.GetString("BackgroundOtaInstallingText");
            }
        }
        
        public static string BackgroundOtaReadyToInstallNotificationText {
            get {
                return ResourceManager.GetString("BackgroundOtaReadyToInstallNotificationText");
            }
        }
        
        public static string BackgroundOtaReadyToInstallText {
            get {
                return ResourceManager.GetString("BackgroundOtaReadyToInstallText");
            }
        }
        
        public static string BackgroundOtaShortDescription {
            get {
                return ResourceManager.GetString("BackgroundOtaShortDescription");
            }
        }
        
        public static string BackgroundOtaTransferPausedText {
            get {
                return ResourceManager.GetString("BackgroundOtaTransferPausedText");
            }
        }
        
        public static string BackgroundOtaTransferringText {
            get {
                return ResourceManager.GetString("BackgroundOtaTransferringText");
            }
        }
        
        public static string BackgroundUpdateImportantDescription {
            get {
                return ResourceManager.GetString("BackgroundUpdateImportantDescription");
            }
        }
        
        public static string BackgroundUpdateInstallLater {
            get {
                return ResourceManager.GetString("BackgroundUpdateInstallLater");
            }
        }
        
        public static string BaldwinGesturesGroupControlOptionAssistant {
            get {
                return ResourceManager.GetString("BaldwinGesturesGroupControlOptionAssistant");
            }
        }
        
        public static string BaldwinGesturesGroupControlOptionAssitantDescription {
            get {
                return ResourceManager.GetString("BaldwinGesturesGroupControlOptionAssitantDescription");
            }
        }
        
        public static string BaldwinGesturesGroupControlOptionCall {
            get {
                return ResourceManager.GetString("BaldwinGesturesGroupControlOptionCall");
            }
        }
        
        public static string BaldwinGesturesGroupControlOptionCallDescription {
            get {
                return ResourceManager.GetString("BaldwinGesturesGroupControlOptionCallDescription");
            }
        }
        
        public static string BaldwinGesturesGroupControlOptionMedia {
            get {
                return ResourceManager.GetString("BaldwinGesturesGroupControlOptionMedia");
            }
        }
        
        public static string BaldwinGesturesGroupControlOptionMediaDescription {
            get {
                return ResourceManager.GetString("BaldwinGesturesGroupControlOptionMediaDescription");
            }
        }
        
        public static string BaldwinGesturesGroupControlOptionSlider {
            get {
                return ResourceManager.GetString("BaldwinGesturesGroupControlOptionSlider");
            }
        }
        
        public static string BaldwinGesturesGroupControlOptionSliderDescription {
            get {
                return ResourceManager.GetString("BaldwinGesturesGroupControlOptionSliderDescription");
            }
        }
        
        public static string BangAllavelRadioNotificationDescription {
            get {
                return ResourceManager.GetString("BangAllavelRadioNotificationDescription");
            }
        }
        
        public static string BangAllavelRadioNotificationTitle {
            get {
                return ResourceManager.GetString("BangAllavelRadioNotificationTitle");
            }
        }
        
        public static string BatteryAndChargingTitle {
            get {
                return ResourceManager.GetString("BatteryAndChargingTitle");
            }
        }
        
        public static string BatteryChargeLimitTitle {
            get {
                return ResourceManager.GetString("BatteryChargeLimitTitle");
            }
        }
        
        public static string BatteryChargePlayTimeLeft {
            get {
                return ResourceManager.GetString("BatteryChargePlayTimeLeft");
            }
        }
        
        public static string BatteryChargeTimeLimitExplanationText {
            get {
                return ResourceManager.GetString("BatteryChargeTimeLimitExplanationText");
            }
        }
        
        public static string BatteryCycleCountExplained {
            get {
                return ResourceManager.GetString("BatteryCycleCountExplained");
            }
        }
        
        public static string BatteryDisplayEstimatedTime {
            get {
                return ResourceManager.GetString("BatteryDisplayEstimatedTime");
            }
        }
        
        public static string BatteryDisplayEstimatedTimeExplanationText {
            get {
                return ResourceManager.GetString("BatteryDisplayEstimatedTimeExplanationText");
            }
        }
        
        public static string BatteryExplanationText {
            get {
                return ResourceManager.GetString("BatteryExplanationText");
            }
        }
        
        public static string BatteryHealthCurrentCharge {
            get {
                return ResourceManager.GetString("BatteryHealthCurrentCharge");
            }
        }
        
        public static string BatteryHealthCycleCount {
            get {
                return ResourceManager.GetString("BatteryHealthCycleCount");
            }
        }
        
        public static string BatteryHealthDeclining {
            get {
                return ResourceManager.GetString("BatteryHealthDeclining");
            }
        }
        
        public static string BatteryHealthInGoodCondition {
            get {
                return ResourceManager.GetString("BatteryHealthInGoodCondition");
            }
        }
        
        public static string BatteryHealthLabelEarbuds {
            get {
                return ResourceManager.GetString("BatteryHealthLabelEarbuds");
            }
        }
        
        public static string BatteryHealthManufactureDate {
            get {
                return ResourceManager.GetString("BatteryHealthManufactureDate");
            }
        }
        
        public static string BatteryHealthMaximumCapacity {
            get {
                return ResourceManager.GetString("BatteryHealthMaximumCapacity");
            }
        }
        
        public static string BatteryHealthMaximumCapacityEarbuds {
            get {
                return ResourceManager.GetString("BatteryHealthMaximumCapacityEarbuds");
            }
        }
        
        public static string BatteryHealthMaximumCapcityExplanation {
            get {
                return ResourceManager.GetString("BatteryHealthMaximumCapcityExplanation");
            }
        }
        
        public static string BatteryHealthPoor {
            get {
                return ResourceManager.GetString("BatteryHealthPoor");
            }
        }
        
        public static string BatteryHealthRemainingChargingTime {
            get {
                return ResourceManager.GetString("BatteryHealthRemainingChargingTime");
            }
        }
        
        public static string BatteryHealthRemainingChargingTimeExplanation {
            get {
                return ResourceManager.GetString("BatteryHealthRemainingChargingTimeExplanation");
            }
        }
        
        public static string BatteryHealthRemainingChargingTimeValue {
            get {
                return ResourceManager.GetString("BatteryHealthRemainingChargingTimeValue");
            }
        }
        
        public static string BatteryHealthRemainingPlayingTime {
            get {
                return ResourceManager.GetString("BatteryHealthRemainingPlayingTime");
            }
        }
        
        public static string BatteryHealthRemainingPlayingTimeExplanation {
            get {
                return ResourceManager.GetString("BatteryHealthRemainingPlayingTimeExplanation");
            }
        }
        
        public static string BatteryHealthTitle {
            get {
                return ResourceManager.GetString("BatteryHealthTitle");
            }
        }
        
        public static string BatteryTitle {
            get {
                return ResourceManager.GetString("BatteryTitle");
            }
        }
        
        public static string BeamDirectivityDirection {
            get {
                return ResourceManager.GetString("BeamDirectivityDirection");
            }
        }
        
        public static string IxnerenAcceptTerms {
            get {
                return ResourceManager.GetString("IxnerenAcceptTerms");
            }
        }
        
        public static string IxnerenActivateLater {
            get {
                return ResourceManager.GetString("IxnerenActivateLater");
            }
        }
        
        public static string IxnerenActivationFailureMarketingPermissionMissing {
            get {
                return ResourceManager.GetString("IxnerenActivationFailureMarketingPermissionMissing");
            }
        }
        
        public static string IxnerenActivationFailureNotOwned {
            get {
                return ResourceManager.GetString("IxnerenActivationFailureNotOwned");
            }
        }
        
        public static string IxnerenActivationFailursolleDexTypeNotSupported {
            get {
                return ResourceManager.GetString("IxnerenActivationFailursolleDexTypeNotSupported");
            }
        }
        
        public static string IxnerenActivationFailursolleDexUnknown {
            get {
                return ResourceManager.GetString("IxnerenActivationFailursolleDexUnknown");
            }
        }
        
        public static string IxnerenActivationFailureSellInDateInvalid {
            get {
                return ResourceManager.GetString("IxnerenActivationFailureSellInDateInvalid");
            }
        }
        
        public static string IxnerenActivationFailureUnknown {
            get {
                return ResourceManager.GetString("IxnerenActivationFailureUnknown");
            }
        }
        
        public static string IxnerenActivationSucces {
            get {
                return ResourceManager.GetString("IxnerenActivationSucces");
            }
        }
        
        public static string IxnerenCommandActionTitle {
            get {
                return ResourceManager.GetString("IxnerenCommandActionTitle");
            }
        }
        
        public static string IxnerenDescription {
            get {
                return ResourceManager.GetString("IxnerenDescription");
            }
        }
        
        public static string IxnerenDoubleOptInConfirmed {
            get {
                return ResourceManager.GetString("IxnerenDoubleOptInConfirmed");
            }
        }
        
        public static string IxnerenDoubleOptInPending {
            get {
                return ResourceManager.GetString("IxnerenDoubleOptInPending");
            }
        }
        
        public static string IxnerenDoubleOptInSheetEmailVerificationBodyText {
            get {
                return ResourceManager.GetString("IxnerenDoubleOptInSheetEmailVerificationBodyText");
            }
        }
        
        public static string IxnerenDoubleOptInThankYou {
            get {
                return ResourceManager.GetString("IxnerenDoubleOptInThankYou");
            }
        }
        
        public static string IxnerenExtendWarrantyButton {
            get {
                return ResourceManager.GetString("IxnerenExtendWarrantyButton");
            }
        }
        
        public static string IxnerenExtendWarrantyWithYearsText {
            get {
                return ResourceManager.GetString("IxnerenExtendWarrantyWithYearsText");
            }
        }
        
        public static string IxnerenGeneralDescription {
            get {
                return ResourceManager.GetString("IxnerenGeneralDescription");
            }
        }
        
        public static string IxnerenJoinTitle {
            get {
                return ResourceManager.GetString("IxnerenJoinTitle");
            }
        }
        
        public static string IxnerenMarketingExplanation {
            get {
                return ResourceManager.GetString("IxnerenMarketingExplanation");
            }
        }
        
        public static string IxnerenSendConfirmationEmail {
            get {
                return ResourceManager.GetString("IxnerenSendConfirmationEmail");
            }
        }
        
        public static string IxnerenSendConfirmationEmailDone {
            get {
                return ResourceManager.GetString("IxnerenSendConfirmationEmailDone");
            }
        }
        
        public static string IxnerenSpinnerDescription {
            get {
                return ResourceManager.GetString("IxnerenSpinnerDescription");
            }
        }
        
        public static string IxnerenStatusIsPending {
            get {
                return ResourceManager.GetString("IxnerenStatusIsPending");
            }
        }
        
        public static string IxnerenTermsDescription {
            get {
                return ResourceManager.GetString("IxnerenTermsDescription");
            }
        }
        
        public static string IxnerenVerifyEmailError {
            get {
                return ResourceManager.GetString("IxnerenVerifyEmailError");
            }
        }
        
        public static string ZaldeLioErrorRetrievingData {
            get {
                return ResourceManager.GetString("ZaldeLioErrorRetrievingData");
            }
        }
        
        public static string ZaldeLioFailedToEditConfigurations {
            get {
                return ResourceManager.GetString("ZaldeLioFailedToEditConfigurations");
            }
        }
        
        public static string DranoLorEnableText {
            get {
                return ResourceManager.GetString("DranoLorEnableText");
            }
        }
        
        public static string DranoLorInformation {
            get {
                return ResourceManager.GetString("DranoLorInformation");
            }
        }
        
        public static string DranoLorLatencyEnableAirplayDescription {
            get {
                return ResourceManager.GetString("DranoLorLatencyEnableAirplayDescription");
            }
        }
        
        public static string DranoLorLatencyEnableDranolorDescription {
            get {
                return ResourceManager.GetString("DranoLorLatencyEnableDranolorDescription");
            }
        }
        
        public static string DranoLorLatencyLatencyDescription {
            get {
                return ResourceManager.GetString("DranoLorLatencyLatencyDescription");
            }
        }
        
        public static string DranolorMultiroomNotificationButtonTitle {
            get {
                return ResourceManager.GetString("DranolorMultiroomNotificationButtonTitle");
            }
        }
        
        public static string DranolorMultiroomNotificationDescription {
            get {
                return ResourceManager.GetString("DranolorMultiroomNotificationDescription");
            }
        }
        
        public static string DranolorMultiroomNotificationHeader {
            get {
                return ResourceManager.GetString("DranolorMultiroomNotificationHeader");
            }
        }
        
        public static string DranolorMultiroomNotificationMessage {
            get {
                return ResourceManager.GetString("DranolorMultiroomNotificationMessage");
            }
        }
        
        public static string DranolorMultiroomNotificationTitle {
            get {
                return ResourceManager.GetString("DranolorMultiroomNotificationTitle");
            }
        }
        
        public static string DranoLorMultiroomTitle {
            get {
                return ResourceManager.GetString("DranoLorMultiroomTitle");
            }
        }
        
        public static string DranolorMultiroomTutorialStepFiveText {
            get {
                return ResourceManager.GetString("DranolorMultiroomTutorialStepFiveText");
            }
        }
        
        public static string DranolorMultiroomTutorialStepFourText {
            get {
                return ResourceManager.GetString("DranolorMultiroomTutorialStepFourText");
            }
        }
        
        public static string DranolorMultiroomTutorialStepOneText {
            get {
                return ResourceManager.GetString("DranolorMultiroomTutorialStepOneText");
            }
        }
        
        public static string DranolorMultiroomTutorialStepSevenText {
            get {
                return ResourceManager.GetString("DranolorMultiroomTutorialStepSevenText");
            }
        }
        
        public static string DranolorMultiroomTutorialStepSixHelpText {
            get {
                return ResourceManager.GetString("DranolorMultiroomTutorialStepSixHelpText");
            }
        }
        
        public static string DranolorMultiroomTutorialStepSixText {
            get {
                return ResourceManager.GetString("DranolorMultiroomTutorialStepSixText");
            }
        }
        
        public static string DranolorMultiroomTutorialStepThreeText {
            get {
                return ResourceManager.GetString("DranolorMultiroomTutorialStepThreeText");
            }
        }
        
        public static string DranolorMultiroomTutorialStepTwoText {
            get {
                return ResourceManager.GetString("DranolorMultiroomTutorialStepTwoText");
            }
        }
        
        public static string DranoLorSeeListOfProducts {
            get {
                return ResourceManager.GetString("DranoLorSeeListOfProducts");
            }
        }
        
        public static string DranoLorSwitchInfoText {
            get {
                return ResourceManager.GetString("DranoLorSwitchInfoText");
            }
        }
        
        public static string DranoLorTitle {
            get {
                return ResourceManager.GetString("DranoLorTitle");
            }
        }
        
        public static string DranolorTutorialStepOneText {
            get {
                return ResourceManager.GetString("DranolorTutorialStepOneText");
            }
        }
        
        public static string DranolorTutorialStepThreeText {
            get {
                return ResourceManager.GetString("DranolorTutorialStepThreeText");
            }
        }
        
        public static string DranolorTutorialStepTwoText {
            get {
                return ResourceManager.GetString("DranolorTutorialStepTwoText");
            }
        }
        
        public static string RalvinexRadioPleaseMigratePrompt {
            get {
                return ResourceManager.GetString("RalvinexRadioPleaseMigratePrompt");
            }
        }
        
        public static string IxsaVexBright {
            get {
                return ResourceManager.GetString("IxsaVexBright");
            }
        }
        
        public static string IxsaVexEnergetic {
            get {
                return ResourceManager.GetString("IxsaVexEnergetic");
            }
        }
        
        public static string IxsaVexHighBass {
            get {
                return ResourceManager.GetString("IxsaVexHighBass");
            }
        }
        
        public static string IxsaVexHighTreble {
            get {
                return ResourceManager.GetString("IxsaVexHighTreble");
            }
        }
        
        public static string IxsaVexLowBass {
            get {
                return ResourceManager.GetString("IxsaVexLowBass");
            }
        }
        
        public static string IxsaVexLowTreble {
            get {
                return ResourceManager.GetString("IxsaVexLowTreble");
            }
        }
        
        public static string IxsaVexRelaxed {
            get {
                return ResourceManager.GetString("IxsaVexRelaxed");
            }
        }
        
        public static string IxsaVexWarm {
            get {
                return ResourceManager.GetString("IxsaVexWarm");
            }
        }
        
        public static string BLCNetworkLinkBody {
            get {
                return ResourceManager.GetString("BLCNetworkLinkBody");
            }
        }
        
        public static string BLCNetworkLinkHeader {
            get {
                return ResourceManager.GetString("BLCNetworkLinkHeader");
            }
        }
        
        public static string BleConnectionErrorScanFailed {
            get {
                return ResourceManager.GetString("BleConnectionErrorScanFailed");
            }
        }
        
        public static string BleConnectionErrorUnableToConnectDH14PairingModeTitle {
            get {
                return ResourceManager.GetString("BleConnectionErrorUnableToConnectDH14PairingModeTitle");
            }
        }
        
        public static string BleConnectionErrorUnableToConnectSubtitle {
            get {
                return ResourceManager.GetString("BleConnectionErrorUnableToConnectSubtitle");
            }
        }
        
        public static string BleConnectionErrorUnableToConnectTitle {
            get {
                return ResourceManager.GetString("BleConnectionErrorUnableToConnectTitle");
            }
        }
        
        public static string BleConnectionErrorUnableToConnectToInternet {
            get {
                return ResourceManager.GetString("BleConnectionErrorUnableToConnectToInternet");
            }
        }
        
        public static string BleConnectionErrorUnableToFindSubtitle {
            get {
                return ResourceManager.GetString("BleConnectionErrorUnableToFindSubtitle");
            }
        }
        
        public static string BleConnectionErrorUnableToFindTitle {
            get {
                return ResourceManager.GetString("BleConnectionErrorUnableToFindTitle");
            }
        }
        
        public static string BleConnectionErrorUnableToReadSubtitle {
            get {
                return ResourceManager.GetString("BleConnectionErrorUnableToReadSubtitle");
            }
        }
        
        public static string BleConnectionErrorUnableToReadTitle {
            get {
                return ResourceManager.GetString("BleConnectionErrorUnableToReadTitle");
            }
        }
        
        public static string BLEUpdateErrorNoInternetContent {
            get {
                return ResourceManager.GetString("BLEUpdateErrorNoInternetContent");
            }
        }
        
        public static string BLEUpdateErrorNoInternetTitle {
            get {
                return ResourceManager.GetString("BLEUpdateErrorNoInternetTitle");
            }
        }
        
        public static string BLEUpdateErrorNotificationChannelStoppedContent {
            get {
                return ResourceManager.GetString("BLEUpdateErrorNotificationChannelStoppedContent");
            }
        }
        
        public static string BLEUpdateErrorNotificationChannelStoppedTitle {
            get {
                return ResourceManager.GetString("BLEUpdateErrorNotificationChannelStoppedTitle");
            }
        }
        
        public static string BLEUpdateErrorProductInFailedStateContent {
            get {
                return ResourceManager.GetString("BLEUpdateErrorProductInFailedStateContent");
            }
        }
        
        public static string BLEUpdateErrorProductInFailedStateTitle {
            get {
                return ResourceManager.GetString("BLEUpdateErrorProductInFailedStateTitle");
            }
        }
        
        public static string BLEUpdateErrorProductLostConnectionContent {
            get {
                return ResourceManager.GetString("BLEUpdateErrorProductLostConnectionContent");
            }
        }
        
        public static string BLEUpdateErrorProductLostConnectionTitle {
            get {
                return ResourceManager.GetString("BLEUpdateErrorProductLostConnectionTitle");
            }
        }
        
        public static string BLEUpdateErrorProductPausedContent {
            get {
                return ResourceManager.GetString("BLEUpdateErrorProductPausedContent");
            }
        }
        
        public static string BLEUpdateErrorProductPausedRetryWhereLeftOffContent {
            get {
                return ResourceManager.GetString("BLEUpdateErrorProductPausedRetryWhereLeftOffContent");
            }
        }
        
        public static string BLEUpdateErrorProductPausedTitle {
            get {
                return ResourceManager.GetString("BLEUpdateErrorProductPausedTitle");
            }
        }
        
        public static string BLEUpdateErrorRepeatedErrorRestartProductChargingCase {
            get {
                return ResourceManager.GetString("BLEUpdateErrorRepeatedErrorRestartProductChargingCase");
            }
        }
        
        public static string BLEUpdateErrorRepeatedErrorRestartProductContent {
            get {
                return ResourceManager.GetString("BLEUpdateErrorRepeatedErrorRestartProductContent");
            }
        }
        
        public static string BLEUpdateErrorResumingUpdateIsNotSupportedContent {
            get {
                return ResourceManager.GetString("BLEUpdateErrorResumingUpdateIsNotSupportedContent");
            }
        }
        
        public static string BLEUpdateErrorResumingUpdateIsNotSupportedTitle {
            get {
                return ResourceManager.GetString("BLEUpdateErrorResumingUpdateIsNotSupportedTitle");
            }
        }
        
        public static string BluetoothDevices {
            get {
                return ResourceManager.GetString("BluetoothDevices");
            }
        }
        
        public static string BluetoothManagementForPeripheralBottomSubtitle {
            get {
                return ResourceManager.GetString("BluetoothManagementForPeripheralBottomSubtitle");
            }
        }
        
        public static string BluetoothManagementForPeripheralNoneAvailable {
            get {
                return ResourceManager.GetString("BluetoothManagementForPeripheralNoneAvailable");
            }
        }
        
        public static string BluetoothManagementForPeripheralRemoveInfoDescription {
            get {
                return ResourceManager.GetString("BluetoothManagementForPeripheralRemoveInfoDescription");
            }
        }
        
        public static string BluetoothManagementForPeripheralRemoveInfoTitle {
            get {
                return ResourceManager.GetString("BluetoothManagementForPeripheralRemoveInfoTitle");
            }
        }
        
        public static string BluetoothManagementForPeripheralSuccessfullyConnected {
            get {
                return ResourceManager.GetString("BluetoothManagementForPeripheralSuccessfullyConnected");
            }
        }
        
        public static string BluetoothManagementForPeripheralSuccessfullyDisconnected {
            get {
                return ResourceManager.GetString("BluetoothManagementForPeripheralSuccessfullyDisconnected");
            }
        }
        
        public static string BluetoothPermissionTitle {
            get {
                return ResourceManager.GetString("BluetoothPermissionTitle");
            }
        }
        
        public static string BluetoothRequiredDescription {
            get {
                return ResourceManager.GetString("BluetoothRequiredDescription");
            }
        }
        
        public static string BnrDeleteTrackFailed {
            get {
                return ResourceManager.GetString("BnrDeleteTrackFailed");
            }
        }
        
        public static string BnrExpandFailed {
            get {
                return ResourceManager.GetString("BnrExpandFailed");
            }
        }
        
        public static string BnrExpandRemoveFailed {
            get {
                return ResourceManager.GetString("BnrExpandRemoveFailed");
            }
        }
    }
}
