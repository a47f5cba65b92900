#pragma warning disable 1591

namespace OneApp.Strings {
    
    
    public static partial class FeatureResources {
        
        public static string UpdatsolleDexStatusComingLater {
            get {
                return ResourceManager.GetString("UpdatsolleDexStatusComingLater");
            }
        }
        
        public static string UpdatsolleDexStatusReady {
            get {
                return ResourceManager.GetString("UpdatsolleDexStatusReady");
            }
        }
        
        public static string UpdatsolleDexStatusUpdated {
            get {
                return ResourceManager.GetString("UpdatsolleDexStatusUpdated");
            }
        }
        
        public static string UpdatsolleDexsTitle {
            get {
                return ResourceManager.GetString("UpdatsolleDexsTitle");
            }
        }
        
        public static string UpdateRequiredToFixCriticalIssue {
            get {
                return ResourceManager.GetString("UpdateRequiredToFixCriticalIssue");
            }
        }
        
        public static string UpdateStartedLabel {
            get {
                return ResourceManager.GetString("UpdateStartedLabel");
            }
        }
        
        public static string UpdateStatusLabel {
            get {
                return ResourceManager.GetString("UpdateStatusLabel");
            }
        }
        
        public static string UpdateToUseFeature {
            get {
                return ResourceManager.GetString("UpdateToUseFeature");
            }
        }
        
        public static string UploadImage {
            get {
                return ResourceManager.GetString("UploadImage");
            }
        }
        
        public static string UploadImageFailed {
            get {
                return ResourceManager.GetString("UploadImageFailed");
            }
        }
        
        public static string UploadSheetShareViaOtherApps {
            get {
                return ResourceManager.GetString("UploadSheetShareViaOtherApps");
            }
        }
        
        public static string UploadSheetTitle {
            get {
                return ResourceManager.GetString("UploadSheetTitle");
            }
        }
        
        public static string UploadSheetUploadToPHC {
            get {
                return ResourceManager.GetString("UploadSheetUploadToPHC");
            }
        }
        
        public static string USBCHiResLabel {
            get {
                return ResourceManager.GetString("USBCHiResLabel");
            }
        }
        
        public static string USBSpeakerSetupDescription {
            get {
                return ResourceManager.GetString("USBSpeakerSetupDescription");
            }
        }
        
        public static string UseMicrophone {
            get {
                return ResourceManager.GetString("UseMicrophone");
            }
        }
        
        public static string UserPlaylistsManagementPageDescription {
            get {
                return ResourceManager.GetString("UserPlaylistsManagementPageDescription");
            }
        }
        
        public static string UserPlaylistsManagementPageNamePlaylist {
            get {
                return ResourceManager.GetString("UserPlaylistsManagementPageNamePlaylist");
            }
        }
        
        public static string ValidationInvalidEmailAddress {
            get {
                return ResourceManager.GetString("ValidationInvalidEmailAddress");
            }
        }
        
        public static string VariantLabel {
            get {
                return ResourceManager.GetString("VariantLabel");
            }
        }
        
        public static string VersionLabel {
            get {
                return ResourceManager.GetString("VersionLabel");
            }
        }
        
        public static string VideoIntroductionHeroButton {
            get {
                return ResourceManager.GetString("VideoIntroductionHeroButton");
            }
        }
        
        public static string VideoNotSupportedOnYourDevice {
            get {
                return ResourceManager.GetString("VideoNotSupportedOnYourDevice");
            }
        }
        
        public static string VoiceAssistantBuilInDescriptionLabel {
            get {
                return ResourceManager.GetString("VoiceAssistantBuilInDescriptionLabel");
            }
        }
        
        public static string VoiceAssistantBuiltInHeaderLabel {
            get {
                return ResourceManager.GetString("VoiceAssistantBuiltInHeaderLabel");
            }
        }
        
        public static string VoiceAssistantDescriptionLabel {
            get {
                return ResourceManager.GetString("VoiceAssistantDescriptionLabel");
            }
        }
        
        public static string VoiceAssistantGoogleDescriptinoLabel {
            get {
                return ResourceManager.GetString("VoiceAssistantGoogleDescriptinoLabel");
            }
        }
        
        public static string VoiceAssistantHeaderLabel {
            get {
                return ResourceManager.GetString("VoiceAssistantHeaderLabel");
            }
        }
        
