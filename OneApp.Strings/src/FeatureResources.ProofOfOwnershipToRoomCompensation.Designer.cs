namespace OneApp.Strings {
    public static partial class FeatureResources {

        public static string ProofOfOwnershipTitleConfirmed {
            get {
                return ResourceManager.GetString("ProofOfOwnershipTitleConfirmed");
            }
        }
        
        public static string ProofOfOwnershipWarningAlreadyOwned {
            get {
                return ResourceManager.GetString("ProofOfOwnershipWarningAlreadyOwned");
            }
        }
        
        public static string ProofOfOwnershipWarningFailed {
            get {
                return ResourceManager.GetString("ProofOfOwnershipWarningFailed");
            }
        }
        
        public static string ProximityAwarenessDescription {
            get {
                return ResourceManager.GetString("ProximityAwarenessDescription");
            }
        }
        
        public static string ProximityAwarenessTitle {
            get {
                return ResourceManager.GetString("ProximityAwarenessTitle");
            }
        }
        
        public static string ProximityRequestPleaseSelectAnOption {
            get {
                return ResourceManager.GetString("ProximityRequestPleaseSelectAnOption");
            }
        }
        
        public static string ProximitySensorEnableLabel {
            get {
                return ResourceManager.GetString("ProximitySensorEnableLabel");
            }
        }
        
        public static string ProximitySensorLabel {
            get {
                return ResourceManager.GetString("ProximitySensorLabel");
            }
        }
        
        public static string ProximitySensorProgressMessage {
            get {
                return ResourceManager.GetString("ProximitySensorProgressMessage");
            }
        }
        
        public static string ProximitySensorSwitchDescriptionLabel {
            get {
                return ResourceManager.GetString("ProximitySensorSwitchDescriptionLabel");
            }
        }
        
        public static string ProximitySensorSwitchLabel {
            get {
                return ResourceManager.GetString("ProximitySensorSwitchLabel");
            }
        }
        
        public static string PUCA {
            get {
                return ResourceManager.GetString("PUCA");
            }
        }
        
        public static string PUCAddDevice {
            get {
                return ResourceManager.GetString("PUCAddDevice");
            }
        }
        
        public static string PUCAReset {
            get {
                return ResourceManager.GetString("PUCAReset");
            }
        }
        
        public static string PUCB {
            get {
                return ResourceManager.GetString("PUCB");
            }
        }
        
        public static string PUCBReset {
            get {
                return ResourceManager.GetString("PUCBReset");
            }
        }
        
        public static string PUCConnectedInput {
            get {
                return ResourceManager.GetString("PUCConnectedInput");
            }
        }
        
        public static string PUCEditPUC {
            get {
                return ResourceManager.GetString("PUCEditPUC");
            }
        }
        
        public static string PUCIntroDescription {
            get {
                return ResourceManager.GetString("PUCIntroDescription");
            }
        }
        
        public static string PUCResetSettings {
            get {
                return ResourceManager.GetString("PUCResetSettings");
            }
        }
        
        public static string PUCStandbySubtitle {
            get {
                return ResourceManager.GetString("PUCStandbySubtitle");
            }
        }
        
        public static string PUCTitle {
            get {
                return ResourceManager.GetString("PUCTitle");
            }
        }
        
        public static string PUCTutorialConnectCable {
            get {
                return ResourceManager.GetString("PUCTutorialConnectCable");
            }
        }
        
        public static string PUCTutorialConnectCableDescription {
            get {
                return ResourceManager.GetString("PUCTutorialConnectCableDescription");
            }
        }
        
        public static string PUCTutorialPlacePUC {
            get {
                return ResourceManager.GetString("PUCTutorialPlacePUC");
            }
        }
        
        public static string PUCTutorialPlacePUCDescription {
            get {
                return ResourceManager.GetString("PUCTutorialPlacePUCDescription");
            }
        }
        
        public static string PushMarketingPermissionBodyText {
            get {
                return ResourceManager.GetString("PushMarketingPermissionBodyText");
            }
        }
        
        public static string PushMarketingPermissionPageTitle {
            get {
                return ResourceManager.GetString("PushMarketingPermissionPageTitle");
            }
        }
        
        public static string PushMarketingPermissionRequestBody {
            get {
                return ResourceManager.GetString("PushMarketingPermissionRequestBody");
            }
        }
        
        public static string PushMarketingPermissionSwitchContent {
            get {
                return ResourceManager.GetString("PushMarketingPermissionSwitchContent");
            }
        }
        
        public static string PushNotificationBOOffersCheckboxDescription {
            get {
                return ResourceManager.GetString("PushNotificationBOOffersCheckboxDescription");
            }
        }
        
        public static string PushNotificationBOOffersCheckboxTitle {
            get {
                return ResourceManager.GetString("PushNotificationBOOffersCheckboxTitle");
            }
        }
        
        public static string PushNotificationBOOffersDescription {
            get {
                return ResourceManager.GetString("PushNotificationBOOffersDescription");
            }
        }
        
        public static string PushNotificationBOOffersDescriptionSetupFlow {
            get {
                return ResourceManager.GetString("PushNotificationBOOffersDescriptionSetupFlow");
            }
        }
        
        public static string PushNotificationBOOffersTitle {
            get {
                return ResourceManager.GetString("PushNotificationBOOffersTitle");
            }
        }
        
        public static string PushNotificationDescription {
            get {
                return ResourceManager.GetString("PushNotificationDescription");
            }
        }
        
        public static string PushNotificationErrorCouldNotFindConfigurationPage {
            get {
                return ResourceManager.GetString("PushNotificationErrorCouldNotFindConfigurationPage");
            }
        }
        
        public static string PushNotificationErrorCouldNotFindProduct {
            get {
                return ResourceManager.GetString("PushNotificationErrorCouldNotFindProduct");
            }
        }
        
        public static string PushNotificationErrorGeneral {
            get {
                return ResourceManager.GetString("PushNotificationErrorGeneral");
            }
        }
        
        public static string PushNotificationStatusDescription {
            get {
                return ResourceManager.GetString("PushNotificationStatusDescription");
            }
        }
        
        public static string PushNotificationStatusTitle {
            get {
                return ResourceManager.GetString("PushNotificationStatusTitle");
            }
        }
        
        public static string PushNotificationsTitle {
            get {
                return ResourceManager.GetString("PushNotificationsTitle");
            }
        }
        
        public static string PushNotificationTitle {
            get {
                return ResourceManager.GetString("PushNotificationTitle");
            }
        }
        
        public static string QueueMenuPlayLast {
            get {
                return ResourceManager.GetString("QueueMenuPlayLast");
            }
        }
        
        public static string QueueMenuPlayMix {
            get {
                return ResourceManager.GetString("QueueMenuPlayMix");
            }
        }
        
        public static string QueueMenuPlayNext {
            get {
                return ResourceManager.GetString("QueueMenuPlayNext");
            }
        }
        
        public static string QueueMenuPlayNow {
            get {
                return ResourceManager.GetString("QueueMenuPlayNow");
            }
        }
        
        public static string RadioFailedToLoadRadioCategories {
            get {
                return ResourceManager.GetString("RadioFailedToLoadRadioCategories");
            }
        }
        
        public static string RadioMigrationDoneButtonText {
            get {
                return ResourceManager.GetString("RadioMigrationDoneButtonText");
            }
        }
        
        public static string RadioMigrationFavoritesHeaderText {
            get {
                return ResourceManager.GetString("RadioMigrationFavoritesHeaderText");
            }
        }
        
        public static string RadioMigrationHeaderText {
            get {
                return ResourceManager.GetString("RadioMigrationHeaderText");
            }
        }
        
        public static string RadioMigrationInitialButtonText {
            get {
                return ResourceManager.GetString("RadioMigrationInitialButtonText");
            }
        }
        
        public static string RadioMigrationLoadingButtonText {
            get {
                return ResourceManager.GetString("RadioMigrationLoadingButtonText");
            }
        }
        
        public static string RadioMigrationMatchesTitle {
            get {
                return ResourceManager.GetString("RadioMigrationMatchesTitle");
            }
        }
        
        public static string RadioMigrationNewStationsHeaderText {
            get {
                return ResourceManager.GetString("RadioMigrationNewStationsHeaderText");
            }
        }
        
        public static string RadioMigrationNotificationBody {
            get {
                return ResourceManager.GetString("RadioMigrationNotificationBody");
            }
        }
        
        public static string RadioMigrationNotificationMigrateNow {
            get {
                return ResourceManager.GetString("RadioMigrationNotificationMigrateNow");
            }
        }
        
        public static string RadioMigrationNotificationNotSignedIn {
            get {
                return ResourceManager.GetString("RadioMigrationNotificationNotSignedIn");
            }
        }
        
        public static string RadioMigrationNotificationTitle {
            get {
                return ResourceManager.GetString("RadioMigrationNotificationTitle");
            }
        }
        
        public static string RadioMigrationNotificationTuneInPhaseOutDescription {
            get {
                return ResourceManager.GetString("RadioMigrationNotificationTuneInPhaseOutDescription");
            }
        }
        
        public static string RadioMigrationNotificationTuneInPhaseOutTitle {
            get {
                return ResourceManager.GetString("RadioMigrationNotificationTuneInPhaseOutTitle");
            }
        }
        
        public static string RadioMigrationNotificationTuneInPhaseOutTitle2 {
            get {
                return ResourceManager.GetString("RadioMigrationNotificationTuneInPhaseOutTitle2");
            }
        }
        
        public static string RadioOptionMenu {
            get {
                return ResourceManager.GetString("RadioOptionMenu");
            }
        }
        
        public static string RadioProductLisAdditionalText {
            get {
                return ResourceManager.GetString("RadioProductLisAdditionalText");
            }
        }
        
        public static string RadioProductListHeaderText {
            get {
                return ResourceManager.GetString("RadioProductListHeaderText");
            }
        }
        
        public static string RadioSearchInternationalSwitchText {
            get {
                return ResourceManager.GetString("RadioSearchInternationalSwitchText");
            }
        }
        
        public static string RadioSearchLabelHelpText {
            get {
                return ResourceManager.GetString("RadioSearchLabelHelpText");
            }
        }
        
        public static string RadioSearchLabelNearby {
            get {
                return ResourceManager.GetString("RadioSearchLabelNearby");
            }
        }
        
        public static string RadioSearchLabelNoResults {
            get {
                return ResourceManager.GetString("RadioSearchLabelNoResults");
            }
        }
        
        public static string RadioSearchPlaceholderText {
            get {
                return ResourceManager.GetString("RadioSearchPlaceholderText");
            }
        }
        
        public static string RadioServiceDescriptionText {
            get {
                return ResourceManager.GetString("RadioServiceDescriptionText");
            }
        }
        
        public static string RadioSettingsTitle {
            get {
                return ResourceManager.GetString("RadioSettingsTitle");
            }
        }
        
        public static string RadioShowDetailsNoShowsFound {
            get {
                return ResourceManager.GetString("RadioShowDetailsNoShowsFound");
            }
        }
        
        public static string RadioShowMenuButtonNavigateToRadioShow {
            get {
                return ResourceManager.GetString("RadioShowMenuButtonNavigateToRadioShow");
            }
        }
        
        public static string RadioUnsupportedProductDescriptionForMoment {
            get {
                return ResourceManager.GetString("RadioUnsupportedProductDescriptionForMoment");
            }
        }
        
        public static string RadioUnsupportedProductTitle {
            get {
                return ResourceManager.GetString("RadioUnsupportedProductTitle");
            }
        }
        
        public static string ReadingPanicLogs {
            get {
                return ResourceManager.GetString("ReadingPanicLogs");
            }
        }
        
        public static string ReadyForGoogleAssistantBodyLabel {
            get {
                return ResourceManager.GetString("ReadyForGoogleAssistantBodyLabel");
            }
        }
        
        public static string ReadyForGoogleAssistantButtonContent {
            get {
                return ResourceManager.GetString("ReadyForGoogleAssistantButtonContent");
            }
        }
        
        public static string ReadyForGoogleAssistantHeaderLabel {
            get {
                return ResourceManager.GetString("ReadyForGoogleAssistantHeaderLabel");
            }
        }
        
        public static string ReadyForGoogleHomeCancelSetup {
            get {
                return ResourceManager.GetString("ReadyForGoogleHomeCancelSetup");
            }
        }
        
        public static string ReadyForGoogleHomeHeaderText {
            get {
                return ResourceManager.GetString("ReadyForGoogleHomeHeaderText");
            }
        }
        
        public static string ReadyForGoogleHomeText {
            get {
                return ResourceManager.GetString("ReadyForGoogleHomeText");
            }
        }
        
        public static string ReadyForGoogleHomeV22Text {
            get {
                return ResourceManager.GetString("ReadyForGoogleHomeV22Text");
            }
        }
        
        public static string ReadyForLegacySetupLabelBody {
            get {
                return ResourceManager.GetString("ReadyForLegacySetupLabelBody");
            }
        }
        
        public static string ReadyForSetupButtonSetUp {
            get {
                return ResourceManager.GetString("ReadyForSetupButtonSetUp");
            }
        }
        
        public static string ReadyForSetupCaptionLabel {
            get {
                return ResourceManager.GetString("ReadyForSetupCaptionLabel");
            }
        }
        
        public static string ReadyForSetupLabelBody {
            get {
                return ResourceManager.GetString("ReadyForSetupLabelBody");
            }
        }
        
        public static string ReadyForSetupLabelHeader {
            get {
                return ResourceManager.GetString("ReadyForSetupLabelHeader");
            }
        }
        
        public static string ReadyToPair {
            get {
                return ResourceManager.GetString("ReadyToPair");
            }
        }
        
        public static string RegisterButtonRegister {
            get {
                return ResourceManager.GetString("RegisterButtonRegister");
            }
        }
        
        public static string RegisterCountryHeader {
            get {
                return ResourceManager.GetString("RegisterCountryHeader");
            }
        }
        
        public static string RegisterDropDownButtonDone {
            get {
                return ResourceManager.GetString("RegisterDropDownButtonDone");
            }
        }
        
        public static string RegisterEmailAlreadyInUse {
            get {
                return ResourceManager.GetString("RegisterEmailAlreadyInUse");
            }
        }
        
        public static string RegisterErrorSendingRequest {
            get {
                return ResourceManager.GetString("RegisterErrorSendingRequest");
            }
        }
        
        public static string RegisterLabelEmail {
            get {
                return ResourceManager.GetString("RegisterLabelEmail");
            }
        }
        
        public static string RegisterLabelEmailConfirm {
            get {
                return ResourceManager.GetString("RegisterLabelEmailConfirm");
            }
        }
        
        public static string RegisterLabelFirstName {
            get {
                return ResourceManager.GetString("RegisterLabelFirstName");
            }
        }
        
        public static string RegisterLabelLastName {
            get {
                return ResourceManager.GetString("RegisterLabelLastName");
            }
        }
        
        public static string RegisterLabelMarketing {
            get {
                return ResourceManager.GetString("RegisterLabelMarketing");
            }
        }
        
        public static string RegisterLabelPassword {
            get {
                return ResourceManager.GetString("RegisterLabelPassword");
            }
        }
        
        public static string RegisterLabelProactiveSupport {
            get {
                return ResourceManager.GetString("RegisterLabelProactiveSupport");
            }
        }
        
        public static string RegisterMarketingExplanation {
            get {
                return ResourceManager.GetString("RegisterMarketingExplanation");
            }
        }
        
        public static string RegisterNotAllowedOnEnvironment {
            get {
                return ResourceManager.GetString("RegisterNotAllowedOnEnvironment");
            }
        }
        
        public static string RegisterNotAllowedOnEnvironmentTitle {
            get {
                return ResourceManager.GetString("RegisterNotAllowedOnEnvironmentTitle");
            }
        }
        
        public static string RegisterPasswordTooShort {
            get {
                return ResourceManager.GetString("RegisterPasswordTooShort");
            }
        }
        
        public static string RegisterSentencePrivacyPolicy {
            get {
                return ResourceManager.GetString("RegisterSentencePrivacyPolicy");
            }
        }
        
        public static string RegisterSentenceTerms {
            get {
                return ResourceManager.GetString("RegisterSentenceTerms");
            }
        }
        
        public static string RegisterTermsNoAccepted {
            get {
                return ResourceManager.GetString("RegisterTermsNoAccepted");
            }
        }
        
        public static string RegisterTermsNoAcceptedChina {
            get {
                return ResourceManager.GetString("RegisterTermsNoAcceptedChina");
            }
        }
        
        public static string RegisterValidationErrorEmail {
            get {
                return ResourceManager.GetString("RegisterValidationErrorEmail");
            }
        }
        
        public static string RegisterValidationErrorFirstName {
            get {
                return ResourceManager.GetString("RegisterValidationErrorFirstName");
            }
        }
        
        public static string RegisterValidationErrorPassword {
            get {
                return ResourceManager.GetString("RegisterValidationErrorPassword");
            }
        }
        
        public static string RegisterValidationErrorRepeatPassword {
            get {
                return ResourceManager.GetString("RegisterValidationErrorRepeatPassword");
            }
        }
        
        public static string RelationsLabel {
            get {
                return ResourceManager.GetString("RelationsLabel");
            }
        }
        
        public static string RelovedBadge {
            get {
                return ResourceManager.GetString("RelovedBadge");
            }
        }
        
        public static string RelovedCertifiedBy {
            get {
                return ResourceManager.GetString("RelovedCertifiedBy");
            }
        }
        
        public static string RelovedCertifiedDate {
            get {
                return ResourceManager.GetString("RelovedCertifiedDate");
            }
        }
        
        public static string RelovedConditionExcellent {
            get {
                return ResourceManager.GetString("RelovedConditionExcellent");
            }
        }
        
        public static string RelovedConditionGood {
            get {
                return ResourceManager.GetString("RelovedConditionGood");
            }
        }
        
        public static string RelovedConditionLevel {
            get {
                return ResourceManager.GetString("RelovedConditionLevel");
            }
        }
        
        public static string RelovedConditionMint {
            get {
                return ResourceManager.GetString("RelovedConditionMint");
            }
        }
        
        public static string RelovedConditionUnknown {
            get {
                return ResourceManager.GetString("RelovedConditionUnknown");
            }
        }
        
        public static string RelovedDataFailedToLoad {
            get {
                return ResourceManager.GetString("RelovedDataFailedToLoad");
            }
        }
        
        public static string RelovedProductColor {
            get {
                return ResourceManager.GetString("RelovedProductColor");
            }
        }
        
        public static string RelovedProductionYear {
            get {
                return ResourceManager.GetString("RelovedProductionYear");
            }
        }
        
        public static string RelovedProductModelDescription {
            get {
                return ResourceManager.GetString("RelovedProductModelDescription");
            }
        }
        
        public static string RelovedVerified {
            get {
                return ResourceManager.GetString("RelovedVerified");
            }
        }
        
        public static string RelovedWarrantyYears {
            get {
                return ResourceManager.GetString("RelovedWarrantyYears");
            }
        }
        
        public static string RemoteControlLabelSource {
            get {
                return ResourceManager.GetString("RemoteControlLabelSource");
            }
        }
        
        public static string RemoteControlsAddBody {
            get {
                return ResourceManager.GetString("RemoteControlsAddBody");
            }
        }
        
        public static string RemoteControlsAddButton {
            get {
                return ResourceManager.GetString("RemoteControlsAddButton");
            }
        }
        
        public static string RemoteControlsAddPairingBody {
            get {
                return ResourceManager.GetString("RemoteControlsAddPairingBody");
            }
        }
        
        public static string RemoteControlsAddSuccessBody {
            get {
                return ResourceManager.GetString("RemoteControlsAddSuccessBody");
            }
        }
        
        public static string RemoteControlsAddSuccessTitle {
            get {
                return ResourceManager.GetString("RemoteControlsAddSuccessTitle");
            }
        }
        
        public static string RemoteControlsAddTitle {
            get {
                return ResourceManager.GetString("RemoteControlsAddTitle");
            }
        }
        
        public static string RemoteControlsBelsabexBody {
            get {
                return ResourceManager.GetString("RemoteControlsBelsabexBody");
            }
        }
        
        public static string RemoteControlsBelsabexDescription {
            get {
                return ResourceManager.GetString("RemoteControlsBelsabexDescription");
            }
        }
        
        public static string RemoteControlsBelsabexTitle {
            get {
                return ResourceManager.GetString("RemoteControlsBelsabexTitle");
            }
        }
        
        public static string RemoteControlsButtonMappingLabel {
            get {
                return ResourceManager.GetString("RemoteControlsButtonMappingLabel");
            }
        }
        
        public static string RemoteControlsButtonMappingNotAvailable {
            get {
                return ResourceManager.GetString("RemoteControlsButtonMappingNotAvailable");
            }
        }
        
        public static string RemoteControlsButtonMappingTitleLabel {
            get {
                return ResourceManager.GetString("RemoteControlsButtonMappingTitleLabel");
            }
        }
        
        public static string RemoteControlsErrorRemoving {
            get {
                return ResourceManager.GetString("RemoteControlsErrorRemoving");
            }
        }
        
        public static string RemoteControlsEssenceBody {
            get {
                return ResourceManager.GetString("RemoteControlsEssenceBody");
            }
        }
        
        public static string RemoteControlsEssenceTitle {
            get {
                return ResourceManager.GetString("RemoteControlsEssenceTitle");
            }
        }
        
        public static string RemoteControlsHaloBody {
            get {
                return ResourceManager.GetString("RemoteControlsHaloBody");
            }
        }
        
        public static string RemoteControlsHaloTitle {
            get {
                return ResourceManager.GetString("RemoteControlsHaloTitle");
            }
        }
        
        public static string RemoteControlsNoRemotesPaired {
            get {
                return ResourceManager.GetString("RemoteControlsNoRemotesPaired");
            }
        }
        
        public static string RemoteControlsOpenForPairing {
            get {
                return ResourceManager.GetString("RemoteControlsOpenForPairing");
            }
        }
        
        public static string RemoteControlsPairedTo {
            get {
                return ResourceManager.GetString("RemoteControlsPairedTo");
            }
        }
        
        public static string RemoteControlsPairNew {
            get {
                return ResourceManager.GetString("RemoteControlsPairNew");
            }
        }
        
        public static string RemoteControlsSerialHelp {
            get {
                return ResourceManager.GetString("RemoteControlsSerialHelp");
            }
        }
        
        public static string RemoteControlsTitle {
            get {
                return ResourceManager.GetString("RemoteControlsTitle");
            }
        }
        
        public static string RemoteControlsUnpairBelsabex {
            get {
                return ResourceManager.GetString("RemoteControlsUnpairBelsabex");
            }
        }
        
        public static string RemoteControlsUnsupportedBody {
            get {
                return ResourceManager.GetString("RemoteControlsUnsupportedBody");
            }
        }
        
        public static string RemoteControlsUnsupportedTitle {
            get {
                return ResourceManager.GetString("RemoteControlsUnsupportedTitle");
            }
        }
        
        public static string RemoteListButtonShortcutDescription {
            get {
                return ResourceManager.GetString("RemoteListButtonShortcutDescription");
            }
        }
        
        public static string RemoteListButtonTitle {
            get {
                return ResourceManager.GetString("RemoteListButtonTitle");
            }
        }
        
        public static string RemoteListChooseSourceAtStartup {
            get {
                return ResourceManager.GetString("RemoteListChooseSourceAtStartup");
            }
        }
        
        public static string RemoteListListEmpty {
            get {
                return ResourceManager.GetString("RemoteListListEmpty");
            }
        }
        
        public static string RemoteListNotInList {
            get {
                return ResourceManager.GetString("RemoteListNotInList");
            }
        }
        
        public static string RemoteListOptionBoth {
            get {
                return ResourceManager.GetString("RemoteListOptionBoth");
            }
        }
        
        public static string RemoteListOptionMusic {
            get {
                return ResourceManager.GetString("RemoteListOptionMusic");
            }
        }
        
        public static string RemoteListOptionNone {
            get {
                return ResourceManager.GetString("RemoteListOptionNone");
            }
        }
        
        public static string RemoteListOptionRemote {
            get {
                return ResourceManager.GetString("RemoteListOptionRemote");
            }
        }
        
        public static string RemoteListOptionTv {
            get {
                return ResourceManager.GetString("RemoteListOptionTv");
            }
        }
        
        public static string RemoteListReorderBody {
            get {
                return ResourceManager.GetString("RemoteListReorderBody");
            }
        }
        
        public static string RemoteListReorderDescriptionWithoutRemote {
            get {
                return ResourceManager.GetString("RemoteListReorderDescriptionWithoutRemote");
            }
        }
        
        public static string RemoteListReorderDescriptionWithRemote {
            get {
                return ResourceManager.GetString("RemoteListReorderDescriptionWithRemote");
            }
        }
        
        public static string RemoteListShownInList {
            get {
                return ResourceManager.GetString("RemoteListShownInList");
            }
        }
        
        public static string RemoteListSourceBehaviour {
            get {
                return ResourceManager.GetString("RemoteListSourceBehaviour");
            }
        }
        
        public static string RemoteListSourceBehaviourBody {
            get {
                return ResourceManager.GetString("RemoteListSourceBehaviourBody");
            }
        }
        
        public static string RemoteListSourceBehaviourBodyCA44 {
            get {
                return ResourceManager.GetString("RemoteListSourceBehaviourBodyCA44");
            }
        }
        
        public static string RemoteListSourceRearrange {
            get {
                return ResourceManager.GetString("RemoteListSourceRearrange");
            }
        }
        
        public static string RemoteNavigationGuide {
            get {
                return ResourceManager.GetString("RemoteNavigationGuide");
            }
        }
        
        public static string RemoteNavigationHome {
            get {
                return ResourceManager.GetString("RemoteNavigationHome");
            }
        }
        
        public static string RemoteSwitchOn {
            get {
                return ResourceManager.GetString("RemoteSwitchOn");
            }
        }
        
        public static string RemoveFromPlaylistConfirmationText {
            get {
                return ResourceManager.GetString("RemoveFromPlaylistConfirmationText");
            }
        }
        
        public static string RemoveFromPlaylistText {
            get {
                return ResourceManager.GetString("RemoveFromPlaylistText");
            }
        }
        
        public static string RemovsolleDex {
            get {
                return ResourceManager.GetString("RemovsolleDex");
            }
        }
        
        public static string RemovsolleDexExplanationMeta {
            get {
                return ResourceManager.GetString("RemovsolleDexExplanationMeta");
            }
        }
        
        public static string RemovsolleDexExplenationBody {
            get {
                return ResourceManager.GetString("RemovsolleDexExplenationBody");
            }
        }
        
        public static string RemovsolleDexHelpedWithInstallationReasonText {
            get {
                return ResourceManager.GetString("RemovsolleDexHelpedWithInstallationReasonText");
            }
        }
        
        public static string RemovsolleDexOtherReasonExplanationBody {
            get {
                return ResourceManager.GetString("RemovsolleDexOtherReasonExplanationBody");
            }
        }
        
        public static string RemovsolleDexOtherReasonLimitError {
            get {
                return ResourceManager.GetString("RemovsolleDexOtherReasonLimitError");
            }
        }
        
        public static string RemovsolleDexOtherReasonText {
            get {
                return ResourceManager.GetString("RemovsolleDexOtherReasonText");
            }
        }
        
        public static string RemovsolleDexPreferNotToSayReasonText {
            get {
                return ResourceManager.GetString("RemovsolleDexPreferNotToSayReasonText");
            }
        }
        
        public static string RemovsolleDexSellingOrGivingReasonText {
            get {
                return ResourceManager.GetString("RemovsolleDexSellingOrGivingReasonText");
            }
        }
        
        public static string RemovsolleDexTechnicalIssuesReasonText {
            get {
                return ResourceManager.GetString("RemovsolleDexTechnicalIssuesReasonText");
            }
        }
        
        public static string RenameDisabledByApple {
            get {
                return ResourceManager.GetString("RenameDisabledByApple");
            }
        }
        
        public static string RenamePlaylistText {
            get {
                return ResourceManager.GetString("RenamePlaylistText");
            }
        }
        
        public static string RenameSourceHeaderText {
            get {
                return ResourceManager.GetString("RenameSourceHeaderText");
            }
        }
        
        public static string ReorderProducts {
            get {
                return ResourceManager.GetString("ReorderProducts");
            }
        }
        
        public static string RerunRoomCompensation {
            get {
                return ResourceManager.GetString("RerunRoomCompensation");
            }
        }
        
        public static string RerunRoomSenseBody {
            get {
                return ResourceManager.GetString("RerunRoomSenseBody");
            }
        }
        
        public static string RerunRoomSenseButtonText {
            get {
                return ResourceManager.GetString("RerunRoomSenseButtonText");
            }
        }
        
        public static string RerunRoomSenseDescription {
            get {
                return ResourceManager.GetString("RerunRoomSenseDescription");
            }
        }
        
        public static string ResetPasswordInstructionText {
            get {
                return ResourceManager.GetString("ResetPasswordInstructionText");
            }
        }
        
        public static string ResetPasswordLabelEmail {
            get {
                return ResourceManager.GetString("ResetPasswordLabelEmail");
            }
        }
        
        public static string ResetPasswordLabelHeader {
            get {
                return ResourceManager.GetString("ResetPasswordLabelHeader");
            }
        }
        
        public static string RestartToAddUpdate {
            get {
                return ResourceManager.GetString("RestartToAddUpdate");
            }
        }
        
        public static string RestartTvButtonText {
            get {
                return ResourceManager.GetString("RestartTvButtonText");
            }
        }
        
        public static string RestartTvDescription {
            get {
                return ResourceManager.GetString("RestartTvDescription");
            }
        }
        
        public static string RestartTvTitle {
            get {
                return ResourceManager.GetString("RestartTvTitle");
            }
        }
        
        public static string ReviewPromptDialogConfirm {
            get {
                return ResourceManager.GetString("ReviewPromptDialogConfirm");
            }
        }
        
        public static string ReviewPromptDialogDismiss {
            get {
                return ResourceManager.GetString("ReviewPromptDialogDismiss");
            }
        }
        
        public static string ReviewPromptDialogText {
            get {
                return ResourceManager.GetString("ReviewPromptDialogText");
            }
        }
        
        public static string RoleForType {
            get {
                return ResourceManager.GetString("RoleForType");
            }
        }
        
        public static string RoomCompensationCalculatingFilter {
            get {
                return ResourceManager.GetString("RoomCompensationCalculatingFilter");
            }
        }
        
        public static string RoomCompensationComplete {
            get {
                return ResourceManager.GetString("RoomCompensationComplete");
            }
        }
        
        public static string RoomCompensationDeleteFilters {
            get {
                return ResourceManager.GetString("RoomCompensationDeleteFilters");
            }
        }
        
        public static string RoomCompensationDescription {
            get {
                return ResourceManager.GetString("RoomCompensationDescription");
            }
        }
        
        public static string RoomCompensationDescriptionLabel {
            get {
                return ResourceManager.GetString("RoomCompensationDescriptionLabel");
            }
        }
        
        public static string RoomCompensationDone {
            get {
                return ResourceManager.GetString("RoomCompensationDone");
            }
        }
        
        public static string RoomCompensationErrorGeneralBody {
            get {
                return ResourceManager.GetString("RoomCompensationErrorGeneralBody");
            }
        }
        
        public static string RoomCompensationErrorGeneralHeader {
            get {
                return ResourceManager.GetString("RoomCompensationErrorGeneralHeader");
            }
        }
        
        public static string RoomCompensationErrorMicMutedBody {
            get {
                return ResourceManager.GetString("RoomCompensationErrorMicMutedBody");
            }
        }
        
        public static string RoomCompensationErrorMicMutedHeader {
            get {
                return ResourceManager.GetString("RoomCompensationErrorMicMutedHeader");
            }
        }
        
        public static string RoomCompensationErrorNoiseBody {
            get {
                return ResourceManager.GetString("RoomCompensationErrorNoiseBody");
            }
        }
        
        public static string RoomCompensationErrorNoiseHeader {
            get {
                return ResourceManager.GetString("RoomCompensationErrorNoiseHeader");
            }
        }
        
        public static string RoomCompensationErrorPowerlinkBody {
            get {
                return ResourceManager.GetString("RoomCompensationErrorPowerlinkBody");
            }
        }
        
        public static string RoomCompensationErrorPowerlinkHeader {
            get {
                return ResourceManager.GetString("RoomCompensationErrorPowerlinkHeader");
            }
        }
        
        public static string RoomCompensationFilter {
            get {
                return ResourceManager.GetString("RoomCompensationFilter");
            }
        }
        
        public static string RoomCompensationHearWithoutRoomCompensation {
            get {
                return ResourceManager.GetString("RoomCompensationHearWithoutRoomCompensation");
            }
        }
        
        public static string RoomCompensationInProgress {
            get {
                return ResourceManager.GetString("RoomCompensationInProgress");
            }
        }
        
        public static string RoomCompensationMeasuring {
            get {
                return ResourceManager.GetString("RoomCompensationMeasuring");
            }
        }
        
        public static string RoomCompensationNewBNRGenericErrorBody {
            get {
                return ResourceManager.GetString("RoomCompensationNewBNRGenericErrorBody");
            }
        }
        
        public static string RoomCompensationNewBNRInitialCompleteInfo {
            get {
                return ResourceManager.GetString("RoomCompensationNewBNRInitialCompleteInfo");
            }
        }
        
        public static string RoomCompensationNewBNRMicsAreOffBody {
            get {
                return ResourceManager.GetString("RoomCompensationNewBNRMicsAreOffBody");
            }
        }
    }
}
