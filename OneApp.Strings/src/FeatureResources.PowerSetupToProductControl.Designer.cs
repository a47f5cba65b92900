namespace OneApp.Strings {
    public static partial class FeatureResources {
        public static string PowerSetupPALabelBody {
            get {
                return ResourceManager.GetString("PowerSetupPALabelBody");
            }
        }
        
        public static string PowerSetupPALabelHeader {
            get {
                return ResourceManager.GetString("PowerSetupPALabelHeader");
            }
        }
        
        public static string PowerSetupPASliderLabelBody {
            get {
                return ResourceManager.GetString("PowerSetupPASliderLabelBody");
            }
        }
        
        public static string PowerSetupPlaymakerLabelBody {
            get {
                return ResourceManager.GetString("PowerSetupPlaymakerLabelBody");
            }
        }
        
        public static string PowerSetupPutHeadsetOnHead {
            get {
                return ResourceManager.GetString("PowerSetupPutHeadsetOnHead");
            }
        }
        
        public static string PowerSetupTVHarmonyLabelBody {
            get {
                return ResourceManager.GetString("PowerSetupTVHarmonyLabelBody");
            }
        }
        
        public static string PowerSetupTVLabelBody {
            get {
                return ResourceManager.GetString("PowerSetupTVLabelBody");
            }
        }
        
        public static string PowerSetupTVLabelHeader {
            get {
                return ResourceManager.GetString("PowerSetupTVLabelHeader");
            }
        }
        
        public static string PreferredDNSLabel {
            get {
                return ResourceManager.GetString("PreferredDNSLabel");
            }
        }
        
        public static string PreferredStoreMissingPermissionDescription {
            get {
                return ResourceManager.GetString("PreferredStoreMissingPermissionDescription");
            }
        }
        
        public static string PreferredStoreMissingPermissionHeader {
            get {
                return ResourceManager.GetString("PreferredStoreMissingPermissionHeader");
            }
        }
        
        public static string PresetDeleteLabel {
            get {
                return ResourceManager.GetString("PresetDeleteLabel");
            }
        }
        
        public static string PresetFailedToCreateNotificationText {
            get {
                return ResourceManager.GetString("PresetFailedToCreateNotificationText");
            }
        }
        
        public static string PresetNameHeaderText {
            get {
                return ResourceManager.GetString("PresetNameHeaderText");
            }
        }
        
        public static string PresetNumber {
            get {
                return ResourceManager.GetString("PresetNumber");
            }
        }
        
        public static string PresetOptimalLabel {
            get {
                return ResourceManager.GetString("PresetOptimalLabel");
            }
        }
        
        public static string PresetResetLabel {
            get {
                return ResourceManager.GetString("PresetResetLabel");
            }
        }
        
        public static string PresetSecondaryHeaderLabel {
            get {
                return ResourceManager.GetString("PresetSecondaryHeaderLabel");
            }
        }
        
        public static string PresetsHeader {
            get {
                return ResourceManager.GetString("PresetsHeader");
            }
        }
        
        public static string PresetsNoPresetsDefined {
            get {
                return ResourceManager.GetString("PresetsNoPresetsDefined");
            }
        }
        
        public static string PreUpdateBulletLeaveApp {
            get {
                return ResourceManager.GetString("PreUpdateBulletLeaveApp");
            }
        }
        
        public static string PreUpdateBulletStreaming {
            get {
                return ResourceManager.GetString("PreUpdateBulletStreaming");
            }
        }
        
        public static string PreUpdateBulletTurningOff {
            get {
                return ResourceManager.GetString("PreUpdateBulletTurningOff");
            }
        }
        
        public static string PreUpdateConfirmButton {
            get {
                return ResourceManager.GetString("PreUpdateConfirmButton");
            }
        }
        
        public static string PreUpdatePleaseTitle {
            get {
                return ResourceManager.GetString("PreUpdatePleaseTitle");
            }
        }
        
        public static string ProactiveServiceEnableText {
            get {
                return ResourceManager.GetString("ProactiveServiceEnableText");
            }
        }
        
        public static string ProactiveServiceWhatIsProactiveService {
            get {
                return ResourceManager.GetString("ProactiveServiceWhatIsProactiveService");
            }
        }
        
        public static string ProactiveSupportNotificationText {
            get {
                return ResourceManager.GetString("ProactiveSupportNotificationText");
            }
        }
        
        public static string ProblemDetectedContactSupport {
            get {
                return ResourceManager.GetString("ProblemDetectedContactSupport");
            }
        }
        
        public static string ProductAboutAuthenticityDescription {
            get {
                return ResourceManager.GetString("ProductAboutAuthenticityDescription");
            }
        }
        
        public static string ProductAddedAlexaButtonLabel {
            get {
                return ResourceManager.GetString("ProductAddedAlexaButtonLabel");
            }
        }
        
        public static string ProductAddedAlexaSetupButtonLabel {
            get {
                return ResourceManager.GetString("ProductAddedAlexaSetupButtonLabel");
            }
        }
        
        public static string ProductAddedAlexaSetupComplete {
            get {
                return ResourceManager.GetString("ProductAddedAlexaSetupComplete");
            }
        }
        
        public static string ProductAddedAlexaSetupCompleteBody {
            get {
                return ResourceManager.GetString("ProductAddedAlexaSetupCompleteBody");
            }
        }
        
        public static string ProductAddedButtonAddAnother {
            get {
                return ResourceManager.GetString("ProductAddedButtonAddAnother");
            }
        }
        
        public static string ProductAddedButtonLearnHowToUseIt {
            get {
                return ResourceManager.GetString("ProductAddedButtonLearnHowToUseIt");
            }
        }
        
        public static string ProductAddedButtonLearnHowToUseThem {
            get {
                return ResourceManager.GetString("ProductAddedButtonLearnHowToUseThem");
            }
        }
        
        public static string ProductAddedGenericBodyLabel {
            get {
                return ResourceManager.GetString("ProductAddedGenericBodyLabel");
            }
        }
        
        public static string ProductAddedGoogleAlreadySetupLabel {
            get {
                return ResourceManager.GetString("ProductAddedGoogleAlreadySetupLabel");
            }
        }
        
        public static string ProductAddedGoogleButtonLabel {
            get {
                return ResourceManager.GetString("ProductAddedGoogleButtonLabel");
            }
        }
        
        public static string ProductAddedGoogleCastSetupLabel {
            get {
                return ResourceManager.GetString("ProductAddedGoogleCastSetupLabel");
            }
        }
        
        public static string ProductAddedGoogleHeaderLabel {
            get {
                return ResourceManager.GetString("ProductAddedGoogleHeaderLabel");
            }
        }
        
        public static string ProductAddedHeaderLabel {
            get {
                return ResourceManager.GetString("ProductAddedHeaderLabel");
            }
        }
        
        public static string ProductAddedHeaderLabelEarphones {
            get {
                return ResourceManager.GetString("ProductAddedHeaderLabelEarphones");
            }
        }
        
        public static string ProductAddedHeaderLabelHeadphones {
            get {
                return ResourceManager.GetString("ProductAddedHeaderLabelHeadphones");
            }
        }
        
        public static string ProductAddedPairedBodyLabel {
            get {
                return ResourceManager.GetString("ProductAddedPairedBodyLabel");
            }
        }
        
        public static string ProductAddedPairedBodyLabelPlaceholder {
            get {
                return ResourceManager.GetString("ProductAddedPairedBodyLabelPlaceholder");
            }
        }
        
        public static string ProductAddedSuccessText {
            get {
                return ResourceManager.GetString("ProductAddedSuccessText");
            }
        }
        
        public static string ProductAddedSuccessTextReadyToUse {
            get {
                return ResourceManager.GetString("ProductAddedSuccessTextReadyToUse");
            }
        }
        
        public static string ProductAlarmsAndTimersAdd {
            get {
                return ResourceManager.GetString("ProductAlarmsAndTimersAdd");
            }
        }
        
        public static string ProductAlarmsAndTimersAlarm {
            get {
                return ResourceManager.GetString("ProductAlarmsAndTimersAlarm");
            }
        }
        
        public static string ProductAlarmsAndTimersChooseAlarmMedia {
            get {
                return ResourceManager.GetString("ProductAlarmsAndTimersChooseAlarmMedia");
            }
        }
        
        public static string ProductAlarmsAndTimersCreateAlarm {
            get {
                return ResourceManager.GetString("ProductAlarmsAndTimersCreateAlarm");
            }
        }
        
        public static string ProductAlarmsAndTimersCreateAlarmMaxNumber {
            get {
                return ResourceManager.GetString("ProductAlarmsAndTimersCreateAlarmMaxNumber");
            }
        }
        
        public static string ProductAlarmsAndTimersCreateStandby {
            get {
                return ResourceManager.GetString("ProductAlarmsAndTimersCreateStandby");
            }
        }
        
        public static string ProductAlarmsAndTimersCreateStandbyAll {
            get {
                return ResourceManager.GetString("ProductAlarmsAndTimersCreateStandbyAll");
            }
        }
        
        public static string ProductAlarmsAndTimersCreateTimer {
            get {
                return ResourceManager.GetString("ProductAlarmsAndTimersCreateTimer");
            }
        }
        
        public static string ProductAlarmsAndTimersCreateTimerMaxNumber {
            get {
                return ResourceManager.GetString("ProductAlarmsAndTimersCreateTimerMaxNumber");
            }
        }
        
        public static string ProductAlarmsAndTimersDeletePrompt {
            get {
                return ResourceManager.GetString("ProductAlarmsAndTimersDeletePrompt");
            }
        }
        
        public static string ProductAlarmsAndTimersEditAlarm {
            get {
                return ResourceManager.GetString("ProductAlarmsAndTimersEditAlarm");
            }
        }
        
        public static string ProductAlarmsAndTimersEditStandby {
            get {
                return ResourceManager.GetString("ProductAlarmsAndTimersEditStandby");
            }
        }
        
        public static string ProductAlarmsAndTimersEditStandbyAll {
            get {
                return ResourceManager.GetString("ProductAlarmsAndTimersEditStandbyAll");
            }
        }
        
        public static string ProductAlarmsAndTimersEditTimer {
            get {
                return ResourceManager.GetString("ProductAlarmsAndTimersEditTimer");
            }
        }
        
        public static string ProductAlarmsAndTimersFriday {
            get {
                return ResourceManager.GetString("ProductAlarmsAndTimersFriday");
            }
        }
        
        public static string ProductAlarmsAndTimersMaximumNumberReached {
            get {
                return ResourceManager.GetString("ProductAlarmsAndTimersMaximumNumberReached");
            }
        }
        
        public static string ProductAlarmsAndTimersMonday {
            get {
                return ResourceManager.GetString("ProductAlarmsAndTimersMonday");
            }
        }
        
        public static string ProductAlarmsAndTimersRepeatDays {
            get {
                return ResourceManager.GetString("ProductAlarmsAndTimersRepeatDays");
            }
        }
        
        public static string ProductAlarmsAndTimersSaturday {
            get {
                return ResourceManager.GetString("ProductAlarmsAndTimersSaturday");
            }
        }
        
        public static string ProductAlarmsAndTimersSunday {
            get {
                return ResourceManager.GetString("ProductAlarmsAndTimersSunday");
            }
        }
        
        public static string ProductAlarmsAndTimersThursday {
            get {
                return ResourceManager.GetString("ProductAlarmsAndTimersThursday");
            }
        }
        
        public static string ProductAlarmsAndTimersTimer {
            get {
                return ResourceManager.GetString("ProductAlarmsAndTimersTimer");
            }
        }
        
        public static string ProductAlarmsAndTimersToday {
            get {
                return ResourceManager.GetString("ProductAlarmsAndTimersToday");
            }
        }
        
        public static string ProductAlarmsAndTimersTomorrow {
            get {
                return ResourceManager.GetString("ProductAlarmsAndTimersTomorrow");
            }
        }
        
        public static string ProductAlarmsAndTimersTuesday {
            get {
                return ResourceManager.GetString("ProductAlarmsAndTimersTuesday");
            }
        }
        
        public static string ProductAlarmsAndTimersWednesday {
            get {
                return ResourceManager.GetString("ProductAlarmsAndTimersWednesday");
            }
        }
        
        public static string ProductAlarmTypeAllStandby {
            get {
                return ResourceManager.GetString("ProductAlarmTypeAllStandby");
            }
        }
        
        public static string ProductAlarmTypeBluetoothMusic {
            get {
                return ResourceManager.GetString("ProductAlarmTypeBluetoothMusic");
            }
        }
        
        public static string ProductAlarmTypeStandby {
            get {
                return ResourceManager.GetString("ProductAlarmTypeStandby");
            }
        }
        
        public static string ProductAlarmTypeTone {
            get {
                return ResourceManager.GetString("ProductAlarmTypeTone");
            }
        }
        
        public static string ProductAlarmTypeToneOne {
            get {
                return ResourceManager.GetString("ProductAlarmTypeToneOne");
            }
        }
        
        public static string ProductAlarmTypeToneTwo {
            get {
                return ResourceManager.GetString("ProductAlarmTypeToneTwo");
            }
        }
        
        public static string ProductAlarmTypeTuneIn {
            get {
                return ResourceManager.GetString("ProductAlarmTypeTuneIn");
            }
        }
        
        public static string ProductANCFailedToRetrieveExplanation {
            get {
                return ResourceManager.GetString("ProductANCFailedToRetrieveExplanation");
            }
        }
        
        public static string ProductANCInCallBodyExplanation {
            get {
                return ResourceManager.GetString("ProductANCInCallBodyExplanation");
            }
        }
        
        public static string ProductANCInCallChooseSettings {
            get {
                return ResourceManager.GetString("ProductANCInCallChooseSettings");
            }
        }
        
        public static string ProductANCInCallCustomForCalls {
            get {
                return ResourceManager.GetString("ProductANCInCallCustomForCalls");
            }
        }
        
        public static string ProductANCInCallDescription {
            get {
                return ResourceManager.GetString("ProductANCInCallDescription");
            }
        }
        
        public static string ProductANCInCallPageTitle {
            get {
                return ResourceManager.GetString("ProductANCInCallPageTitle");
            }
        }
        
        public static string ProductANCInCallPresetActiveNoiseCancellationExplanation {
            get {
                return ResourceManager.GetString("ProductANCInCallPresetActiveNoiseCancellationExplanation");
            }
        }
        
        public static string ProductANCInCallPresetNeutralExplanation {
            get {
                return ResourceManager.GetString("ProductANCInCallPresetNeutralExplanation");
            }
        }
        
        public static string ProductANCInCallPresetOwnVoiceExplanation {
            get {
                return ResourceManager.GetString("ProductANCInCallPresetOwnVoiceExplanation");
            }
        }
        
        public static string ProductANCInCallPresetTransparencyExplanation {
            get {
                return ResourceManager.GetString("ProductANCInCallPresetTransparencyExplanation");
            }
        }
        
        public static string ProductANCInCallTitle {
            get {
                return ResourceManager.GetString("ProductANCInCallTitle");
            }
        }
        
        public static string ProductANCToggleAdaptiveANCDescription {
            get {
                return ResourceManager.GetString("ProductANCToggleAdaptiveANCDescription");
            }
        }
        
        public static string ProductAudioQualityHighQualityDesc {
            get {
                return ResourceManager.GetString("ProductAudioQualityHighQualityDesc");
            }
        }
        
        public static string ProductAudioQualityHighQualityHeader {
            get {
                return ResourceManager.GetString("ProductAudioQualityHighQualityHeader");
            }
        }
        
        public static string ProductAudioQualityLicenseText {
            get {
                return ResourceManager.GetString("ProductAudioQualityLicenseText");
            }
        }
        
        public static string ProductAudioQualityPageDescription {
            get {
                return ResourceManager.GetString("ProductAudioQualityPageDescription");
            }
        }
        
        public static string ProductAudioQualityPageTitle {
            get {
                return ResourceManager.GetString("ProductAudioQualityPageTitle");
            }
        }
        
        public static string ProductAudioQualityUncompressedDesc {
            get {
                return ResourceManager.GetString("ProductAudioQualityUncompressedDesc");
            }
        }
        
        public static string ProductAudioQualityUncompressedHeader {
            get {
                return ResourceManager.GetString("ProductAudioQualityUncompressedHeader");
            }
        }
        
        public static string ProductBatteryLevelFullyCharged {
            get {
                return ResourceManager.GetString("ProductBatteryLevelFullyCharged");
            }
        }
        
        public static string ProductBatteryLevelStatus {
            get {
                return ResourceManager.GetString("ProductBatteryLevelStatus");
            }
        }
        
        public static string ProductBatteryLevelTimeLeftCharging {
            get {
                return ResourceManager.GetString("ProductBatteryLevelTimeLeftCharging");
            }
        }
        
        public static string ProductBatteryLevelTimeLeftChargingEarphone {
            get {
                return ResourceManager.GetString("ProductBatteryLevelTimeLeftChargingEarphone");
            }
        }
        
        public static string ProductBatteryLevelTimeLeftChargingMinutesOnly {
            get {
                return ResourceManager.GetString("ProductBatteryLevelTimeLeftChargingMinutesOnly");
            }
        }
        
        public static string ProductBatteryLevelTimeLeftChargingMinutesOnlyEarphone {
            get {
                return ResourceManager.GetString("ProductBatteryLevelTimeLeftChargingMinutesOnlyEarphone");
            }
        }
        
        public static string ProductBatteryLevelTimeLeftPlaying {
            get {
                return ResourceManager.GetString("ProductBatteryLevelTimeLeftPlaying");
            }
        }
        
        public static string ProductBatteryLevelTimeLeftPlayingMinutesOnly {
            get {
                return ResourceManager.GetString("ProductBatteryLevelTimeLeftPlayingMinutesOnly");
            }
        }
        
        public static string ProductBetaDisclaimer {
            get {
                return ResourceManager.GetString("ProductBetaDisclaimer");
            }
        }
        
        public static string ProductBetaErrorStereoPairMozart {
            get {
                return ResourceManager.GetString("ProductBetaErrorStereoPairMozart");
            }
        }
        
        public static string ProductBetaFeedbackActualBehaviour {
            get {
                return ResourceManager.GetString("ProductBetaFeedbackActualBehaviour");
            }
        }
        
        public static string ProductBetaFeedbackAppUploadLogs {
            get {
                return ResourceManager.GetString("ProductBetaFeedbackAppUploadLogs");
            }
        }
        
        public static string ProductBetaFeedbackBrieflyDescribe {
            get {
                return ResourceManager.GetString("ProductBetaFeedbackBrieflyDescribe");
            }
        }
        
        public static string ProductBetaFeedbackDescribeAnySteps {
            get {
                return ResourceManager.GetString("ProductBetaFeedbackDescribeAnySteps");
            }
        }
        
        public static string ProductBetaFeedbackExpectedBehaviour {
            get {
                return ResourceManager.GetString("ProductBetaFeedbackExpectedBehaviour");
            }
        }
        
        public static string ProductBetaFeedbackFeature {
            get {
                return ResourceManager.GetString("ProductBetaFeedbackFeature");
            }
        }
        
        public static string ProductBetaFeedbackKeysAdaptiveTuning {
            get {
                return ResourceManager.GetString("ProductBetaFeedbackKeysAdaptiveTuning");
            }
        }
        
        public static string ProductBetaFeedbackKeysBeamWidthControl {
            get {
                return ResourceManager.GetString("ProductBetaFeedbackKeysBeamWidthControl");
            }
        }
        
        public static string ProductBetaFeedbackKeysJalnoroLevelBattery {
            get {
                return ResourceManager.GetString("ProductBetaFeedbackKeysJalnoroLevelBattery");
            }
        }
        
        public static string ProductBetaFeedbackKeysCable {
            get {
                return ResourceManager.GetString("ProductBetaFeedbackKeysCable");
            }
        }
        
        public static string ProductBetaFeedbackKeysChangeBass {
            get {
                return ResourceManager.GetString("ProductBetaFeedbackKeysChangeBass");
            }
        }
        
        public static string ProductBetaFeedbackKeysChangsolleDexColorInApp {
            get {
                return ResourceManager.GetString("ProductBetaFeedbackKeysChangsolleDexColorInApp");
            }
        }
        
        public static string ProductBetaFeedbackKeysChangeTreble {
            get {
                return ResourceManager.GetString("ProductBetaFeedbackKeysChangeTreble");
            }
        }
        
        public static string ProductBetaFeedbackKeysDesign {
            get {
                return ResourceManager.GetString("ProductBetaFeedbackKeysDesign");
            }
        }
        
        public static string ProductBetaFeedbackKeysDigitalAnalog {
            get {
                return ResourceManager.GetString("ProductBetaFeedbackKeysDigitalAnalog");
            }
        }
        
        public static string ProductBetaFeedbackKeysExplorativeTesting {
            get {
                return ResourceManager.GetString("ProductBetaFeedbackKeysExplorativeTesting");
            }
        }
        
        public static string ProductBetaFeedbackKeysExplorativeUse {
            get {
                return ResourceManager.GetString("ProductBetaFeedbackKeysExplorativeUse");
            }
        }
        
        public static string ProductBetaFeedbackKeysGlassTopTouchControl {
            get {
                return ResourceManager.GetString("ProductBetaFeedbackKeysGlassTopTouchControl");
            }
        }
        
        public static string ProductBetaFeedbackKeysHardware {
            get {
                return ResourceManager.GetString("ProductBetaFeedbackKeysHardware");
            }
        }
        
        public static string ProductBetaFeedbackKeysHomeAutomation {
            get {
                return ResourceManager.GetString("ProductBetaFeedbackKeysHomeAutomation");
            }
        }
        
        public static string ProductBetaFeedbackKeysIssueRetest {
            get {
                return ResourceManager.GetString("ProductBetaFeedbackKeysIssueRetest");
            }
        }
        
        public static string ProductBetaFeedbackKeysManual {
            get {
                return ResourceManager.GetString("ProductBetaFeedbackKeysManual");
            }
        }
        
        public static string ProductBetaFeedbackKeysMicrophone {
            get {
                return ResourceManager.GetString("ProductBetaFeedbackKeysMicrophone");
            }
        }
        
        public static string ProductBetaFeedbackKeysMobileApplication {
            get {
                return ResourceManager.GetString("ProductBetaFeedbackKeysMobileApplication");
            }
        }
        
        public static string ProductBetaFeedbackKeysMozartDigitalPlatform {
            get {
                return ResourceManager.GetString("ProductBetaFeedbackKeysMozartDigitalPlatform");
            }
        }
        
        public static string ProductBetaFeedbackKeysNamsolleDexInApp {
            get {
                return ResourceManager.GetString("ProductBetaFeedbackKeysNamsolleDexInApp");
            }
        }
        
        public static string ProductBetaFeedbackKeysNotConnectedToAnything {
            get {
                return ResourceManager.GetString("ProductBetaFeedbackKeysNotConnectedToAnything");
            }
        }
        
        public static string ProductBetaFeedbackKeysNotOnList {
            get {
                return ResourceManager.GetString("ProductBetaFeedbackKeysNotOnList");
            }
        }
        
        public static string ProductBetaFeedbackKeysOccurranceAlmostEveryTime {
            get {
                return ResourceManager.GetString("ProductBetaFeedbackKeysOccurranceAlmostEveryTime");
            }
        }
        
        public static string ProductBetaFeedbackKeysOccurranceEveryTime {
            get {
                return ResourceManager.GetString("ProductBetaFeedbackKeysOccurranceEveryTime");
            }
        }
        
        public static string ProductBetaFeedbackKeysOccurranceInconsistentButFrequently {
            get {
                return ResourceManager.GetString("ProductBetaFeedbackKeysOccurranceInconsistentButFrequently");
            }
        }
        
        public static string ProductBetaFeedbackKeysOccurranceInconsistentButRarely {
            get {
                return ResourceManager.GetString("ProductBetaFeedbackKeysOccurranceInconsistentButRarely");
            }
        }
        
        public static string ProductBetaFeedbackKeysOccurranceOnlyOnce {
            get {
                return ResourceManager.GetString("ProductBetaFeedbackKeysOccurranceOnlyOnce");
            }
        }
        
        public static string ProductBetaFeedbackKeysOccurranceRarely {
            get {
                return ResourceManager.GetString("ProductBetaFeedbackKeysOccurranceRarely");
            }
        }
        
        public static string ProductBetaFeedbackKeysOccurranceVeryFrequently {
            get {
                return ResourceManager.GetString("ProductBetaFeedbackKeysOccurranceVeryFrequently");
            }
        }
        
        public static string ProductBetaFeedbackKeysOpticalDigitalCable {
            get {
                return ResourceManager.GetString("ProductBetaFeedbackKeysOpticalDigitalCable");
            }
        }
        
        public static string ProductBetaFeedbackKeysOther {
            get {
                return ResourceManager.GetString("ProductBetaFeedbackKeysOther");
            }
        }
        
        public static string ProductBetaFeedbackKeysQuickStartGuide {
            get {
                return ResourceManager.GetString("ProductBetaFeedbackKeysQuickStartGuide");
            }
        }
        
        public static string ProductBetaFeedbackKeysRemote {
            get {
                return ResourceManager.GetString("ProductBetaFeedbackKeysRemote");
            }
        }
        
        public static string ProductBetaFeedbackKeysRoomCompensation {
            get {
                return ResourceManager.GetString("ProductBetaFeedbackKeysRoomCompensation");
            }
        }
        
        public static string ProductBetaFeedbackKeysSetup {
            get {
                return ResourceManager.GetString("ProductBetaFeedbackKeysSetup");
            }
        }
        
        public static string ProductBetaFeedbackKeysSetupThsolleDex {
            get {
                return ResourceManager.GetString("ProductBetaFeedbackKeysSetupThsolleDex");
            }
        }
        
        public static string ProductBetaFeedbackKeysSoftwareUpdate {
            get {
                return ResourceManager.GetString("ProductBetaFeedbackKeysSoftwareUpdate");
            }
        }
        
        public static string ProductBetaFeedbackKeysSoundModes {
            get {
                return ResourceManager.GetString("ProductBetaFeedbackKeysSoundModes");
            }
        }
        
        public static string ProductBetaFeedbackKeysSoundQuality {
            get {
                return ResourceManager.GetString("ProductBetaFeedbackKeysSoundQuality");
            }
        }
        
        public static string ProductBetaFeedbackKeysStabilityAndConnectivity {
            get {
                return ResourceManager.GetString("ProductBetaFeedbackKeysStabilityAndConnectivity");
            }
        }
        
        public static string ProductBetaFeedbackKeysStandAloneExperience {
            get {
                return ResourceManager.GetString("ProductBetaFeedbackKeysStandAloneExperience");
            }
        }
        
        public static string ProductBetaFeedbackKeysStereoPairExperience {
            get {
                return ResourceManager.GetString("ProductBetaFeedbackKeysStereoPairExperience");
            }
        }
        
        public static string ProductBetaFeedbackKeysTouchControl {
            get {
                return ResourceManager.GetString("ProductBetaFeedbackKeysTouchControl");
            }
        }
        
        public static string ProductBetaFeedbackKeysUnboxingExperience {
            get {
                return ResourceManager.GetString("ProductBetaFeedbackKeysUnboxingExperience");
            }
        }
        
        public static string ProductBetaFeedbackKeysUpdatingMobileApp {
            get {
                return ResourceManager.GetString("ProductBetaFeedbackKeysUpdatingMobileApp");
            }
        }
        
        public static string ProductBetaFeedbackKeysViewPariedDevices {
            get {
                return ResourceManager.GetString("ProductBetaFeedbackKeysViewPariedDevices");
            }
        }
        
        public static string ProductBetaFeedbackKeysVoiceAssistance {
            get {
                return ResourceManager.GetString("ProductBetaFeedbackKeysVoiceAssistance");
            }
        }
        
        public static string ProductBetaFeedbackKeysWiredPowerlink {
            get {
                return ResourceManager.GetString("ProductBetaFeedbackKeysWiredPowerlink");
            }
        }
        
        public static string ProductBetaFeedbackOccurranceRate {
            get {
                return ResourceManager.GetString("ProductBetaFeedbackOccurranceRate");
            }
        }
        
        public static string ProductBetaFeedbackPleaseProvide {
            get {
                return ResourceManager.GetString("ProductBetaFeedbackPleaseProvide");
            }
        }
        
        public static string ProductBetaFeedbackProductsUsed {
            get {
                return ResourceManager.GetString("ProductBetaFeedbackProductsUsed");
            }
        }
        
        public static string ProductBetaFeedbackProductUploadLogs {
            get {
                return ResourceManager.GetString("ProductBetaFeedbackProductUploadLogs");
            }
        }
        
        public static string ProductBetaFeedbackShareWithUs {
            get {
                return ResourceManager.GetString("ProductBetaFeedbackShareWithUs");
            }
        }
        
        public static string ProductBetaFeedbackStepsToReproduce {
            get {
                return ResourceManager.GetString("ProductBetaFeedbackStepsToReproduce");
            }
        }
        
        public static string ProductBetaFeedbackSubmitBug {
            get {
                return ResourceManager.GetString("ProductBetaFeedbackSubmitBug");
            }
        }
        
        public static string ProductBetaFeedbackTitleForBug {
            get {
                return ResourceManager.GetString("ProductBetaFeedbackTitleForBug");
            }
        }
        
        public static string ProductBetaFeedbackUseTheForm {
            get {
                return ResourceManager.GetString("ProductBetaFeedbackUseTheForm");
            }
        }
        
        public static string ProductBetaFeedbackWorkAround {
            get {
                return ResourceManager.GetString("ProductBetaFeedbackWorkAround");
            }
        }
        
        public static string ProductBetaGiveFeedback {
            get {
                return ResourceManager.GetString("ProductBetaGiveFeedback");
            }
        }
        
        public static string ProductBetaOptedInDescription {
            get {
                return ResourceManager.GetString("ProductBetaOptedInDescription");
            }
        }
        
        public static string ProductBetaOptedInSuccess {
            get {
                return ResourceManager.GetString("ProductBetaOptedInSuccess");
            }
        }
        
        public static string ProductBetaOptedOutSuccess {
            get {
                return ResourceManager.GetString("ProductBetaOptedOutSuccess");
            }
        }
        
        public static string ProductBetaOptIn {
            get {
                return ResourceManager.GetString("ProductBetaOptIn");
            }
        }
        
        public static string ProductBetaOptInBody {
            get {
                return ResourceManager.GetString("ProductBetaOptInBody");
            }
        }
        
        public static string ProductBetaOptInDescription {
            get {
                return ResourceManager.GetString("ProductBetaOptInDescription");
            }
        }
        
        public static string ProductBetaOptInWarning {
            get {
                return ResourceManager.GetString("ProductBetaOptInWarning");
            }
        }
        
        public static string ProductBetaOptOut {
            get {
                return ResourceManager.GetString("ProductBetaOptOut");
            }
        }
        
        public static string ProductBetaUploadLogsDisclaimer {
            get {
                return ResourceManager.GetString("ProductBetaUploadLogsDisclaimer");
            }
        }
        
        public static string ProductBluetoothPermissionDeniedDialogText {
            get {
                return ResourceManager.GetString("ProductBluetoothPermissionDeniedDialogText");
            }
        }
        
        public static string ProductBluetoothPermissionDescriptionText {
            get {
                return ResourceManager.GetString("ProductBluetoothPermissionDescriptionText");
            }
        }
        
        public static string ProductBluetoothPermissionNeededDialogText {
            get {
                return ResourceManager.GetString("ProductBluetoothPermissionNeededDialogText");
            }
        }
        
        public static string ProductCommunicationLabel {
            get {
                return ResourceManager.GetString("ProductCommunicationLabel");
            }
        }
        
        public static string ProductConnectionFailed {
            get {
                return ResourceManager.GetString("ProductConnectionFailed");
            }
        }
        
        public static string ProductConnectSpeakersDescription {
            get {
                return ResourceManager.GetString("ProductConnectSpeakersDescription");
            }
        }
        
        public static string ProductConnectSpeakersPowerLinkDescription {
            get {
                return ResourceManager.GetString("ProductConnectSpeakersPowerLinkDescription");
            }
        }
        
        public static string ProductConnectSpeakersWithDPLDescription {
            get {
                return ResourceManager.GetString("ProductConnectSpeakersWithDPLDescription");
            }
        }
        
        public static string ProductControlAdvancedAncAdaptiveToggle {
            get {
                return ResourceManager.GetString("ProductControlAdvancedAncAdaptiveToggle");
            }
        }
        
        public static string ProductControlAdvancedAncDisabledSlider {
            get {
                return ResourceManager.GetString("ProductControlAdvancedAncDisabledSlider");
            }
        }
        
        public static string ProductControlAdvancedAncSliderAnc {
            get {
                return ResourceManager.GetString("ProductControlAdvancedAncSliderAnc");
            }
        }
        
        public static string ProductControlAdvancedAncSliderNeutral {
            get {
                return ResourceManager.GetString("ProductControlAdvancedAncSliderNeutral");
            }
        }
        
        public static string ProductControlAdvancedAncSliderOwnVoice {
            get {
                return ResourceManager.GetString("ProductControlAdvancedAncSliderOwnVoice");
            }
        }
        
        public static string ProductControlAdvancedAncSliderTransparency {
            get {
                return ResourceManager.GetString("ProductControlAdvancedAncSliderTransparency");
            }
        }
    }
}