        public static string VoiceOverActiveNoiseCancellationMax {
            get {
                return ResourceManager.GetString("VoiceOverActiveNoiseCancellationMax");
            }
        }
        
        public static string VoiceOverActiveNoiseCancellationNeutral {
            get {
                return ResourceManager.GetString("VoiceOverActiveNoiseCancellationNeutral");
            }
        }
        
        public static string VoiceOverActiveNoiseCancellationSlider {
            get {
                return ResourceManager.GetString("VoiceOverActiveNoiseCancellationSlider");
            }
        }
        
        public static string VoiceOverActiveNoiseCancellationTransparency {
            get {
                return ResourceManager.GetString("VoiceOverActiveNoiseCancellationTransparency");
            }
        }
        
        public static string VoiceOverAddproducts {
            get {
                return ResourceManager.GetString("VoiceOverAddproducts");
            }
        }
        
        public static string VoiceOverAlarmsandTimers {
            get {
                return ResourceManager.GetString("VoiceOverAlarmsandTimers");
            }
        }
        
        public static string VoiceOverAlert {
            get {
                return ResourceManager.GetString("VoiceOverAlert");
            }
        }
        
        public static string VoiceOverArtistbio {
            get {
                return ResourceManager.GetString("VoiceOverArtistbio");
            }
        }
        
        public static string VoiceOverBattery0 {
            get {
                return ResourceManager.GetString("VoiceOverBattery0");
            }
        }
        
        public static string VoiceOverBatteryfull {
            get {
                return ResourceManager.GetString("VoiceOverBatteryfull");
            }
        }
        
        public static string VoiceOverBatteryhigh {
            get {
                return ResourceManager.GetString("VoiceOverBatteryhigh");
            }
        }
        
        public static string VoiceOverBatterylow {
            get {
                return ResourceManager.GetString("VoiceOverBatterylow");
            }
        }
        
        public static string VoiceOverBatterymedium {
            get {
                return ResourceManager.GetString("VoiceOverBatterymedium");
            }
        }
        
        public static string VoiceOverBeamdirection {
            get {
                return ResourceManager.GetString("VoiceOverBeamdirection");
            }
        }
        
        public static string VoiceOverBeamdirectionleft {
            get {
                return ResourceManager.GetString("VoiceOverBeamdirectionleft");
            }
        }
        
        public static string VoiceOverBeamdirectionNarrow {
            get {
                return ResourceManager.GetString("VoiceOverBeamdirectionNarrow");
            }
        }
        
        public static string VoiceOverBeamdirectionneutral {
            get {
                return ResourceManager.GetString("VoiceOverBeamdirectionneutral");
            }
        }
        
        public static string VoiceOverBeamdirectionright {
            get {
                return ResourceManager.GetString("VoiceOverBeamdirectionright");
            }
        }
        
        public static string VoiceOverBeamdirectionWide {
            get {
                return ResourceManager.GetString("VoiceOverBeamdirectionWide");
            }
        }
        
        public static string VoiceOverIxsavexbright {
            get {
                return ResourceManager.GetString("VoiceOverIxsavexbright");
            }
        }
        
        public static string VoiceOverIxsavexenergetic {
            get {
                return ResourceManager.GetString("VoiceOverIxsavexenergetic");
            }
        }
        
        public static string VoiceOverIxsavexoptimal {
            get {
                return ResourceManager.GetString("VoiceOverIxsavexoptimal");
            }
        }
        
        public static string VoiceOverIxsavexrelaxed {
            get {
                return ResourceManager.GetString("VoiceOverIxsavexrelaxed");
            }
        }
        
        public static string VoiceOverIxsavexwarm {
            get {
                return ResourceManager.GetString("VoiceOverIxsavexwarm");
            }
        }
        
        public static string VoiceOverCasebattery {
            get {
                return ResourceManager.GetString("VoiceOverCasebattery");
            }
        }
        
        public static string VoiceOverChat {
            get {
                return ResourceManager.GetString("VoiceOverChat");
            }
        }
        
        public static string VoiceOverCheck {
            get {
                return ResourceManager.GetString("VoiceOverCheck");
            }
        }
        
        public static string VoiceOverCheckbox {
            get {
                return ResourceManager.GetString("VoiceOverCheckbox");
            }
        }
        
        public static string VoiceOverChecked {
            get {
                return ResourceManager.GetString("VoiceOverChecked");
            }
        }
        
