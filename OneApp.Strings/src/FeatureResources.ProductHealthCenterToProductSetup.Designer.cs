namespace OneApp.Strings {
    /// <summary>
    ///   A strongly-typed resource class, for looking up localized strings, etc.
    /// </summary>
    public static partial class FeatureResources {
        public static string ProductHealthCenterUploadFilesPickImagesButton {
            get {
                return ResourceManager.GetString("ProductHealthCenterUploadFilesPickImagesButton");
            }
        }
        
        public static string ProductHealthCenterUploadFilesTitle {
            get {
                return ResourceManager.GetString("ProductHealthCenterUploadFilesTitle");
            }
        }
        
        public static string ProductHealthCenterUploadFilesUploadButton {
            get {
                return ResourceManager.GetString("ProductHealthCenterUploadFilesUploadButton");
            }
        }
        
        public static string ProductInfoAboutLabel {
            get {
                return ResourceManager.GetString("ProductInfoAboutLabel");
            }
        }
        
        public static string ProductInfoCaseSoftwareLabel {
            get {
                return ResourceManager.GetString("ProductInfoCaseSoftwareLabel");
            }
        }
        
        public static string ProductInfoCastLabel {
            get {
                return ResourceManager.GetString("ProductInfoCastLabel");
            }
        }
        
        public static string ProductInfoCastLabelUnreachable {
            get {
                return ResourceManager.GetString("ProductInfoCastLabelUnreachable");
            }
        }
        
        public static string ProductInfoCastLearnTitle {
            get {
                return ResourceManager.GetString("ProductInfoCastLearnTitle");
            }
        }
        
        public static string ProductInfoCastLicenseTitle {
            get {
                return ResourceManager.GetString("ProductInfoCastLicenseTitle");
            }
        }
        
        public static string ProductInfoCastPrivacyTitle {
            get {
                return ResourceManager.GetString("ProductInfoCastPrivacyTitle");
            }
        }
        
        public static string ProductInfoCastTermsTitle {
            get {
                return ResourceManager.GetString("ProductInfoCastTermsTitle");
            }
        }
        
        public static string ProductInfoCastVersion {
            get {
                return ResourceManager.GetString("ProductInfoCastVersion");
            }
        }
        
        public static string ProductInfoCloudConnection {
            get {
                return ResourceManager.GetString("ProductInfoCloudConnection");
            }
        }
        
        public static string ProductInfoCloudConnectionConfiguredNotConnected {
            get {
                return ResourceManager.GetString("ProductInfoCloudConnectionConfiguredNotConnected");
            }
        }
        
        public static string ProductInfoCloudConnectionConfiguredUnknown {
            get {
                return ResourceManager.GetString("ProductInfoCloudConnectionConfiguredUnknown");
            }
        }
        
        public static string ProductInfoCloudConnectionConnected {
            get {
                return ResourceManager.GetString("ProductInfoCloudConnectionConnected");
            }
        }
        
        public static string ProductInfoCloudConnectionIncorrectConfiguration {
            get {
                return ResourceManager.GetString("ProductInfoCloudConnectionIncorrectConfiguration");
            }
        }
        
        public static string ProductInfoCloudConnectionNotConfigured {
            get {
                return ResourceManager.GetString("ProductInfoCloudConnectionNotConfigured");
            }
        }
        
        public static string ProductInfoCloudConnectionNotSupported {
            get {
                return ResourceManager.GetString("ProductInfoCloudConnectionNotSupported");
            }
        }
        
        public static string ProductInfoCloudConnectionUnknown {
            get {
                return ResourceManager.GetString("ProductInfoCloudConnectionUnknown");
            }
        }
        
        public static string ProductInfoColorPicker {
            get {
                return ResourceManager.GetString("ProductInfoColorPicker");
            }
        }
        
        public static string ProductInfoConnectionQuality {
            get {
                return ResourceManager.GetString("ProductInfoConnectionQuality");
            }
        }
        
        public static string ProductInfoDisplayIntegrationBody {
            get {
                return ResourceManager.GetString("ProductInfoDisplayIntegrationBody");
            }
        }
        
        public static string ProductInfoDisplayIntegrationErrorMessage {
            get {
                return ResourceManager.GetString("ProductInfoDisplayIntegrationErrorMessage");
            }
        }
        
        public static string ProductInfoDisplayIntegrationHeader {
            get {
                return ResourceManager.GetString("ProductInfoDisplayIntegrationHeader");
            }
        }
        
        public static string ProductInfoDisplayIntegrationLabel {
            get {
                return ResourceManager.GetString("ProductInfoDisplayIntegrationLabel");
            }
        }
        
        public static string ProductInfoEthernetMacAddress {
            get {
                return ResourceManager.GetString("ProductInfoEthernetMacAddress");
            }
        }
        
        public static string ProductInfoEthernetStatus {
            get {
                return ResourceManager.GetString("ProductInfoEthernetStatus");
            }
        }
        
        public static string ProductInfoFepVersion {
            get {
                return ResourceManager.GetString("ProductInfoFepVersion");
            }
        }
        
        public static string ProductInfoHardwareRev {
            get {
                return ResourceManager.GetString("ProductInfoHardwareRev");
            }
        }
        
        public static string ProductInfoIntegratedSetup {
            get {
                return ResourceManager.GetString("ProductInfoIntegratedSetup");
            }
        }
        
        public static string ProductInfoIntegratedSetupNoProduct {
            get {
                return ResourceManager.GetString("ProductInfoIntegratedSetupNoProduct");
            }
        }
        
        public static string ProductInfoIpAddress {
            get {
                return ResourceManager.GetString("ProductInfoIpAddress");
            }
        }
        
        public static string ProductInfoItemNumber {
            get {
                return ResourceManager.GetString("ProductInfoItemNumber");
            }
        }
        
        public static string ProductInfoLabelOwnerExplanationOwner {
            get {
                return ResourceManager.GetString("ProductInfoLabelOwnerExplanationOwner");
            }
        }
        
        public static string ProductInfoLabelOwnerExplanationUser {
            get {
                return ResourceManager.GetString("ProductInfoLabelOwnerExplanationUser");
            }
        }
        
        public static string ProductInfoLatencyLabel {
            get {
                return ResourceManager.GetString("ProductInfoLatencyLabel");
            }
        }
        
        public static string ProductInfoMacAddress {
            get {
                return ResourceManager.GetString("ProductInfoMacAddress");
            }
        }
        
        public static string ProductInfoMicrophoneState {
            get {
                return ResourceManager.GetString("ProductInfoMicrophoneState");
            }
        }
        
        public static string ProductInfoNameLabel {
            get {
                return ResourceManager.GetString("ProductInfoNameLabel");
            }
        }
        
        public static string ProductInfoOwner {
            get {
                return ResourceManager.GetString("ProductInfoOwner");
            }
        }
        
        public static string ProductInfoProductionDate {
            get {
                return ResourceManager.GetString("ProductInfoProductionDate");
            }
        }
        
        public static string ProductInfoProductName {
            get {
                return ResourceManager.GetString("ProductInfoProductName");
            }
        }
        
        public static string ProductInfoProductRenamedSuccessfully {
            get {
                return ResourceManager.GetString("ProductInfoProductRenamedSuccessfully");
            }
        }
        
        public static string ProductInfoProductRenameLengthError {
            get {
                return ResourceManager.GetString("ProductInfoProductRenameLengthError");
            }
        }
        
        public static string ProductInfoProductTypeName {
            get {
                return ResourceManager.GetString("ProductInfoProductTypeName");
            }
        }
        
        public static string ProductInfoProductTypeNumber {
            get {
                return ResourceManager.GetString("ProductInfoProductTypeNumber");
            }
        }
        
        public static string ProductInfoQualityDetermining {
            get {
                return ResourceManager.GetString("ProductInfoQualityDetermining");
            }
        }
        
        public static string ProductInfoQualityExcellent {
            get {
                return ResourceManager.GetString("ProductInfoQualityExcellent");
            }
        }
        
        public static string ProductInfoQualityGood {
            get {
                return ResourceManager.GetString("ProductInfoQualityGood");
            }
        }
        
        public static string ProductInfoQualityPoor {
            get {
                return ResourceManager.GetString("ProductInfoQualityPoor");
            }
        }
        
        public static string ProductInfoQualityUnknown {
            get {
                return ResourceManager.GetString("ProductInfoQualityUnknown");
            }
        }
        
        public static string ProductInfoQualityWired {
            get {
                return ResourceManager.GetString("ProductInfoQualityWired");
            }
        }
        
        public static string ProductInfoRemoteControls {
            get {
                return ResourceManager.GetString("ProductInfoRemoteControls");
            }
        }
        
        public static string ProductInfoRemovalDialogAreYouSure {
            get {
                return ResourceManager.GetString("ProductInfoRemovalDialogAreYouSure");
            }
        }
        
        public static string ProductInfoRemovalDialogNo {
            get {
                return ResourceManager.GetString("ProductInfoRemovalDialogNo");
            }
        }
        
        public static string ProductInfoRemovalDialogRemove {
            get {
                return ResourceManager.GetString("ProductInfoRemovalDialogRemove");
            }
        }
        
        public static string ProductInfoRemovalDialogThanks {
            get {
                return ResourceManager.GetString("ProductInfoRemovalDialogThanks");
            }
        }
        
        public static string ProductInfoRemovalDialogUserAreYouSure {
            get {
                return ResourceManager.GetString("ProductInfoRemovalDialogUserAreYouSure");
            }
        }
        
        public static string ProductInfoRemovalDialogYes {
            get {
                return ResourceManager.GetString("ProductInfoRemovalDialogYes");
            }
        }
        
        public static string ProductInfoRemovalReasonApp {
            get {
                return ResourceManager.GetString("ProductInfoRemovalReasonApp");
            }
        }
        
        public static string ProductInfoRemovalReasonOther {
            get {
                return ResourceManager.GetString("ProductInfoRemovalReasonOther");
            }
        }
        
        public static string ProductInfoRemovalReasonProblems {
            get {
                return ResourceManager.GetString("ProductInfoRemovalReasonProblems");
            }
        }
        
        public static string ProductInfoRemovalReasonSold {
            get {
                return ResourceManager.GetString("ProductInfoRemovalReasonSold");
            }
        }
        
        public static string ProductInfoReplaceCase {
            get {
                return ResourceManager.GetString("ProductInfoReplaceCase");
            }
        }
        
        public static string ProductInfoReplaceCaseMainBody {
            get {
                return ResourceManager.GetString("ProductInfoReplaceCaseMainBody");
            }
        }
        
        public static string ProductInfoReplaceCaseMainButtonSecondary {
            get {
                return ResourceManager.GetString("ProductInfoReplaceCaseMainButtonSecondary");
            }
        }
        
        public static string ProductInfoReplaceCasePairStateReady {
            get {
                return ResourceManager.GetString("ProductInfoReplaceCasePairStateReady");
            }
        }
        
        public static string ProductInfoReplaceCasePairStateRebooting {
            get {
                return ResourceManager.GetString("ProductInfoReplaceCasePairStateRebooting");
            }
        }
        
        public static string ProductInfoReplaceCasePairStateSearching {
            get {
                return ResourceManager.GetString("ProductInfoReplaceCasePairStateSearching");
            }
        }
        
        public static string ProductInfoReplaceCasePairStateSearchingLong {
            get {
                return ResourceManager.GetString("ProductInfoReplaceCasePairStateSearchingLong");
            }
        }
        
        public static string ProductInfoReplaceCasePairStateSuccess {
            get {
                return ResourceManager.GetString("ProductInfoReplaceCasePairStateSuccess");
            }
        }
        
        public static string ProductInfoReplaceCaseProgressTitle {
            get {
                return ResourceManager.GetString("ProductInfoReplaceCaseProgressTitle");
            }
        }
        
        public static string ProductInfoReplaceEarbud {
            get {
                return ResourceManager.GetString("ProductInfoReplaceEarbud");
            }
        }
        
        public static string ProductInfoReplaceEarbudProgressBodyReady {
            get {
                return ResourceManager.GetString("ProductInfoReplaceEarbudProgressBodyReady");
            }
        }
        
        public static string ProductInfoReplaceEarbudProgressBodySuccessLeft {
            get {
                return ResourceManager.GetString("ProductInfoReplaceEarbudProgressBodySuccessLeft");
            }
        }
        
        public static string ProductInfoReplaceEarbudProgressBodySuccessRight {
            get {
                return ResourceManager.GetString("ProductInfoReplaceEarbudProgressBodySuccessRight");
            }
        }
        
        public static string ProductInfoReplaceEarbudProgressTextConnecting {
            get {
                return ResourceManager.GetString("ProductInfoReplaceEarbudProgressTextConnecting");
            }
        }
        
        public static string ProductInfoReplaceEarbudProgressTextPairing {
            get {
                return ResourceManager.GetString("ProductInfoReplaceEarbudProgressTextPairing");
            }
        }
        
        public static string ProductInfoReplaceEarbudProgressTextSearching {
            get {
                return ResourceManager.GetString("ProductInfoReplaceEarbudProgressTextSearching");
            }
        }
        
        public static string ProductInfoReplaceEarbudReady {
            get {
                return ResourceManager.GetString("ProductInfoReplaceEarbudReady");
            }
        }
        
        public static string ProductInformationControlLabelHeader {
            get {
                return ResourceManager.GetString("ProductInformationControlLabelHeader");
            }
        }
        
        public static string ProductInfoSerialNumber {
            get {
                return ResourceManager.GetString("ProductInfoSerialNumber");
            }
        }
        
        public static string ProductInfoSettingsHeaderGeneral {
            get {
                return ResourceManager.GetString("ProductInfoSettingsHeaderGeneral");
            }
        }
        
        public static string ProductInfoSettingsHeaderSpecific {
            get {
                return ResourceManager.GetString("ProductInfoSettingsHeaderSpecific");
            }
        }
        
        public static string ProductInfoShareUsageData {
            get {
                return ResourceManager.GetString("ProductInfoShareUsageData");
            }
        }
        
        public static string ProductInfoSoftwareEarphoneLabel {
            get {
                return ResourceManager.GetString("ProductInfoSoftwareEarphoneLabel");
            }
        }
        
        public static string ProductInfoSoftwareLabel {
            get {
                return ResourceManager.GetString("ProductInfoSoftwareLabel");
            }
        }
        
        public static string ProductInfoSourceLipSyncLabel {
            get {
                return ResourceManager.GetString("ProductInfoSourceLipSyncLabel");
            }
        }
        
        public static string ProductInfoSourceRemoteListLabel {
            get {
                return ResourceManager.GetString("ProductInfoSourceRemoteListLabel");
            }
        }
        
        public static string ProductInfoSpeakerLabel {
            get {
                return ResourceManager.GetString("ProductInfoSpeakerLabel");
            }
        }
        
        public static string ProductInfoSpeakerSelectLabel {
            get {
                return ResourceManager.GetString("ProductInfoSpeakerSelectLabel");
            }
        }
        
        public static string ProductInfoTouchVersion {
            get {
                return ResourceManager.GetString("ProductInfoTouchVersion");
            }
        }
        
        public static string ProductInfoViewReSetupButton {
            get {
                return ResourceManager.GetString("ProductInfoViewReSetupButton");
            }
        }
        
        public static string ProductInfoViewReSetupErrorMessage {
            get {
                return ResourceManager.GetString("ProductInfoViewReSetupErrorMessage");
            }
        }
        
        public static string ProductInfoViewReSetupLoadingMessage {
            get {
                return ResourceManager.GetString("ProductInfoViewReSetupLoadingMessage");
            }
        }
        
        public static string ProductInfoWifiCountryCode {
            get {
                return ResourceManager.GetString("ProductInfoWifiCountryCode");
            }
        }
        
        public static string ProductInfoWifiState {
            get {
                return ResourceManager.GetString("ProductInfoWifiState");
            }
        }
        
        public static string ProductInfoWiredLatencyLabel {
            get {
                return ResourceManager.GetString("ProductInfoWiredLatencyLabel");
            }
        }
        
        public static string ProductInfoWirelessLatencyLabel {
            get {
                return ResourceManager.GetString("ProductInfoWirelessLatencyLabel");
            }
        }
        
        public static string ProductIntegratedSetupDetectionMessage {
            get {
                return ResourceManager.GetString("ProductIntegratedSetupDetectionMessage");
            }
        }
        
        public static string ProductIntegratedSetupHappenedLearnMore {
            get {
                return ResourceManager.GetString("ProductIntegratedSetupHappenedLearnMore");
            }
        }
        
        public static string ProductIntegratedSetupIntegratedWith {
            get {
                return ResourceManager.GetString("ProductIntegratedSetupIntegratedWith");
            }
        }
        
        public static string ProductJoinedOtherProduct {
            get {
                return ResourceManager.GetString("ProductJoinedOtherProduct");
            }
        }
        
        public static string ProductJoinOtherExperiencesText {
            get {
                return ResourceManager.GetString("ProductJoinOtherExperiencesText");
            }
        }
        
        public static string ProductLocationPermissionNeededDialogText {
            get {
                return ResourceManager.GetString("ProductLocationPermissionNeededDialogText");
            }
        }
        
        public static string ProductLocationPermissionNeededDialogTitle {
            get {
                return ResourceManager.GetString("ProductLocationPermissionNeededDialogTitle");
            }
        }
        
        public static string ProductMoreOptionsInfoControlLabel {
            get {
                return ResourceManager.GetString("ProductMoreOptionsInfoControlLabel");
            }
        }
        
        public static string ProductNameExistsOnAccount {
            get {
                return ResourceManager.GetString("ProductNameExistsOnAccount");
            }
        }
        
        public static string ProductnfoWifiMacAddress {
            get {
                return ResourceManager.GetString("ProductnfoWifiMacAddress");
            }
        }
        
        public static string ProductNotConnectedInstructions {
            get {
                return ResourceManager.GetString("ProductNotConnectedInstructions");
            }
        }
        
        public static string ProductNotReachable {
            get {
                return ResourceManager.GetString("ProductNotReachable");
            }
        }
        
        public static string ProductNotRegisteredToUser {
            get {
                return ResourceManager.GetString("ProductNotRegisteredToUser");
            }
        }
        
        public static string ProductPutInStandby {
            get {
                return ResourceManager.GetString("ProductPutInStandby");
            }
        }
        
        public static string ProductRegisteredToUser {
            get {
                return ResourceManager.GetString("ProductRegisteredToUser");
            }
        }
        
        public static string ProductsAddProduct {
            get {
                return ResourceManager.GetString("ProductsAddProduct");
            }
        }
        
        public static string ProductsContextMenuRemove {
            get {
                return ResourceManager.GetString("ProductsContextMenuRemove");
            }
        }
        
        public static string ProductsContextMenuSettings {
            get {
                return ResourceManager.GetString("ProductsContextMenuSettings");
            }
        }
        
        public static string ProductsDialogLoadError {
            get {
                return ResourceManager.GetString("ProductsDialogLoadError");
            }
        }
        
        public static string ProductsDialogLocationDisabled {
            get {
                return ResourceManager.GetString("ProductsDialogLocationDisabled");
            }
        }
        
        public static string ProductsDialogLocationSettingsButton {
            get {
                return ResourceManager.GetString("ProductsDialogLocationSettingsButton");
            }
        }
        
        public static string ProductsDialogRemovalConfirmation {
            get {
                return ResourceManager.GetString("ProductsDialogRemovalConfirmation");
            }
        }
        
        public static string ProductsDialogRemovalError {
            get {
                return ResourceManager.GetString("ProductsDialogRemovalError");
            }
        }
        
        public static string ProductSelectionJukeboxTitle {
            get {
                return ResourceManager.GetString("ProductSelectionJukeboxTitle");
            }
        }
        
        public static string ProductSelectNoWifiDialogBody {
            get {
                return ResourceManager.GetString("ProductSelectNoWifiDialogBody");
            }
        }
        
        public static string ProductSelectNoWifiDialogHeader {
            get {
                return ResourceManager.GetString("ProductSelectNoWifiDialogHeader");
            }
        }
        
        public static string ProductSelectorButtonOk {
            get {
                return ResourceManager.GetString("ProductSelectorButtonOk");
            }
        }
        
        public static string ProductSelectorNearbyTag {
            get {
                return ResourceManager.GetString("ProductSelectorNearbyTag");
            }
        }
        
        public static string ProductSelectorNewTag {
            get {
                return ResourceManager.GetString("ProductSelectorNewTag");
            }
        }
        
        public static string ProductSelectorTitle {
            get {
                return ResourceManager.GetString("ProductSelectorTitle");
            }
        }
        
        public static string ProductSetupA9LegsBody {
            get {
                return ResourceManager.GetString("ProductSetupA9LegsBody");
            }
        }
        
        public static string ProductSetupA9LegsHeader {
            get {
                return ResourceManager.GetString("ProductSetupA9LegsHeader");
            }
        }
        
        public static string ProductSetupA9PowerCableBody {
            get {
                return ResourceManager.GetString("ProductSetupA9PowerCableBody");
            }
        }
        
        public static string ProductSetupA9PowerCableHeader {
            get {
                return ResourceManager.GetString("ProductSetupA9PowerCableHeader");
            }
        }
        
        public static string ProductSetupAccessPointNotConnected {
            get {
                return ResourceManager.GetString("ProductSetupAccessPointNotConnected");
            }
        }
        
        public static string ProductSetupAlreadyOnAccount {
            get {
                return ResourceManager.GetString("ProductSetupAlreadyOnAccount");
            }
        }
        
        public static string ProductSetupAlreadyOnAccountContinue {
            get {
                return ResourceManager.GetString("ProductSetupAlreadyOnAccountContinue");
            }
        }
        
        public static string ProductSetupApplyingInformation {
            get {
                return ResourceManager.GetString("ProductSetupApplyingInformation");
            }
        }
        
        public static string ProductSetupBleConnectionFailed {
            get {
                return ResourceManager.GetString("ProductSetupBleConnectionFailed");
            }
        }
        
        public static string ProductSetupBleDiscoverFailed {
            get {
                return ResourceManager.GetString("ProductSetupBleDiscoverFailed");
            }
        }
        
        public static string ProductSetupBleDiscoverFailedNetworkSetupMode {
            get {
                return ResourceManager.GetString("ProductSetupBleDiscoverFailedNetworkSetupMode");
            }
        }
        
        public static string ProductSetupCannotFind {
            get {
                return ResourceManager.GetString("ProductSetupCannotFind");
            }
        }
        
        public static string ProductSetupCannotFindFactoryReset {
            get {
                return ResourceManager.GetString("ProductSetupCannotFindFactoryReset");
            }
        }
        
        public static string ProductSetupCannotFindGoogleSetupProduct {
            get {
                return ResourceManager.GetString("ProductSetupCannotFindGoogleSetupProduct");
            }
        }
        
        public static string ProductSetupCheckIfOn {
            get {
                return ResourceManager.GetString("ProductSetupCheckIfOn");
            }
        }
        
        public static string ProductSetupCheckingForUpdates {
            get {
                return ResourceManager.GetString("ProductSetupCheckingForUpdates");
            }
        }
        
        public static string ProductSetupChooseAlexaLanguageContentHeader {
            get {
                return ResourceManager.GetString("ProductSetupChooseAlexaLanguageContentHeader");
            }
        }
        
        public static string ProductSetupChooseAlexaLanguageHeader {
            get {
                return ResourceManager.GetString("ProductSetupChooseAlexaLanguageHeader");
            }
        }
        
        public static string ProductSetupColorPickerInstructions {
            get {
                return ResourceManager.GetString("ProductSetupColorPickerInstructions");
            }
        }
        
        public static string ProductSetupColorPickerInstructionsAluminium {
            get {
                return ResourceManager.GetString("ProductSetupColorPickerInstructionsAluminium");
            }
        }
        
        public static string ProductSetupColorPickerInstructionsFabric {
            get {
                return ResourceManager.GetString("ProductSetupColorPickerInstructionsFabric");
            }
        }
        
        public static string ProductSetupColorPickerInstructionsWood {
            get {
                return ResourceManager.GetString("ProductSetupColorPickerInstructionsWood");
            }
        }
        
        public static string ProductSetupDetectingDesignID {
            get {
                return ResourceManager.GetString("ProductSetupDetectingDesignID");
            }
        }
        
        public static string ProductSetupDeterminingProductType {
            get {
                return ResourceManager.GetString("ProductSetupDeterminingProductType");
            }
        }
        
        public static string ProductSetupErrorJalnoRoShapeError {
            get {
                return ResourceManager.GetString("ProductSetupErrorJalnoRoShapeError");
            }
        }
        
        public static string ProductSetupErrorJalnoRoShapeErrorRetry {
            get {
                return ResourceManager.GetString("ProductSetupErrorJalnoRoShapeErrorRetry");
            }
        }
        
        public static string ProductSetupErrorConfirm {
            get {
                return ResourceManager.GetString("ProductSetupErrorConfirm");
            }
        }
        
        public static string ProductSetupErrorDescriptionLabel {
            get {
                return ResourceManager.GetString("ProductSetupErrorDescriptionLabel");
            }
        }
        
        public static string ProductSetupErrorFailedToAddProductToAccount {
            get {
                return ResourceManager.GetString("ProductSetupErrorFailedToAddProductToAccount");
            }
        }
        
        public static string ProductSetupErrorUnsupportedType {
            get {
                return ResourceManager.GetString("ProductSetupErrorUnsupportedType");
            }
        }
        
        public static string ProductSetupErrorWiFiListNotRetreivedBullet1 {
            get {
                return ResourceManager.GetString("ProductSetupErrorWiFiListNotRetreivedBullet1");
            }
        }
        
        public static string ProductSetupErrorWiFiListNotRetreivedBullet2 {
            get {
                return ResourceManager.GetString("ProductSetupErrorWiFiListNotRetreivedBullet2");
            }
        }
        
        public static string ProductSetupErrorWiFiListNotRetreivedBullet3 {
            get {
                return ResourceManager.GetString("ProductSetupErrorWiFiListNotRetreivedBullet3");
            }
        }
        
        public static string ProductSetupErrorWiFiListNotRetrievedMainText {
            get {
                return ResourceManager.GetString("ProductSetupErrorWiFiListNotRetrievedMainText");
            }
        }
        
        public static string ProductSetupErrorWiFiWrongPassword {
            get {
                return ResourceManager.GetString("ProductSetupErrorWiFiWrongPassword");
            }
        }
        
        public static string ProductSetupErrorWiFiWrongPasswordBullet1 {
            get {
                return ResourceManager.GetString("ProductSetupErrorWiFiWrongPasswordBullet1");
            }
        }
        
        public static string ProductSetupErrorWiFiWrongPasswordBullet2 {
            get {
                return ResourceManager.GetString("ProductSetupErrorWiFiWrongPasswordBullet2");
            }
        }
        
        public static string ProductSetupErrorWiFiWrongPasswordBullet3 {
            get {
                return ResourceManager.GetString("ProductSetupErrorWiFiWrongPasswordBullet3");
            }
        }
        
        public static string ProductSetupExitSetupPromptMessage {
            get {
                return ResourceManager.GetString("ProductSetupExitSetupPromptMessage");
            }
        }
        
        public static string ProductSetupExitSetupPromptTitle {
            get {
                return ResourceManager.GetString("ProductSetupExitSetupPromptTitle");
            }
        }
        
        public static string ProductSetupFailedLabel {
            get {
                return ResourceManager.GetString("ProductSetupFailedLabel");
            }
        }
        
        public static string ProductSetupFindPAProductFailed {
            get {
                return ResourceManager.GetString("ProductSetupFindPAProductFailed");
            }
        }
        
        public static string ProductSetupFindProductFailed {
            get {
                return ResourceManager.GetString("ProductSetupFindProductFailed");
            }
        }
        
        public static string ProductSetupFindProductLookingFor {
            get {
                return ResourceManager.GetString("ProductSetupFindProductLookingFor");
            }
        }
        
        public static string ProductSetupFirmwareUpdateCheckFailed {
            get {
                return ResourceManager.GetString("ProductSetupFirmwareUpdateCheckFailed");
            }
        }
        
        public static string ProductSetupGoogleCastRedirectButton {
            get {
                return ResourceManager.GetString("ProductSetupGoogleCastRedirectButton");
            }
        }
        
        public static string ProductSetupGoogleHomeNotAvailable {
            get {
                return ResourceManager.GetString("ProductSetupGoogleHomeNotAvailable");
            }
        }
        
        public static string ProductSetupInvalidIPAdress {
            get {
                return ResourceManager.GetString("ProductSetupInvalidIPAdress");
            }
        }
        
        public static string ProductSetupLabelUnreachable {
            get {
                return ResourceManager.GetString("ProductSetupLabelUnreachable");
            }
        }
        
        public static string ProductSetupLanguageOnProduct {
            get {
                return ResourceManager.GetString("ProductSetupLanguageOnProduct");
            }
        }
        
        public static string ProductSetupLanguageOnProductFailed {
            get {
                return ResourceManager.GetString("ProductSetupLanguageOnProductFailed");
            }
        }
        
        public static string ProductSetupLegacyNotFoundBodyText {
            get {
                return ResourceManager.GetString("ProductSetupLegacyNotFoundBodyText");
            }
        }
        
        public static string ProductSetupLegacyNotFoundBodyTextNotHotspot {
            get {
                return ResourceManager.GetString("ProductSetupLegacyNotFoundBodyTextNotHotspot");
            }
        }
        
        public static string ProductSetupLegacyNotFoundHeaderText {
            get {
                return ResourceManager.GetString("ProductSetupLegacyNotFoundHeaderText");
            }
        }
        
        public static string ProductSetupLevelOrientationBody {
            get {
                return ResourceManager.GetString("ProductSetupLevelOrientationBody");
            }
        }
        
        public static string ProductSetupLoadingDesign {
            get {
                return ResourceManager.GetString("ProductSetupLoadingDesign");
            }
        }
        
        public static string ProductSetupNewProductFound {
            get {
                return ResourceManager.GetString("ProductSetupNewProductFound");
            }
        }
        
        public static string ProductSetupOrientationHangingLabel {
            get {
                return ResourceManager.GetString("ProductSetupOrientationHangingLabel");
            }
        }
        
        public static string ProductSetupOrientationLayingLabel {
            get {
                return ResourceManager.GetString("ProductSetupOrientationLayingLabel");
            }
        }
        
        public static string ProductSetupOrientationStandingLabel {
            get {
                return ResourceManager.GetString("ProductSetupOrientationStandingLabel");
            }
        }
        
        public static string ProductSetupProductIsBusy {
            get {
                return ResourceManager.GetString("ProductSetupProductIsBusy");
            }
        }
        
        public static string ProductSetupRemotsolleDexsLabel {
            get {
                return ResourceManager.GetString("ProductSetupRemotsolleDexsLabel");
            }
        }
        
        public static string ProductSetupRemotsolleDexsLimit {
            get {
                return ResourceManager.GetString("ProductSetupRemotsolleDexsLimit");
            }
        }
        
        public static string ProductSetupRemotsolleDexsUnreachable {
            get {
                return ResourceManager.GetString("ProductSetupRemotsolleDexsUnreachable");
            }
        }
        
        public static string ProductSetupRetryAbort {
            get {
                return ResourceManager.GetString("ProductSetupRetryAbort");
            }
        }
        
        public static string ProductSetupRetryRetry {
            get {
                return ResourceManager.GetString("ProductSetupRetryRetry");
            }
        }
        
        public static string ProductSetupSearching {
            get {
                return ResourceManager.GetString("ProductSetupSearching");
            }
        }
        
        public static string ProductSetupSelectorZaldeLioSpeakers {
            get {
                return ResourceManager.GetString("ProductSetupSelectorZaldeLioSpeakers");
            }
        }
        
        public static string ProductSetupSelectorDialogExitSetupButtonText {
            get {
                return ResourceManager.GetString("ProductSetupSelectorDialogExitSetupButtonText");
            }
        }
        
        public static string ProductSetupSelectorDialogMultipleFound {
            get {
                return ResourceManager.GetString("ProductSetupSelectorDialogMultipleFound");
            }
        }
        
        public static string ProductSetupSelectorDialogNoneFound {
            get {
                return ResourceManager.GetString("ProductSetupSelectorDialogNoneFound");
            }
        }
        
        public static string ProductSetupSelectorDialogSearchingForSpeakers {
            get {
                return ResourceManager.GetString("ProductSetupSelectorDialogSearchingForSpeakers");
            }
        }
        
        public static string ProductSetupSelectorDialogSetupButtonText {
            get {
                return ResourceManager.GetString("ProductSetupSelectorDialogSetupButtonText");
            }
        }
        
        public static string ProductSetupSelectorDialogTitle {
            get {
                return ResourceManager.GetString("ProductSetupSelectorDialogTitle");
            }
        }
        
        public static string ProductSetupSelectorFeatured {
            get {
                return ResourceManager.GetString("ProductSetupSelectorFeatured");
            }
        }
        
        public static string ProductSetupSelectorHeadPhones {
            get {
                return ResourceManager.GetString("ProductSetupSelectorHeadPhones");
            }
        }
        
        public static string ProductSetupSelectorLabel {
            get {
                return ResourceManager.GetString("ProductSetupSelectorLabel");
            }
        }
        
        public static string ProductSetupSelectorOtherProducts {
            get {
                return ResourceManager.GetString("ProductSetupSelectorOtherProducts");
            }
        }
        
        public static string ProductSetupSelectorPortableBluetoothSpeakers {
            get {
                return ResourceManager.GetString("ProductSetupSelectorPortableBluetoothSpeakers");
            }
        }
    }
}
