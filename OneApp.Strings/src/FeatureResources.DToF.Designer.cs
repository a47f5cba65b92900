namespace OneApp.Strings {
    public static partial class FeatureResources {
        
        public static string DiagnosticsBluetoothLower {
            get {
                return ResourceManager.GetString("DiagnosticsBluetoothLower");
            }
        }
        
        public static string DiagnosticsCannotMoveYourSpeaker {
            get {
                return ResourceManager.GetString("DiagnosticsCannotMoveYourSpeaker");
            }
        }
        
        public static string DiagnosticsEnabled {
            get {
                return ResourceManager.GetString("DiagnosticsEnabled");
            }
        }
        
        public static string DiagnosticsError {
            get {
                return ResourceManager.GetString("DiagnosticsError");
            }
        }
        
        public static string MissingBluetoothConnectionDialogTitle {
            get {
                return ResourceManager.GetString("MissingBluetoothConnectionDialogTitle");
            }
        }
        
        public static string MissingBluetoothConnectionEarbudDialogText {
            get {
                return ResourceManager.GetString("MissingBluetoothConnectionEarbudDialogText");
            }
        }
        
        public static string MissingBluetoothConnectionHeadphoneDialogText {
            get {
                return ResourceManager.GetString("MissingBluetoothConnectionHeadphoneDialogText");
            }
        }
        
        public static string MissingBluetoothConnectionEarbudCaseDialogText {
            get {
                return ResourceManager.GetString("MissingBluetoothConnectionEarbudCaseDialogText");
            }
        }
        
        public static string DiagnosticsEvaluationAllCredentialsValid {
            get {
                return ResourceManager.GetString("DiagnosticsEvaluationAllCredentialsValid");
            }
        }
        
        public static string DiagnosticsEvaluationCheckingForUpdates {
            get {
                return ResourceManager.GetString("DiagnosticsEvaluationCheckingForUpdates");
            }
        }
        
        public static string DiagnosticsEvaluationCredentialsMissingFor {
            get {
                return ResourceManager.GetString("DiagnosticsEvaluationCredentialsMissingFor");
            }
        }
        
        public static string DiagnosticsEvaluationFailedToContactProduct {
            get {
                return ResourceManager.GetString("DiagnosticsEvaluationFailedToContactProduct");
            }
        }
        
        public static string DiagnosticsEvaluationFailedToObtainData {
            get {
                return ResourceManager.GetString("DiagnosticsEvaluationFailedToObtainData");
            }
        }
        
        public static string DiagnosticsEvaluationIdentificationSuccess {
            get {
                return ResourceManager.GetString("DiagnosticsEvaluationIdentificationSuccess");
            }
        }
        
        public static string DiagnosticsEvaluationIncorrectlyOffline {
            get {
                return ResourceManager.GetString("DiagnosticsEvaluationIncorrectlyOffline");
            }
        }
        
        public static string DiagnosticsEvaluationIncorrectlyOnline {
            get {
                return ResourceManager.GetString("DiagnosticsEvaluationIncorrectlyOnline");
            }
        }
        
        public static string DiagnosticsEvaluationNoDataFound {
            get {
                return ResourceManager.GetString("DiagnosticsEvaluationNoDataFound");
            }
        }
        
        public static string DiagnosticsEvaluationNoIssues {
            get {
                return ResourceManager.GetString("DiagnosticsEvaluationNoIssues");
            }
        }
        
        public static string DiagnosticsEvaluationNoUpdates {
            get {
                return ResourceManager.GetString("DiagnosticsEvaluationNoUpdates");
            }
        }
        
        public static string DiagnosticsEvaluationPending {
            get {
                return ResourceManager.GetString("DiagnosticsEvaluationPending");
            }
        }
        
        public static string DiagnosticsEvaluationUnableToDetermine {
            get {
                return ResourceManager.GetString("DiagnosticsEvaluationUnableToDetermine");
            }
        }
        
        public static string DiagnosticsEvaluationUnavailable {
            get {
                return ResourceManager.GetString("DiagnosticsEvaluationUnavailable");
            }
        }
        
        public static string DiagnosticsEvaluationUpdateIsAvailable {
            get {
                return ResourceManager.GetString("DiagnosticsEvaluationUpdateIsAvailable");
            }
        }
        
        public static string DiagnosticsFAQGuidelinesHeader {
            get {
                return ResourceManager.GetString("DiagnosticsFAQGuidelinesHeader");
            }
        }
        
        public static string DiagnosticsFAQHeader {
            get {
                return ResourceManager.GetString("DiagnosticsFAQHeader");
            }
        }
        
        public static string DiagnosticsGuidesHeader {
            get {
                return ResourceManager.GetString("DiagnosticsGuidesHeader");
            }
        }
        
        public static string DiagnosticsGuidesUserGuide {
            get {
                return ResourceManager.GetString("DiagnosticsGuidesUserGuide");
            }
        }
        
        public static string DiagnosticsInternetConnection {
            get {
                return ResourceManager.GetString("DiagnosticsInternetConnection");
            }
        }
        
        public static string DiagnosticsIP {
            get {
                return ResourceManager.GetString("DiagnosticsIP");
            }
        }
        
        public static string DiagnosticsLookingForProduct {
            get {
                return ResourceManager.GetString("DiagnosticsLookingForProduct");
            }
        }
        
        public static string DiagnosticsMovsolleDexToOptimise {
            get {
                return ResourceManager.GetString("DiagnosticsMovsolleDexToOptimise");
            }
        }
        
        public static string DiagnosticsMoveSpeakerSubTitle {
            get {
                return ResourceManager.GetString("DiagnosticsMoveSpeakerSubTitle");
            }
        }
        
        public static string DiagnosticsMoveSpeakerTitle {
            get {
                return ResourceManager.GetString("DiagnosticsMoveSpeakerTitle");
            }
        }
        
        public static string DiagnosticsNoBluetoothProducts {
            get {
                return ResourceManager.GetString("DiagnosticsNoBluetoothProducts");
            }
        }
        
        public static string DiagnosticsNotAvailable {
            get {
                return ResourceManager.GetString("DiagnosticsNotAvailable");
            }
        }
        
        public static string DiagnosticsNotEnabled {
            get {
                return ResourceManager.GetString("DiagnosticsNotEnabled");
            }
        }
        
        public static string DiagnosticsNotificationTryMoveYourSpeakerCloser {
            get {
                return ResourceManager.GetString("DiagnosticsNotificationTryMoveYourSpeakerCloser");
            }
        }
        
        public static string DiagnosticsNoWifiProducts {
            get {
                return ResourceManager.GetString("DiagnosticsNoWifiProducts");
            }
        }
        
        public static string DiagnosticsOptimal {
            get {
                return ResourceManager.GetString("DiagnosticsOptimal");
            }
        }
        
        public static string DiagnosticsOptimiseBluetoothAndSetup {
            get {
                return ResourceManager.GetString("DiagnosticsOptimiseBluetoothAndSetup");
            }
        }
        
        public static string DiagnosticsOptimiseSetup {
            get {
                return ResourceManager.GetString("DiagnosticsOptimiseSetup");
            }
        }
        
        public static string DiagnosticsOptimiseWifiAndSetup {
            get {
                return ResourceManager.GetString("DiagnosticsOptimiseWifiAndSetup");
            }
        }
        
        public static string DiagnosticsPrivacySettings {
            get {
                return ResourceManager.GetString("DiagnosticsPrivacySettings");
            }
        }
        
        public static string DiagnosticsProductAirPlay {
            get {
                return ResourceManager.GetString("DiagnosticsProductAirPlay");
            }
        }
        
        public static string DiagnosticsProductDranoLor {
            get {
                return ResourceManager.GetString("DiagnosticsProductDranoLor");
            }
        }
        
        public static string DiagnosticsProductConnectionLost {
            get {
                return ResourceManager.GetString("DiagnosticsProductConnectionLost");
            }
        }
        
        public static string DiagnosticsProductConnectionRecovered {
            get {
                return ResourceManager.GetString("DiagnosticsProductConnectionRecovered");
            }
        }
        
        public static string DiagnosticsProductDetails {
            get {
                return ResourceManager.GetString("DiagnosticsProductDetails");
            }
        }
        
        public static string DiagnosticsProductInfoLabelSoftware {
            get {
                return ResourceManager.GetString("DiagnosticsProductInfoLabelSoftware");
            }
        }
        
        public static string DiagnosticsProductNotConnected {
            get {
                return ResourceManager.GetString("DiagnosticsProductNotConnected");
            }
        }
        
        public static string DiagnosticsProductSendingReport {
            get {
                return ResourceManager.GetString("DiagnosticsProductSendingReport");
            }
        }
        
        public static string DiagnosticsProductSoftwareUpdateInfoMessage {
            get {
                return ResourceManager.GetString("DiagnosticsProductSoftwareUpdateInfoMessage");
            }
        }
        
        public static string DiagnosticsProductStatusHeader {
            get {
                return ResourceManager.GetString("DiagnosticsProductStatusHeader");
            }
        }
        
        public static string DiagnosticsProductStatusInternetConnectivity {
            get {
                return ResourceManager.GetString("DiagnosticsProductStatusInternetConnectivity");
            }
        }
        
        public static string DiagnosticsProductStatusProductCommunication {
            get {
                return ResourceManager.GetString("DiagnosticsProductStatusProductCommunication");
            }
        }
        
        public static string DiagnosticsProductStatusRemoteSupport {
            get {
                return ResourceManager.GetString("DiagnosticsProductStatusRemoteSupport");
            }
        }
        
        public static string DiagnosticsProductStatusSoftwareUpdate {
            get {
                return ResourceManager.GetString("DiagnosticsProductStatusSoftwareUpdate");
            }
        }
        
        public static string DiagnosticsProductStatusSystemConfig {
            get {
                return ResourceManager.GetString("DiagnosticsProductStatusSystemConfig");
            }
        }
        
        public static string DiagnosticsProductStatusWirelessSignalQuality {
            get {
                return ResourceManager.GetString("DiagnosticsProductStatusWirelessSignalQuality");
            }
        }
        
        public static string DiagnosticsProductSummaryTypeStatus {
            get {
                return ResourceManager.GetString("DiagnosticsProductSummaryTypeStatus");
            }
        }
        
        public static string DiagnosticsProductViewTitle {
            get {
                return ResourceManager.GetString("DiagnosticsProductViewTitle");
            }
        }
        
        public static string DiagnosticsProductWeakWiFiInfoMessage {
            get {
                return ResourceManager.GetString("DiagnosticsProductWeakWiFiInfoMessage");
            }
        }
        
        public static string DiagnosticsReconnect {
            get {
                return ResourceManager.GetString("DiagnosticsReconnect");
            }
        }
        
        public static string DiagnosticsReconnectingInfoMessage1 {
            get {
                return ResourceManager.GetString("DiagnosticsReconnectingInfoMessage1");
            }
        }
        
        public static string DiagnosticsReconnectingInfoMessage2 {
            get {
                return ResourceManager.GetString("DiagnosticsReconnectingInfoMessage2");
            }
        }
        
        public static string DiagnosticsReconnectingInfoMessage3 {
            get {
                return ResourceManager.GetString("DiagnosticsReconnectingInfoMessage3");
            }
        }
        
        public static string DiagnosticsReconnectingInfoMessage4 {
            get {
                return ResourceManager.GetString("DiagnosticsReconnectingInfoMessage4");
            }
        }
        
        public static string DiagnosticsReportDescription {
            get {
                return ResourceManager.GetString("DiagnosticsReportDescription");
            }
        }
        
        public static string DiagnosticsReportDescriptionTitle {
            get {
                return ResourceManager.GetString("DiagnosticsReportDescriptionTitle");
            }
        }
        
        public static string DiagnosticsReportSend {
            get {
                return ResourceManager.GetString("DiagnosticsReportSend");
            }
        }
        
        public static string DiagnosticsReportSendReport {
            get {
                return ResourceManager.GetString("DiagnosticsReportSendReport");
            }
        }
        
        public static string DiagnosticsResetFactorySettings {
            get {
                return ResourceManager.GetString("DiagnosticsResetFactorySettings");
            }
        }
        
        public static string DiagnosticsResetProduct {
            get {
                return ResourceManager.GetString("DiagnosticsResetProduct");
            }
        }
        
        public static string DiagnosticsRestartProduct {
            get {
                return ResourceManager.GetString("DiagnosticsRestartProduct");
            }
        }
        
        public static string DiagnosticsRouter {
            get {
                return ResourceManager.GetString("DiagnosticsRouter");
            }
        }
        
        public static string DiagnosticsScanWIFI {
            get {
                return ResourceManager.GetString("DiagnosticsScanWIFI");
            }
        }
        
        public static string DiagnosticsSendMessage {
            get {
                return ResourceManager.GetString("DiagnosticsSendMessage");
            }
        }
        
        public static string DiagnosticsSetupHeader {
            get {
                return ResourceManager.GetString("DiagnosticsSetupHeader");
            }
        }
        
        public static string DiagnosticsSetupViewTitle {
            get {
                return ResourceManager.GetString("DiagnosticsSetupViewTitle");
            }
        }
        
        public static string DiagnosticsSoftwareInfo {
            get {
                return ResourceManager.GetString("DiagnosticsSoftwareInfo");
            }
        }
        
        public static string DiagnosticsSoftwareVersion {
            get {
                return ResourceManager.GetString("DiagnosticsSoftwareVersion");
            }
        }
        
        public static string DiagnosticsSummaryAll {
            get {
                return ResourceManager.GetString("DiagnosticsSummaryAll");
            }
        }
        
        public static string DiagnosticsSummaryIssuesOnly {
            get {
                return ResourceManager.GetString("DiagnosticsSummaryIssuesOnly");
            }
        }
        
        public static string DiagnosticsSystemConfiguration {
            get {
                return ResourceManager.GetString("DiagnosticsSystemConfiguration");
            }
        }
        
        public static string DiagnosticsTips {
            get {
                return ResourceManager.GetString("DiagnosticsTips");
            }
        }
        
        public static string DiagnosticsTipsProduct {
            get {
                return ResourceManager.GetString("DiagnosticsTipsProduct");
            }
        }
        
        public static string DiagnosticsTroubleshoot {
            get {
                return ResourceManager.GetString("DiagnosticsTroubleshoot");
            }
        }
        
        public static string DiagnosticsWeakLabel {
            get {
                return ResourceManager.GetString("DiagnosticsWeakLabel");
            }
        }
        
        public static string DiagnosticsWIFIEthernet {
            get {
                return ResourceManager.GetString("DiagnosticsWIFIEthernet");
            }
        }
        
        public static string DiagnosticsWiFiInfo {
            get {
                return ResourceManager.GetString("DiagnosticsWiFiInfo");
            }
        }
        
        public static string DiagnosticsWiFiName {
            get {
                return ResourceManager.GetString("DiagnosticsWiFiName");
            }
        }
        
        public static string DiagnosticsWiFiSignal {
            get {
                return ResourceManager.GetString("DiagnosticsWiFiSignal");
            }
        }
        
        public static string DiagnosticsWirelessConnectionProductResultExcellent {
            get {
                return ResourceManager.GetString("DiagnosticsWirelessConnectionProductResultExcellent");
            }
        }
        
        public static string DiagnosticsWirelessConnectionProductResultGood {
            get {
                return ResourceManager.GetString("DiagnosticsWirelessConnectionProductResultGood");
            }
        }
        
        public static string DiagnosticsWirelessConnectionProductResultPoor {
            get {
                return ResourceManager.GetString("DiagnosticsWirelessConnectionProductResultPoor");
            }
        }
        
        public static string DiagnosticsWirelessConnectionProductResultUnknown {
            get {
                return ResourceManager.GetString("DiagnosticsWirelessConnectionProductResultUnknown");
            }
        }
        
        public static string DiagnosticsWirelessQuality {
            get {
                return ResourceManager.GetString("DiagnosticsWirelessQuality");
            }
        }
        
        public static string DialogBluetoothNotAvailableText {
            get {
                return ResourceManager.GetString("DialogBluetoothNotAvailableText");
            }
        }
        
        public static string DialogContinuePromptTitle {
            get {
                return ResourceManager.GetString("DialogContinuePromptTitle");
            }
        }
        
        public static string DialogOpenSettingsToEnableBluetoothText {
            get {
                return ResourceManager.GetString("DialogOpenSettingsToEnableBluetoothText");
            }
        }
        
        public static string DialogOpenSettingsToEnableBluetoothTitle {
            get {
                return ResourceManager.GetString("DialogOpenSettingsToEnableBluetoothTitle");
            }
        }
        
        public static string DigitalPowerlinkDescription {
            get {
                return ResourceManager.GetString("DigitalPowerlinkDescription");
            }
        }
        
        public static string DigitalPowerlinkMetaText {
            get {
                return ResourceManager.GetString("DigitalPowerlinkMetaText");
            }
        }
        
        public static string DisabledToastMessageBassTreble {
            get {
                return ResourceManager.GetString("DisabledToastMessageBassTreble");
            }
        }
        
        public static string DisabledToastMessageIxsavex {
            get {
                return ResourceManager.GetString("DisabledToastMessageIxsavex");
            }
        }
        
        public static string DisabledToastMessageDirectivity {
            get {
                return ResourceManager.GetString("DisabledToastMessageDirectivity");
            }
        }
        
        public static string DisabledToastMessageFavourites {
            get {
                return ResourceManager.GetString("DisabledToastMessageFavourites");
            }
        }
        
        public static string DisabledToastMessageLoudness {
            get {
                return ResourceManager.GetString("DisabledToastMessageLoudness");
            }
        }
        
        public static string DisabledToastMessageVolumePlayPause {
            get {
                return ResourceManager.GetString("DisabledToastMessageVolumePlayPause");
            }
        }
        
        public static string DisableNearTapTitle {
            get {
                return ResourceManager.GetString("DisableNearTapTitle");
            }
        }
        
        public static string DisagreeToTerms {
            get {
                return ResourceManager.GetString("DisagreeToTerms");
            }
        }
        
        public static string DisconnectCurrentSpotifyUser {
            get {
                return ResourceManager.GetString("DisconnectCurrentSpotifyUser");
            }
        }
        
        public static string DiscoverDialogErrorText {
            get {
                return ResourceManager.GetString("DiscoverDialogErrorText");
            }
        }
        
        public static string DLNANotReachable {
            get {
                return ResourceManager.GetString("DLNANotReachable");
            }
        }
        
        public static string DlnaServerBrowseCouldNotRetrieveContent {
            get {
                return ResourceManager.GetString("DlnaServerBrowseCouldNotRetrieveContent");
            }
        }
        
        public static string DlnaServerCouldNotLoadGoHome {
            get {
                return ResourceManager.GetString("DlnaServerCouldNotLoadGoHome");
            }
        }
        
        public static string DlnaServerFailedToAdd {
            get {
                return ResourceManager.GetString("DlnaServerFailedToAdd");
            }
        }
        
        public static string DlnaServerFailedToRemove {
            get {
                return ResourceManager.GetString("DlnaServerFailedToRemove");
            }
        }
        
        public static string DlnaServersDiscoveredServers {
            get {
                return ResourceManager.GetString("DlnaServersDiscoveredServers");
            }
        }
        
        public static string DlnaServersInfoControlNothingFound {
            get {
                return ResourceManager.GetString("DlnaServersInfoControlNothingFound");
            }
        }
        
        public static string DlnaServersLabelHeader {
            get {
                return ResourceManager.GetString("DlnaServersLabelHeader");
            }
        }
        
        public static string DlnaServersNoDlnaServersFoundYet {
            get {
                return ResourceManager.GetString("DlnaServersNoDlnaServersFoundYet");
            }
        }
        
        public static string DlnaUnknownError {
            get {
                return ResourceManager.GetString("DlnaUnknownError");
            }
        }
        
        public static string DoItManually {
            get {
                return ResourceManager.GetString("DoItManually");
            }
        }
        
        public static string DongleDisconnectionMessage {
            get {
                return ResourceManager.GetString("DongleDisconnectionMessage");
            }
        }
        
        public static string DPLBadConnection {
            get {
                return ResourceManager.GetString("DPLBadConnection");
            }
        }
        
        public static string DPLSpeakerWisaConnected {
            get {
                return ResourceManager.GetString("DPLSpeakerWisaConnected");
            }
        }
        
        public static string DspFilterCornerLabel {
            get {
                return ResourceManager.GetString("DspFilterCornerLabel");
            }
        }
        
        public static string DspFilterFreeLabel {
            get {
                return ResourceManager.GetString("DspFilterFreeLabel");
            }
        }
        
        public static string DspFilterTableLabel {
            get {
                return ResourceManager.GetString("DspFilterTableLabel");
            }
        }
        
        public static string DspFilterWallLabel {
            get {
                return ResourceManager.GetString("DspFilterWallLabel");
            }
        }
        
        public static string EabudsVolumeControlsGuideDescription {
            get {
                return ResourceManager.GetString("EabudsVolumeControlsGuideDescription");
            }
        }
        
        public static string EarbudOnlyNearTapDescription {
            get {
                return ResourceManager.GetString("EarbudOnlyNearTapDescription");
            }
        }
        
        public static string EdgeSetupBracketLabelBody {
            get {
                return ResourceManager.GetString("EdgeSetupBracketLabelBody");
            }
        }
        
        public static string EdgeSetupBracketLabelHeader {
            get {
                return ResourceManager.GetString("EdgeSetupBracketLabelHeader");
            }
        }
        
        public static string EdgeSetupDirectionalSoundBody {
            get {
                return ResourceManager.GetString("EdgeSetupDirectionalSoundBody");
            }
        }
        
        public static string EdgeSetupDirectionalSoundHeader {
            get {
                return ResourceManager.GetString("EdgeSetupDirectionalSoundHeader");
            }
        }
        
        public static string EdgeSetupFabricCoverLabelBody {
            get {
                return ResourceManager.GetString("EdgeSetupFabricCoverLabelBody");
            }
        }
        
        public static string EdgeSetupFabricCoverLabelHeader {
            get {
                return ResourceManager.GetString("EdgeSetupFabricCoverLabelHeader");
            }
        }
        
        public static string EdgeSetupPowerCableLabelBody {
            get {
                return ResourceManager.GetString("EdgeSetupPowerCableLabelBody");
            }
        }
        
        public static string EdgeSetupPowerCableLabelHeader {
            get {
                return ResourceManager.GetString("EdgeSetupPowerCableLabelHeader");
            }
        }
        
        public static string EdgeSetupRubberCoverLabelBody {
            get {
                return ResourceManager.GetString("EdgeSetupRubberCoverLabelBody");
            }
        }
        
        public static string EdgeSetupRubberCoverLabelHeader {
            get {
                return ResourceManager.GetString("EdgeSetupRubberCoverLabelHeader");
            }
        }
        
        public static string EdgeSetupSoundDirectionProgressMessage {
            get {
                return ResourceManager.GetString("EdgeSetupSoundDirectionProgressMessage");
            }
        }
        
        public static string EdgeSetupSoundDirectionTypeLeft {
            get {
                return ResourceManager.GetString("EdgeSetupSoundDirectionTypeLeft");
            }
        }
        
        public static string EdgeSetupSoundDirectionTypeOmni {
            get {
                return ResourceManager.GetString("EdgeSetupSoundDirectionTypeOmni");
            }
        }
        
        public static string EdgeSetupSoundDirectionTypeRight {
            get {
                return ResourceManager.GetString("EdgeSetupSoundDirectionTypeRight");
            }
        }
        
        public static string EditListeningPosition {
            get {
                return ResourceManager.GetString("EditListeningPosition");
            }
        }
        
        public static string EmptyMediaDLNAServersUnreachable {
            get {
                return ResourceManager.GetString("EmptyMediaDLNAServersUnreachable");
            }
        }
        
        public static string EmptyMediaNoDataInstructions {
            get {
                return ResourceManager.GetString("EmptyMediaNoDataInstructions");
            }
        }
        
        public static string EmptyMediaNoRadioFavouritesInstructions {
            get {
                return ResourceManager.GetString("EmptyMediaNoRadioFavouritesInstructions");
            }
        }
        
        public static string EmptyMediaNoRadioInstructions {
            get {
                return ResourceManager.GetString("EmptyMediaNoRadioInstructions");
            }
        }
        
        public static string EmptyMediaRemovedEverything {
            get {
                return ResourceManager.GetString("EmptyMediaRemovedEverything");
            }
        }
        
        public static string EnableBOModeBody {
            get {
                return ResourceManager.GetString("EnableBOModeBody");
            }
        }
        
        public static string EnableBOModeDescription {
            get {
                return ResourceManager.GetString("EnableBOModeDescription");
            }
        }
        
        public static string EnableBOModeEnsureTVSetupDescription {
            get {
                return ResourceManager.GetString("EnableBOModeEnsureTVSetupDescription");
            }
        }
        
        public static string EnableBOModeEnsureTVSetupTitle {
            get {
                return ResourceManager.GetString("EnableBOModeEnsureTVSetupTitle");
            }
        }
        
        public static string EnableBOModeTitle {
            get {
                return ResourceManager.GetString("EnableBOModeTitle");
            }
        }
        
        public static string EnableWifiOnYourDeviceDescription {
            get {
                return ResourceManager.GetString("EnableWifiOnYourDeviceDescription");
            }
        }
        
        public static string EncryptionLabel {
            get {
                return ResourceManager.GetString("EncryptionLabel");
            }
        }
        
        public static string ErrorExternalMicrophoneMissing {
            get {
                return ResourceManager.GetString("ErrorExternalMicrophoneMissing");
            }
        }
        
        public static string ErrorExternalMicrophoneMissingDescription {
            get {
                return ResourceManager.GetString("ErrorExternalMicrophoneMissingDescription");
            }
        }
        
        public static string ErrorInternal {
            get {
                return ResourceManager.GetString("ErrorInternal");
            }
        }
        
        public static string ErrorInternalDescription {
            get {
                return ResourceManager.GetString("ErrorInternalDescription");
            }
        }
        
        public static string ErrorMicrophoneMuted {
            get {
                return ResourceManager.GetString("ErrorMicrophoneMuted");
            }
        }
        
        public static string ErrorMicrophoneMutedDescription {
            get {
                return ResourceManager.GetString("ErrorMicrophoneMutedDescription");
            }
        }
        
        public static string ErrorMicrophoneSwitchedOff {
            get {
                return ResourceManager.GetString("ErrorMicrophoneSwitchedOff");
            }
        }
        
        public static string ErrorMicrophoneSwitchedOffDescription {
            get {
                return ResourceManager.GetString("ErrorMicrophoneSwitchedOffDescription");
            }
        }
        
        public static string ErrorNoisyEnvironment {
            get {
                return ResourceManager.GetString("ErrorNoisyEnvironment");
            }
        }
        
        public static string ErrorNoisyEnvironmentDescription {
            get {
                return ResourceManager.GetString("ErrorNoisyEnvironmentDescription");
            }
        }
        
        public static string ErrorProductUnresponsive {
            get {
                return ResourceManager.GetString("ErrorProductUnresponsive");
            }
        }
        
        public static string ErrorProductUnresponsiveDescription {
            get {
                return ResourceManager.GetString("ErrorProductUnresponsiveDescription");
            }
        }
        
        public static string ErrorSpeakerMeasurementFailed {
            get {
                return ResourceManager.GetString("ErrorSpeakerMeasurementFailed");
            }
        }
        
        public static string ErrorSpeakerMeasurementFailedDescription {
            get {
                return ResourceManager.GetString("ErrorSpeakerMeasurementFailedDescription");
            }
        }
        
        public static string EXError_ResetupInstructions_Body {
            get {
                return ResourceManager.GetString("EXError_ResetupInstructions_Body");
            }
        }
        
        public static string ExpandAirPlayMultiroomNotEnabledLabel {
            get {
                return ResourceManager.GetString("ExpandAirPlayMultiroomNotEnabledLabel");
            }
        }
        
        public static string ExpandFAQText {
            get {
                return ResourceManager.GetString("ExpandFAQText");
            }
        }
        
        public static string ExpandLabelGroup {
            get {
                return ResourceManager.GetString("ExpandLabelGroup");
            }
        }
        
        public static string ExpandLabelLeaderSubtitle {
            get {
                return ResourceManager.GetString("ExpandLabelLeaderSubtitle");
            }
        }
        
        public static string ExpandMenuExpand {
            get {
                return ResourceManager.GetString("ExpandMenuExpand");
            }
        }
        
        public static string ExpandMenuHelp {
            get {
                return ResourceManager.GetString("ExpandMenuHelp");
            }
        }
        
        public static string ExpandMultiRoomNotSupported {
            get {
                return ResourceManager.GetString("ExpandMultiRoomNotSupported");
            }
        }
        
        public static string ExpandNoExpandablsolleDexsInfo {
            get {
                return ResourceManager.GetString("ExpandNoExpandablsolleDexsInfo");
            }
        }
        
        public static string ExpandNoProductToExpandTo {
            get {
                return ResourceManager.GetString("ExpandNoProductToExpandTo");
            }
        }
        
        public static string ExpandOnlyOnsolleDexHeaderText {
            get {
                return ResourceManager.GetString("ExpandOnlyOnsolleDexHeaderText");
            }
        }
        
        public static string ExpandSelectedProductUnreachable {
            get {
                return ResourceManager.GetString("ExpandSelectedProductUnreachable");
            }
        }
        
        public static string ExpandSourceNotSupportedLabel {
            get {
                return ResourceManager.GetString("ExpandSourceNotSupportedLabel");
            }
        }
        
        public static string ExpandStartExperienceGuide {
            get {
                return ResourceManager.GetString("ExpandStartExperienceGuide");
            }
        }
        
        public static string ExpandYourSetup {
            get {
                return ResourceManager.GetString("ExpandYourSetup");
            }
        }
        
        public static string ExperienceTheTheatre {
            get {
                return ResourceManager.GetString("ExperienceTheTheatre");
            }
        }
        
        public static string ExperienceTidalFreeTrialLabel {
            get {
                return ResourceManager.GetString("ExperienceTidalFreeTrialLabel");
            }
        }
        
        public static string ExtendedWarrantyExplanationLong {
            get {
                return ResourceManager.GetString("ExtendedWarrantyExplanationLong");
            }
        }
        
        public static string ExtendedWarrantyTitle {
            get {
                return ResourceManager.GetString("ExtendedWarrantyTitle");
            }
        }
        
        public static string ExternalSpeakerFlipDescription {
            get {
                return ResourceManager.GetString("ExternalSpeakerFlipDescription");
            }
        }
        
        public static string ExternalSpeakerFlipTitle {
            get {
                return ResourceManager.GetString("ExternalSpeakerFlipTitle");
            }
        }
        
        public static string ExternalSpeakerRemoveBody {
            get {
                return ResourceManager.GetString("ExternalSpeakerRemoveBody");
            }
        }
        
        public static string ExternalSpeakerRemoveBodyWithListeningPositions {
            get {
                return ResourceManager.GetString("ExternalSpeakerRemoveBodyWithListeningPositions");
            }
        }
        
        public static string ExternalSpeakerRemoveHeader {
            get {
                return ResourceManager.GetString("ExternalSpeakerRemoveHeader");
            }
        }
        
        public static string ExternalSpeakerSwitchFlipped {
            get {
                return ResourceManager.GetString("ExternalSpeakerSwitchFlipped");
            }
        }
        
        public static string FailedConnectingToXbox {
            get {
                return ResourceManager.GetString("FailedConnectingToXbox");
            }
        }
        
        public static string FailedToDisconnectCurrentSpotifyUser {
            get {
                return ResourceManager.GetString("FailedToDisconnectCurrentSpotifyUser");
            }
        }
        
        public static string FailedToFetchMozartPresets {
            get {
                return ResourceManager.GetString("FailedToFetchMozartPresets");
            }
        }
        
        public static string FailedToGetPlaylistDescription {
            get {
                return ResourceManager.GetString("FailedToGetPlaylistDescription");
            }
        }
        
        public static string FavouriteAirPlay {
            get {
                return ResourceManager.GetString("FavouriteAirPlay");
            }
        }
        
        public static string FavouriteAlexa {
            get {
                return ResourceManager.GetString("FavouriteAlexa");
            }
        }
        
        public static string FavouriteBluetooth {
            get {
                return ResourceManager.GetString("FavouriteBluetooth");
            }
        }
        
        public static string FavouriteDeezer {
            get {
                return ResourceManager.GetString("FavouriteDeezer");
            }
        }
        
        public static string FavouriteDescription {
            get {
                return ResourceManager.GetString("FavouriteDescription");
            }
        }
        
        public static string FavouriteLineIn {
            get {
                return ResourceManager.GetString("FavouriteLineIn");
            }
        }
        
        public static string FavouriteNetRadio {
            get {
                return ResourceManager.GetString("FavouriteNetRadio");
            }
        }
        
        public static string FavouriteNetRadioControlCard {
            get {
                return ResourceManager.GetString("FavouriteNetRadioControlCard");
            }
        }
        
        public static string FavouritePresetFailed {
            get {
                return ResourceManager.GetString("FavouritePresetFailed");
            }
        }
        
        public static string FavouriteSpdif {
            get {
                return ResourceManager.GetString("FavouriteSpdif");
            }
        }
        
        public static string FavouriteSpotify {
            get {
                return ResourceManager.GetString("FavouriteSpotify");
            }
        }
        
        public static string FavouriteStandbyDescription {
            get {
                return ResourceManager.GetString("FavouriteStandbyDescription");
            }
        }
    }
}