        public static string VoiceOverChevron {
            get {
                return ResourceManager.GetString("VoiceOverChevron");
            }
        }
        
        public static string VoiceOverChooseoption {
            get {
                return ResourceManager.GetString("VoiceOverChooseoption");
            }
        }
        
        public static string VoiceOverClosesheet {
            get {
                return ResourceManager.GetString("VoiceOverClosesheet");
            }
        }
        
        public static string VoiceOverDatefield {
            get {
                return ResourceManager.GetString("VoiceOverDatefield");
            }
        }
        
        public static string VoiceOverDirection {
            get {
                return ResourceManager.GetString("VoiceOverDirection");
            }
        }
        
        public static string VoiceOverDownload {
            get {
                return ResourceManager.GetString("VoiceOverDownload");
            }
        }
        
        public static string VoiceOverDraganddrop {
            get {
                return ResourceManager.GetString("VoiceOverDraganddrop");
            }
        }
        
        public static string VoiceOverDropdown {
            get {
                return ResourceManager.GetString("VoiceOverDropdown");
            }
        }
        
        public static string VoiceOverDropdownbutton {
            get {
                return ResourceManager.GetString("VoiceOverDropdownbutton");
            }
        }
        
        public static string VoiceOverErrormessage {
            get {
                return ResourceManager.GetString("VoiceOverErrormessage");
            }
        }
        
        public static string VoiceOverFail {
            get {
                return ResourceManager.GetString("VoiceOverFail");
            }
        }
        
        public static string VoiceOverFavouritelist {
            get {
                return ResourceManager.GetString("VoiceOverFavouritelist");
            }
        }
        
        public static string VoiceOverGame {
            get {
                return ResourceManager.GetString("VoiceOverGame");
            }
        }
        
        public static string VoiceOverGameChatBalanceSlider {
            get {
                return ResourceManager.GetString("VoiceOverGameChatBalanceSlider");
            }
        }
        
        public static string VoiceOverHide {
            get {
                return ResourceManager.GetString("VoiceOverHide");
            }
        }
        
        public static string VoiceOverHold {
            get {
                return ResourceManager.GetString("VoiceOverHold");
            }
        }
        
        public static string VoiceOverHomemedia {
            get {
                return ResourceManager.GetString("VoiceOverHomemedia");
            }
        }
        
        public static string VoiceOverImmersiveHeadtracking {
            get {
                return ResourceManager.GetString("VoiceOverImmersiveHeadtracking");
            }
        }
        
        public static string VoiceOverInfo {
            get {
                return ResourceManager.GetString("VoiceOverInfo");
            }
        }
        
        public static string VoiceOverLeftbattery {
            get {
                return ResourceManager.GetString("VoiceOverLeftbattery");
            }
        }
        
        public static string VoiceOverLink {
            get {
                return ResourceManager.GetString("VoiceOverLink");
            }
        }
        
        public static string VoiceOverList {
            get {
                return ResourceManager.GetString("VoiceOverList");
            }
        }
        
        public static string VoiceOverLoading {
            get {
                return ResourceManager.GetString("VoiceOverLoading");
            }
        }
        
        public static string VoiceOverLock {
            get {
                return ResourceManager.GetString("VoiceOverLock");
            }
        }
        
        public static string VoiceOverLyve {
            get {
                return ResourceManager.GetString("VoiceOverLyve");
            }
        }
        
        public static string VoiceOverMicrophonemute {
            get {
                return ResourceManager.GetString("VoiceOverMicrophonemute");
            }
        }
        
        public static string VoiceOverMinute {
            get {
                return ResourceManager.GetString("VoiceOverMinute");
            }
        }
        
        public static string VoiceOverMinutes {
            get {
                return ResourceManager.GetString("VoiceOverMinutes");
            }
        }
        
        public static string VoiceOverMusictab2of3 {
            get {
                return ResourceManager.GetString("VoiceOverMusictab2of3");
            }
        }
        
        public static string VoiceOverMuted {
            get {
                return ResourceManager.GetString("VoiceOverMuted");
            }
        }
        
        public static string VoiceOverNotchecked {
            get {
                return ResourceManager.GetString("VoiceOverNotchecked");
            }
        }
        
        public static string VoiceOverNotification {
            get {
                return ResourceManager.GetString("VoiceOverNotification");
            }
        }
        
        public static string VoiceOverNotselected {
            get {
                return ResourceManager.GetString("VoiceOverNotselected");
            }
        }
        
        public static string VoiceOverOwnvoice {
            get {
                return ResourceManager.GetString("VoiceOverOwnvoice");
            }
        }
        
        public static string VoiceOverPin {
            get {
                return ResourceManager.GetString("VoiceOverPin");
            }
        }
        
        public static string VoiceOverPlayed {
            get {
                return ResourceManager.GetString("VoiceOverPlayed");
            }
        }
        
        public static string VoiceOverPlaying {
            get {
                return ResourceManager.GetString("VoiceOverPlaying");
            }
        }
        
        public static string VoiceOverProductcontrolstab1of3 {
            get {
                return ResourceManager.GetString("VoiceOverProductcontrolstab1of3");
            }
        }
        
        public static string VoiceOverProgram {
            get {
                return ResourceManager.GetString("VoiceOverProgram");
            }
        }
        
        public static string VoiceOverQueue {
            get {
                return ResourceManager.GetString("VoiceOverQueue");
            }
        }
        
        public static string VoiceOverRadiotab3of3 {
            get {
                return ResourceManager.GetString("VoiceOverRadiotab3of3");
            }
        }
        
        public static string VoiceOverRefresh {
            get {
                return ResourceManager.GetString("VoiceOverRefresh");
            }
        }
        
        public static string VoiceOverRemaining {
            get {
                return ResourceManager.GetString("VoiceOverRemaining");
            }
        }
        
        public static string VoiceOverRepeat {
            get {
                return ResourceManager.GetString("VoiceOverRepeat");
            }
        }
        
        public static string VoiceOverRightarrow {
            get {
                return ResourceManager.GetString("VoiceOverRightarrow");
            }
        }
        
        public static string VoiceOverRightbattery {
            get {
                return ResourceManager.GetString("VoiceOverRightbattery");
            }
        }
        
        public static string VoiceOverSecond {
            get {
                return ResourceManager.GetString("VoiceOverSecond");
            }
        }
        
        public static string VoiceOverSeconds {
            get {
                return ResourceManager.GetString("VoiceOverSeconds");
            }
        }
        
        public static string VoiceOverSelected {
            get {
                return ResourceManager.GetString("VoiceOverSelected");
            }
        }
        
        public static string VoiceOverShareScreen {
            get {
                return ResourceManager.GetString("VoiceOverShareScreen");
            }
        }
        
        public static string VoiceOverShow {
            get {
                return ResourceManager.GetString("VoiceOverShow");
            }
        }
        
        public static string VoiceOverSigninwithAccount {
            get {
                return ResourceManager.GetString("VoiceOverSigninwithAccount");
            }
        }
        
        public static string VoiceOverSingleChoiceButton {
            get {
                return ResourceManager.GetString("VoiceOverSingleChoiceButton");
            }
        }
        
        public static string VoiceOverSlider {
            get {
                return ResourceManager.GetString("VoiceOverSlider");
            }
        }
        
        public static string VoiceOverSocial {
            get {
                return ResourceManager.GetString("VoiceOverSocial");
            }
        }
        
        public static string VoiceOverSpeakerGroup {
            get {
                return ResourceManager.GetString("VoiceOverSpeakerGroup");
            }
        }
        
        public static string VoiceOverStandbyOff {
            get {
                return ResourceManager.GetString("VoiceOverStandbyOff");
            }
        }
        
        public static string VoiceOverStandControlLeft {
            get {
                return ResourceManager.GetString("VoiceOverStandControlLeft");
            }
        }
        
        public static string VoiceOverStandControlRight {
            get {
                return ResourceManager.GetString("VoiceOverStandControlRight");
            }
        }
        
        public static string VoiceOverStop {
            get {
                return ResourceManager.GetString("VoiceOverStop");
            }
        }
        
        public static string VoiceOverSweetSpot {
            get {
                return ResourceManager.GetString("VoiceOverSweetSpot");
            }
        }
        
        public static string VoiceOverSwipe {
            get {
                return ResourceManager.GetString("VoiceOverSwipe");
            }
        }
        
        public static string VoiceOverTextfield {
            get {
                return ResourceManager.GetString("VoiceOverTextfield");
            }
        }
        
        public static string VoiceOverTimefield {
            get {
                return ResourceManager.GetString("VoiceOverTimefield");
            }
        }
        
        public static string VoiceOverToggle {
            get {
                return ResourceManager.GetString("VoiceOverToggle");
            }
        }
        
        public static string VoiceOverTransparencySlider {
            get {
                return ResourceManager.GetString("VoiceOverTransparencySlider");
            }
        }
        
        public static string VoiceOverTVStandMoveLeft {
            get {
                return ResourceManager.GetString("VoiceOverTVStandMoveLeft");
            }
        }
        
        public static string VoiceOverTVStandMoveRight {
            get {
                return ResourceManager.GetString("VoiceOverTVStandMoveRight");
            }
        }
        
        public static string VoiceOverVirtualizeHeadtracking {
            get {
                return ResourceManager.GetString("VoiceOverVirtualizeHeadtracking");
            }
        }
        
        public static string VoiceOverVolumeHigh {
            get {
                return ResourceManager.GetString("VoiceOverVolumeHigh");
            }
        }
        
        public static string VoiceOverVolumeLow {
            get {
                return ResourceManager.GetString("VoiceOverVolumeLow");
            }
        }
        
        public static string VoiceOverVolumeMedium {
            get {
                return ResourceManager.GetString("VoiceOverVolumeMedium");
            }
        }
        
        public static string VoiceOverVolumeSlider {
            get {
                return ResourceManager.GetString("VoiceOverVolumeSlider");
            }
        }
        
        public static string VoiceOverWaiting {
            get {
                return ResourceManager.GetString("VoiceOverWaiting");
            }
        }
        
        public static string VoiceOverWindguardOff {
            get {
                return ResourceManager.GetString("VoiceOverWindguardOff");
            }
        }
        
        public static string VoiceOverWindguardOn {
            get {
                return ResourceManager.GetString("VoiceOverWindguardOn");
            }
        }
        
        public static string VoicePromptGuideIncludeTonesFor {
            get {
                return ResourceManager.GetString("VoicePromptGuideIncludeTonesFor");
            }
        }
        
        public static string VoicePromptGuideIncludeVoicePromptsFor {
            get {
                return ResourceManager.GetString("VoicePromptGuideIncludeVoicePromptsFor");
            }
        }
        
        public static string VoicePromptGuideMinimalTones {
            get {
                return ResourceManager.GetString("VoicePromptGuideMinimalTones");
            }
        }
        
        public static string VoicePromptGuideMinimalVoice {
            get {
                return ResourceManager.GetString("VoicePromptGuideMinimalVoice");
            }
        }
        
        public static string VoicePromptGuideStandardTones {
            get {
                return ResourceManager.GetString("VoicePromptGuideStandardTones");
            }
        }
        
        public static string VoicePromptGuideStandardVoice {
            get {
                return ResourceManager.GetString("VoicePromptGuideStandardVoice");
            }
        }
        
        public static string VolumeControlByRollLabel {
            get {
                return ResourceManager.GetString("VolumeControlByRollLabel");
            }
        }
        
        public static string VolumeControlSwitchLabel {
            get {
                return ResourceManager.GetString("VolumeControlSwitchLabel");
            }
        }
        
        public static string WaitForPhoneWiFiToChangeLabelProgress {
            get {
                return ResourceManager.GetString("WaitForPhoneWiFiToChangeLabelProgress");
            }
        }
        
        public static string WallMountAboutInfo {
            get {
                return ResourceManager.GetString("WallMountAboutInfo");
            }
        }
        
        public static string WallMountAdjustScrew {
            get {
                return ResourceManager.GetString("WallMountAdjustScrew");
            }
        }
        
        public static string WallMountModeSwitchDescription {
            get {
                return ResourceManager.GetString("WallMountModeSwitchDescription");
            }
        }
        
        public static string WallMountModeSwitchTitle {
            get {
                return ResourceManager.GetString("WallMountModeSwitchTitle");
            }
        }
        
        public static string WallMountModeTitle {
            get {
                return ResourceManager.GetString("WallMountModeTitle");
            }
        }
        
        public static string WallMountMoveOut {
            get {
                return ResourceManager.GetString("WallMountMoveOut");
            }
        }
        
        public static string WallMountMoveToWall {
            get {
                return ResourceManager.GetString("WallMountMoveToWall");
            }
        }
        
        public static string WearDetectionDescription {
            get {
                return ResourceManager.GetString("WearDetectionDescription");
            }
        }
        
        public static string WearDetectionDescriptionHX {
            get {
                return ResourceManager.GetString("WearDetectionDescriptionHX");
            }
        }
        
        public static string WearDetectionEditDescription {
            get {
                return ResourceManager.GetString("WearDetectionEditDescription");
            }
        }
        
        public static string WearDetectionEditReduced {
            get {
                return ResourceManager.GetString("WearDetectionEditReduced");
            }
        }
        
        public static string WearToCompleteUpdateDescription {
            get {
                return ResourceManager.GetString("WearToCompleteUpdateDescription");
            }
        }
        
        public static string WearToCompleteUpdateTitle {
            get {
                return ResourceManager.GetString("WearToCompleteUpdateTitle");
            }
        }
        
        public static string WeChatAssociateAlreadyBindedNotification {
            get {
                return ResourceManager.GetString("WeChatAssociateAlreadyBindedNotification");
            }
        }
        
        public static string WeChatAssociateDefaultErrorNotification {
            get {
                return ResourceManager.GetString("WeChatAssociateDefaultErrorNotification");
            }
        }
        
        public static string WeChatAssociateSuccessNotification {
            get {
                return ResourceManager.GetString("WeChatAssociateSuccessNotification");
            }
        }
        
        public static string WeChatCompetitionButton {
            get {
                return ResourceManager.GetString("WeChatCompetitionButton");
            }
        }
        
        public static string WeChatCompetitionDescription {
            get {
                return ResourceManager.GetString("WeChatCompetitionDescription");
            }
        }
        
        public static string WeChatCompetitionHeader {
            get {
                return ResourceManager.GetString("WeChatCompetitionHeader");
            }
        }
        
        public static string WeChatCompetitionTitle {
            get {
                return ResourceManager.GetString("WeChatCompetitionTitle");
            }
        }
        
        public static string WeChatConvertDescription {
            get {
                return ResourceManager.GetString("WeChatConvertDescription");
            }
        }
        
        public static string WeChatConvertMetaText {
            get {
                return ResourceManager.GetString("WeChatConvertMetaText");
            }
        }
        
        public static string WeChatSignIn {
            get {
                return ResourceManager.GetString("WeChatSignIn");
            }
        }
        
        public static string WeChatUseAccount {
            get {
                return ResourceManager.GetString("WeChatUseAccount");
            }
        }
        
        public static string WelcomeOnboardingBodyText {
            get {
                return ResourceManager.GetString("WelcomeOnboardingBodyText");
            }
        }
        
        public static string WelcomeOnboardingTitle {
            get {
                return ResourceManager.GetString("WelcomeOnboardingTitle");
            }
        }
        
        public static string WelcomeviewAccountIsLockedMessage {
            get {
                return ResourceManager.GetString("WelcomeviewAccountIsLockedMessage");
            }
        }
        
        public static string WelcomeviewAccountIsLockedTitle {
            get {
                return ResourceManager.GetString("WelcomeviewAccountIsLockedTitle");
            }
        }
        
        public static string WelcomeviewButtonBangAndAllavelSignIn {
            get {
                return ResourceManager.GetString("WelcomeviewButtonBangAndAllavelSignIn");
            }
        }
        
        public static string WelcomeviewButtonFacebookSignInTitle {
            get {
                return ResourceManager.GetString("WelcomeviewButtonFacebookSignInTitle");
            }
        }
        
        public static string WelcomeviewButtonGoogleSignInTitle {
            get {
                return ResourceManager.GetString("WelcomeviewButtonGoogleSignInTitle");
            }
        }
        
        public static string WelcomeviewButtonMicrosoftSignInTitle {
            get {
                return ResourceManager.GetString("WelcomeviewButtonMicrosoftSignInTitle");
            }
        }
        
        public static string WelcomeviewNotEnoughInfoMessage {
            get {
                return ResourceManager.GetString("WelcomeviewNotEnoughInfoMessage");
            }
        }
        
        public static string WelcomeviewNotEnoughInfoTitle {
            get {
                return ResourceManager.GetString("WelcomeviewNotEnoughInfoTitle");
            }
        }
        
        public static string WelcomeviewSeparatorLabel {
            get {
                return ResourceManager.GetString("WelcomeviewSeparatorLabel");
            }
        }
        
        public static string WelcomeViewSignInAppNotInstalledErrorMessage {
            get {
                return ResourceManager.GetString("WelcomeViewSignInAppNotInstalledErrorMessage");
            }
        }
        
        public static string WelcomeViewSignInErrorTitle {
            get {
                return ResourceManager.GetString("WelcomeViewSignInErrorTitle");
            }
        }
        
        public static string WelcomeviewSignInLabel {
            get {
                return ResourceManager.GetString("WelcomeviewSignInLabel");
            }
        }
        
        public static string WelcomeViewSignInProviderErrorMessage {
            get {
                return ResourceManager.GetString("WelcomeViewSignInProviderErrorMessage");
            }
        }
        
        public static string WelcomeViewSignInUserCancelErrorMessage {
            get {
                return ResourceManager.GetString("WelcomeViewSignInUserCancelErrorMessage");
            }
        }
        
        public static string WelcomeviewSignUpLabel {
            get {
                return ResourceManager.GetString("WelcomeviewSignUpLabel");
            }
        }
        
        public static string WelcomeviewUnknownSignInErrorMessage {
            get {
                return ResourceManager.GetString("WelcomeviewUnknownSignInErrorMessage");
            }
        }
        
        public static string WelcomeviewUnknownSignInErrorTitle {
            get {
                return ResourceManager.GetString("WelcomeviewUnknownSignInErrorTitle");
            }
        }
        
        public static string WhatsNewDE3BugFixesAndImprovementsBody {
            get {
                return ResourceManager.GetString("WhatsNewDE3BugFixesAndImprovementsBody");
            }
        }
        
        public static string WhatsNewDE3BugFixesAndImprovementsTitle {
            get {
                return ResourceManager.GetString("WhatsNewDE3BugFixesAndImprovementsTitle");
            }
        }
        
        public static string WhatsNewDE3EqualizerBody {
            get {
                return ResourceManager.GetString("WhatsNewDE3EqualizerBody");
            }
        }
        
        public static string WhatsNewDE3EqualizerTitle {
            get {
                return ResourceManager.GetString("WhatsNewDE3EqualizerTitle");
            }
        }
        
        public static string WhatsNewDE3PeerPairingBody {
            get {
                return ResourceManager.GetString("WhatsNewDE3PeerPairingBody");
            }
        }
        
        public static string WhatsNewDE3PeerPairingTitle {
            get {
                return ResourceManager.GetString("WhatsNewDE3PeerPairingTitle");
            }
        }
        
        public static string WhatsNewDE3PlaytimeBody {
            get {
                return ResourceManager.GetString("WhatsNewDE3PlaytimeBody");
            }
        }
        
        public static string WhatsNewDE3PlaytimeTitle {
            get {
                return ResourceManager.GetString("WhatsNewDE3PlaytimeTitle");
            }
        }
        
        public static string WhatsNewDE3Title {
            get {
                return ResourceManager.GetString("WhatsNewDE3Title");
            }
        }
        
        public static string WhatsNewDE3TransparencyUpdatedBody {
            get {
                return ResourceManager.GetString("WhatsNewDE3TransparencyUpdatedBody");
            }
        }
        
        public static string WhatsNewDE3TransparencyUpdatedTitle {
            get {
                return ResourceManager.GetString("WhatsNewDE3TransparencyUpdatedTitle");
            }
        }
        
        public static string WhatsNewDE3UpdateRecommendedBody {
            get {
                return ResourceManager.GetString("WhatsNewDE3UpdateRecommendedBody");
            }
        }
        
        public static string WhatsNewDE3UpdateRecommendedTitle {
            get {
                return ResourceManager.GetString("WhatsNewDE3UpdateRecommendedTitle");
            }
        }
        
        public static string WhatsNewDE3WirelessBody {
            get {
                return ResourceManager.GetString("WhatsNewDE3WirelessBody");
            }
        }
        
        public static string WhatsNewDE3WirelessTitle {
            get {
                return ResourceManager.GetString("WhatsNewDE3WirelessTitle");
            }
        }
        
        public static string WheelComponentText {
            get {
                return ResourceManager.GetString("WheelComponentText");
            }
        }
        
        public static string WidgetProductScreen {
            get {
                return ResourceManager.GetString("WidgetProductScreen");
            }
        }
        
        public static string WidgetSetupTitle {
            get {
                return ResourceManager.GetString("WidgetSetupTitle");
            }
        }
        
        public static string WidgetSoundDirection {
            get {
                return ResourceManager.GetString("WidgetSoundDirection");
            }
        }
        
        public static string WidgetSoundMode {
            get {
                return ResourceManager.GetString("WidgetSoundMode");
            }
        }
        
        public static string WidgetTouchToJoin {
            get {
                return ResourceManager.GetString("WidgetTouchToJoin");
            }
        }
        
        public static string WifiHeader {
            get {
                return ResourceManager.GetString("WifiHeader");
            }
        }
        
        public static string WifiListLabelHeader {
            get {
                return ResourceManager.GetString("WifiListLabelHeader");
            }
        }
        
        public static string WiFiListSsidConflictBody {
            get {
                return ResourceManager.GetString("WiFiListSsidConflictBody");
            }
        }
        
        public static string WiFiListSsidConflictHeader {
            get {
                return ResourceManager.GetString("WiFiListSsidConflictHeader");
            }
        }
        
        public static string WifiNetwork {
            get {
                return ResourceManager.GetString("WifiNetwork");
            }
        }
        
        public static string WifiPasswordTextFieldPlaceholderPasswordHere {
            get {
                return ResourceManager.GetString("WifiPasswordTextFieldPlaceholderPasswordHere");
            }
        }
        
        public static string WifiProceed {
            get {
                return ResourceManager.GetString("WifiProceed");
            }
        }
        
        public static string WifiRemember {
            get {
                return ResourceManager.GetString("WifiRemember");
            }
        }
        
        public static string WifiSelectNetwork {
            get {
                return ResourceManager.GetString("WifiSelectNetwork");
            }
        }
        
        public static string WifiUnableToFindProductDescription {
            get {
                return ResourceManager.GetString("WifiUnableToFindProductDescription");
            }
        }
        
        public static string WifiUnableToFindProductHead {
            get {
                return ResourceManager.GetString("WifiUnableToFindProductHead");
            }
        }
        
        public static string WifiUnableToFindWifiDescription {
            get {
                return ResourceManager.GetString("WifiUnableToFindWifiDescription");
            }
        }
        
        public static string WifiUnableToFindWifiHead {
            get {
                return ResourceManager.GetString("WifiUnableToFindWifiHead");
            }
        }
        
        public static string WifiUseNetworkInFuture {
            get {
                return ResourceManager.GetString("WifiUseNetworkInFuture");
            }
        }
        
        public static string WindGuard {
            get {
                return ResourceManager.GetString("WindGuard");
            }
        }
        
        public static string WirelessNetworkLabel {
            get {
                return ResourceManager.GetString("WirelessNetworkLabel");
            }
        }
        
        public static string WirelessPowerLinkActivatingWirelessPowerLink {
            get {
                return ResourceManager.GetString("WirelessPowerLinkActivatingWirelessPowerLink");
            }
        }
        
        public static string WirelessPowerLinkDaisyChain {
            get {
                return ResourceManager.GetString("WirelessPowerLinkDaisyChain");
            }
        }
        
        public static string WirelessPowerLinkDescriptionText {
            get {
                return ResourceManager.GetString("WirelessPowerLinkDescriptionText");
            }
        }
        
        public static string WirelessPowerLinkDidNotHear {
            get {
                return ResourceManager.GetString("WirelessPowerLinkDidNotHear");
            }
        }
        
        public static string WirelessPowerLinkEditSpeakers {
            get {
                return ResourceManager.GetString("WirelessPowerLinkEditSpeakers");
            }
        }
        
        public static string WirelessPowerLinkEmptyWired {
            get {
                return ResourceManager.GetString("WirelessPowerLinkEmptyWired");
            }
        }
        
        public static string WirelessPowerLinkEmptyWireless {
            get {
                return ResourceManager.GetString("WirelessPowerLinkEmptyWireless");
            }
        }
        
        public static string WirelessPowerLinkEmptyWireless2 {
            get {
                return ResourceManager.GetString("WirelessPowerLinkEmptyWireless2");
            }
        }
        
        public static string WirelessPowerLinkEmptyWirelessScanningText {
            get {
                return ResourceManager.GetString("WirelessPowerLinkEmptyWirelessScanningText");
            }
        }
    }
}
#pragma warning restore 1591
