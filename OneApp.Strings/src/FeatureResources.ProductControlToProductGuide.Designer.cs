namespace OneApp.Strings {
    /// <summary>
    ///   A strongly-typed resource class, for looking up localized strings, etc.
    /// </summary>
    public static partial class FeatureResources {
        
        public static string ProductControlAdvancedAncTitle {
            get {
                return ResourceManager.GetString("ProductControlAdvancedAncTitle");
            }
        }

        public static string ProductControlAdvancedAncWindNoiseBody {
            get {
                return ResourceManager.GetString("ProductControlAdvancedAncWindNoiseBody");
            }
        }

        public static string ProductControlAdvancedAncWindNoiseBodyDE10 {
            get {
                return ResourceManager.GetString("ProductControlAdvancedAncWindNoiseBodyDE10");
            }
        }
        
        public static string ProductControlAlarmNoAlarms {
            get {
                return ResourceManager.GetString("ProductControlAlarmNoAlarms");
            }
        }
        
        public static string ProductControlAlarmRecuringEveryday {
            get {
                return ResourceManager.GetString("ProductControlAlarmRecuringEveryday");
            }
        }
        
        public static string ProductControlAlarmRecuringPrefix {
            get {
                return ResourceManager.GetString("ProductControlAlarmRecuringPrefix");
            }
        }
        
        public static string ProductControlAlarms {
            get {
                return ResourceManager.GetString("ProductControlAlarms");
            }
        }

        public static string ProductControlAlarmsAndTimers {
            get {
                return ResourceManager.GetString("ProductControlAlarmsAndTimers");
            }
        }
            
        public static string ProductControlAlexaBodyDisabled {
            get {
                return ResourceManager.GetString("ProductControlAlexaBodyDisabled");
            }
        }
        
        public static string ProductControlAlexaBodyEnabled {
            get {
                return ResourceManager.GetString("ProductControlAlexaBodyEnabled");
            }
        }
        
        public static string ProductControlAncPresetsDefaultBody {
            get {
                return ResourceManager.GetString("ProductControlAncPresetsDefaultBody");
            }
        }
        
        public static string ProductControlAncPresetsDefaultTitle {
            get {
                return ResourceManager.GetString("ProductControlAncPresetsDefaultTitle");
            }
        }
        
        public static string ProductControlAncPresetsInCallTitle {
            get {
                return ResourceManager.GetString("ProductControlAncPresetsInCallTitle");
            }
        }
        
        public static string ProductControlAncPresetsTitle {
            get {
                return ResourceManager.GetString("ProductControlAncPresetsTitle");
            }
        }

        public static string ProductControlAtmosNavigateLabel {
            get {
                return ResourceManager.GetString("ProductControlAtmosNavigateLabel");
            }
        }

        public static string ProductControlAutomaticStandbyNOANCSwitchBody {
            get {
                return ResourceManager.GetString("ProductControlAutomaticStandbyNOANCSwitchBody");
            }
        }

        public static string ProductControlAutomaticStandbyNOANCSwitchBodySpeaker {
            get {
                return ResourceManager.GetString("ProductControlAutomaticStandbyNOANCSwitchBodySpeaker");
            }
        }

        public static string ProductControlAutomaticStandbySwitchBody {
            get {
                return ResourceManager.GetString("ProductControlAutomaticStandbySwitchBody");
            }
        }
        
        public static string ProductControlAutomaticStandbySwitchBodyShort {
            get {
                return ResourceManager.GetString("ProductControlAutomaticStandbySwitchBodyShort");
            }
        }
        
        public static string ProductControlAutomaticStandbySwitchTitle {
            get {
                return ResourceManager.GetString("ProductControlAutomaticStandbySwitchTitle");
            }
        }
        
        public static string ProductControlAutomaticStandbyTitle {
            get {
                return ResourceManager.GetString("ProductControlAutomaticStandbyTitle");
            }
        }

        public static string ProductControlBeamDirectionHeader {
            get {
                return ResourceManager.GetString("ProductControlBeamDirectionHeader");
            }
        }

        public static string ProductControlDetermining {
            get {
                return ResourceManager.GetString("ProductControlDetermining");
            }
        }

        public static string ProductControlDualModeAutoConnect {
            get {
                return ResourceManager.GetString("ProductControlDualModeAutoConnect");
            }
        }

        public static string ProductControlDualModeAutoConnectDongle {
            get {
                return ResourceManager.GetString("ProductControlDualModeAutoConnectDongle");
            }
        }

        public static string ProductControlDualModeAutoConnectDongleBody {
            get {
                return ResourceManager.GetString("ProductControlDualModeAutoConnectDongleBody");
            }
        }

        public static string ProductControlDualModeAutoMute {
            get {
                return ResourceManager.GetString("ProductControlDualModeAutoMute");
            }
        }
        
        public static string ProductControlDualModeBody {
            get {
                return ResourceManager.GetString("ProductControlDualModeBody");
            }
        }
        
        public static string ProductControlDualModeDontDisturb {
            get {
                return ResourceManager.GetString("ProductControlDualModeDontDisturb");
            }
        }
        
        public static string ProductControlDualModeTitle {
            get {
                return ResourceManager.GetString("ProductControlDualModeTitle");
            }
        }
        
        public static string ProductControlError {
            get {
                return ResourceManager.GetString("ProductControlError");
            }
        }
        
        public static string ProductControlGeneralSettings {
            get {
                return ResourceManager.GetString("ProductControlGeneralSettings");
            }
        }
        
        public static string ProductControlGesturesActionAncOwnVoice {
            get {
                return ResourceManager.GetString("ProductControlGesturesActionAncOwnVoice");
            }
        }
        
        public static string ProductControlGesturesActionGameChat {
            get {
                return ResourceManager.GetString("ProductControlGesturesActionGameChat");
            }
        }
        
        public static string ProductControlGesturesActionMuteUnmute {
            get {
                return ResourceManager.GetString("ProductControlGesturesActionMuteUnmute");
            }
        }

        public static string ProductControlGesturesActionMuteUnmuteDranolorDongle {
            get {
                return ResourceManager.GetString("ProductControlGesturesActionMuteUnmuteDranolorDongle");
            }
        }

        public static string ProductControlGesturesActionToggleEqualizer {
            get {
                return ResourceManager.GetString("ProductControlGesturesActionToggleEqualizer");
            }
        }
        
        public static string ProductControlGesturesActivateTeams {
            get {
                return ResourceManager.GetString("ProductControlGesturesActivateTeams");
            }
        }
        
        public static string ProductControlGesturesCancelPairing {
            get {
                return ResourceManager.GetString("ProductControlGesturesCancelPairing");
            }
        }
        
        public static string ProductControlGesturesComponentTouchbar {
            get {
                return ResourceManager.GetString("ProductControlGesturesComponentTouchbar");
            }
        }
        
        public static string ProductControlGesturesComponentTouchPanel {
            get {
                return ResourceManager.GetString("ProductControlGesturesComponentTouchPanel");
            }
        }
        
        public static string ProductControlGesturesContextGetCall {
            get {
                return ResourceManager.GetString("ProductControlGesturesContextGetCall");
            }
        }
        
        public static string ProductControlGesturesToggleHandTeams {
            get {
                return ResourceManager.GetString("ProductControlGesturesToggleHandTeams");
            }
        }
        
        public static string ProductControlGvaH9BodyDisabled {
            get {
                return ResourceManager.GetString("ProductControlGvaH9BodyDisabled");
            }
        }
        
        public static string ProductControlGvaH9BodyEnabled {
            get {
                return ResourceManager.GetString("ProductControlGvaH9BodyEnabled");
            }
        }
        
        public static string ProductControlGvaTitle {
            get {
                return ResourceManager.GetString("ProductControlGvaTitle");
            }
        }
        
        public static string ProductControlMultiButtonBody {
            get {
                return ResourceManager.GetString("ProductControlMultiButtonBody");
            }
        }
        
        public static string ProductControlMultiButtonBodySliderOnly {
            get {
                return ResourceManager.GetString("ProductControlMultiButtonBodySliderOnly");
            }
        }
        
        public static string ProductControlMultiButtonCustomise {
            get {
                return ResourceManager.GetString("ProductControlMultiButtonCustomise");
            }
        }
        
        public static string ProductControlMultiButtonInCallTitle {
            get {
                return ResourceManager.GetString("ProductControlMultiButtonInCallTitle");
            }
        }
        
        public static string ProductControlMultiButtonLeftSlider {
            get {
                return ResourceManager.GetString("ProductControlMultiButtonLeftSlider");
            }
        }
        
        public static string ProductControlMultiButtonLongPress {
            get {
                return ResourceManager.GetString("ProductControlMultiButtonLongPress");
            }
        }
        
        public static string ProductControlMultiButtonNormalTitle {
            get {
                return ResourceManager.GetString("ProductControlMultiButtonNormalTitle");
            }
        }

        public static string ProductControlMultiButtonSinglePress {
            get {
                return ResourceManager.GetString("ProductControlMultiButtonSinglePress");
            }
        }

        public static string ProductControlMultiButtonSinglePressWhenOff {
            get {
                return ResourceManager.GetString("ProductControlMultiButtonSinglePressWhenOff");
            }
        }
        
        public static string ProductControlMultiButtonTitle {
            get {
                return ResourceManager.GetString("ProductControlMultiButtonTitle");
            }
        }
        
        public static string ProductControlMultiButtonValueAdaptiveAnc {
            get {
                return ResourceManager.GetString("ProductControlMultiButtonValueAdaptiveAnc");
            }
        }
        
        public static string ProductControlMultiButtonValueAdd {
            get {
                return ResourceManager.GetString("ProductControlMultiButtonValueAdd");
            }
        }
        
        public static string ProductControlMultiButtonValueAncTransparency {
            get {
                return ResourceManager.GetString("ProductControlMultiButtonValueAncTransparency");
            }
        }

        public static string ProductControlMultiButtonValueMuteMic {
            get {
                return ResourceManager.GetString("ProductControlMultiButtonValueMuteMic");
            }
        }
        
        public static string ProductControlMultiButtonValueNone {
            get {
                return ResourceManager.GetString("ProductControlMultiButtonValueNone");
            }
        }
        
        public static string ProductControlMultiButtonValueUnknown {
            get {
                return ResourceManager.GetString("ProductControlMultiButtonValueUnknown");
            }
        }
        
        public static string ProductControlMultiButtonValueVoiceAssistant {
            get {
                return ResourceManager.GetString("ProductControlMultiButtonValueVoiceAssistant");
            }
        }
        
        public static string ProductControlNoiseCancellation {
            get {
                return ResourceManager.GetString("ProductControlNoiseCancellation");
            }
        }
        
        public static string ProductControlNoiseCancellationExplanation {
            get {
                return ResourceManager.GetString("ProductControlNoiseCancellationExplanation");
            }
        }
        
        public static string ProductControlProximitySensorDescription {
            get {
                return ResourceManager.GetString("ProductControlProximitySensorDescription");
            }
        }
        
        public static string ProductControlProximitySensorEnableSwitch {
            get {
                return ResourceManager.GetString("ProductControlProximitySensorEnableSwitch");
            }
        }
        
        public static string ProductControlProximitySensorTitle {
            get {
                return ResourceManager.GetString("ProductControlProximitySensorTitle");
            }
        }
        
        public static string ProductControlRemote {
            get {
                return ResourceManager.GetString("ProductControlRemote");
            }
        }
        
        public static string ProductControlRemoteButtonAccessRemote {
            get {
                return ResourceManager.GetString("ProductControlRemoteButtonAccessRemote");
            }
        }
        
        public static string ProductControlRemoteSpeakerGroup {
            get {
                return ResourceManager.GetString("ProductControlRemoteSpeakerGroup");
            }
        }
        
        public static string ProductControlRemoteSpeakerGroupFailed {
            get {
                return ResourceManager.GetString("ProductControlRemoteSpeakerGroupFailed");
            }
        }

        public static string ProductControlRemoteStand {
            get {
                return ResourceManager.GetString("ProductControlRemoteStand");
            }
        }
        
        public static string ProductControlRemoteStandFailed {
            get {
                return ResourceManager.GetString("ProductControlRemoteStandFailed");
            }
        }
        
        public static string ProductControlReSetupNotificationText {
            get {
                return ResourceManager.GetString("ProductControlReSetupNotificationText");
            }
        }
        
        public static string ProductControlSound {
            get {
                return ResourceManager.GetString("ProductControlSound");
            }
        }
        
        public static string ProductControlSoundBass {
            get {
                return ResourceManager.GetString("ProductControlSoundBass");
            }
        }
        
        public static string ProductControlSoundEqualizer {
            get {
                return ResourceManager.GetString("ProductControlSoundEqualizer");
            }
        }
        
        public static string ProductControlSoundFadeIn {
            get {
                return ResourceManager.GetString("ProductControlSoundFadeIn");
            }
        }
        
        public static string ProductControlSoundInput {
            get {
                return ResourceManager.GetString("ProductControlSoundInput");
            }
        }
        
        public static string ProductControlSoundInputWplDescription {
            get {
                return ResourceManager.GetString("ProductControlSoundInputWplDescription");
            }
        }
        
        public static string ProductcontrolSoundLineInSensitivityLabel {
            get {
                return ResourceManager.GetString("ProductcontrolSoundLineInSensitivityLabel");
            }
        }
        
        public static string ProductControlSoundLoudness {
            get {
                return ResourceManager.GetString("ProductControlSoundLoudness");
            }
        }
        
        public static string ProductControlSoundLoudnessDescription {
            get {
                return ResourceManager.GetString("ProductControlSoundLoudnessDescription");
            }
        }
        
        public static string ProductControlSoundLowLatencyLineIn {
            get {
                return ResourceManager.GetString("ProductControlSoundLowLatencyLineIn");
            }
        }
        
        public static string ProductControlSoundLowLatencyLineInDescription {
            get {
                return ResourceManager.GetString("ProductControlSoundLowLatencyLineInDescription");
            }
        }
        
        public static string ProductControlSoundMode {
            get {
                return ResourceManager.GetString("ProductControlSoundMode");
            }
        }
        
        public static string ProductControlSoundPosition {
            get {
                return ResourceManager.GetString("ProductControlSoundPosition");
            }
        }
        
        public static string ProductControlSoundSettings {
            get {
                return ResourceManager.GetString("ProductControlSoundSettings");
            }
        }
        
        public static string ProductControlSoundSettingsBody {
            get {
                return ResourceManager.GetString("ProductControlSoundSettingsBody");
            }
        }
        
        public static string ProductControlSoundSettingsGeneral {
            get {
                return ResourceManager.GetString("ProductControlSoundSettingsGeneral");
            }
        }
        
        public static string ProductControlSoundTreble {
            get {
                return ResourceManager.GetString("ProductControlSoundTreble");
            }
        }

        public static string ProductControlTimers {
            get {
                return ResourceManager.GetString("ProductControlTimers");
            }
        }
        
        public static string ProductControlTransparencyMaxLevelNotification {
            get {
                return ResourceManager.GetString("ProductControlTransparencyMaxLevelNotification");
            }
        }

        public static string ProductControlTransparencyModeExplanation {
            get {
                return ResourceManager.GetString("ProductControlTransparencyModeExplanation");
            }
        }

        public static string ProductControlView_SpeakerPreset {
            get {
                return ResourceManager.GetString("ProductControlView_SpeakerPreset");
            }
        }
        
        public static string ProductControlViewConnectingToProduct {
            get {
                return ResourceManager.GetString("ProductControlViewConnectingToProduct");
            }
        }
        
        public static string ProductControlVoiceAssistantBodyDisabled {
            get {
                return ResourceManager.GetString("ProductControlVoiceAssistantBodyDisabled");
            }
        }
        
        public static string ProductControlWearDetectionAdjustButton {
            get {
                return ResourceManager.GetString("ProductControlWearDetectionAdjustButton");
            }
        }
        
        public static string ProductControlWearDetectionDescriptionLabel {
            get {
                return ResourceManager.GetString("ProductControlWearDetectionDescriptionLabel");
            }
        }

        public static string ProductControlWearDetectionLabel {
            get {
                return ResourceManager.GetString("ProductControlWearDetectionLabel");
            }
        }
        
        public static string ProductControlWearDetectionSensitivityLabel {
            get {
                return ResourceManager.GetString("ProductControlWearDetectionSensitivityLabel");
            }
        }
        
        public static string ProductControlWirelessChargeSwitchBody {
            get {
                return ResourceManager.GetString("ProductControlWirelessChargeSwitchBody");
            }
        }
        
        public static string ProductControlWirelessChargeSwitchTitle {
            get {
                return ResourceManager.GetString("ProductControlWirelessChargeSwitchTitle");
            }
        }

        public static string ProductCrossoverFrequency {
            get {
                return ResourceManager.GetString("ProductCrossoverFrequency");
            }
        }

        public static string ProductCrossoverFrequencyDescription {
            get {
                return ResourceManager.GetString("ProductCrossoverFrequencyDescription");
            }
        }
        
        public static string ProductDefaultName {
            get {
                return ResourceManager.GetString("ProductDefaultName");
            }
        }
        
        public static string ProductDoesntSupportDisconnectingSpotifyUser {
            get {
                return ResourceManager.GetString("ProductDoesntSupportDisconnectingSpotifyUser");
            }
        }
        
        public static string ProductEditAlarmDeleteAlarmLabel {
            get {
                return ResourceManager.GetString("ProductEditAlarmDeleteAlarmLabel");
            }
        }
        
        public static string ProductEditAlarmDeleteAlarmValidationMessage {
            get {
                return ResourceManager.GetString("ProductEditAlarmDeleteAlarmValidationMessage");
            }
        }
        
        public static string ProductEditAlarmDisableAlarmLabel {
            get {
                return ResourceManager.GetString("ProductEditAlarmDisableAlarmLabel");
            }
        }
        
        public static string ProductEditAlarmEnableAlarmLabel {
            get {
                return ResourceManager.GetString("ProductEditAlarmEnableAlarmLabel");
            }
        }
        
        public static string ProductEditAlarmRecurringLabel {
            get {
                return ResourceManager.GetString("ProductEditAlarmRecurringLabel");
            }
        }
        
        public static string ProductEditAlarmSaveErrorMessage {
            get {
                return ResourceManager.GetString("ProductEditAlarmSaveErrorMessage");
            }
        }
        
        public static string ProductEditAlarmSelectAlarmLabel {
            get {
                return ResourceManager.GetString("ProductEditAlarmSelectAlarmLabel");
            }
        }
        
        public static string ProductEditAlarmSelectAlarmRadioLabel {
            get {
                return ResourceManager.GetString("ProductEditAlarmSelectAlarmRadioLabel");
            }
        }

        public static string ProductEditAlarmTuneInUseDescription {
            get {
                return ResourceManager.GetString("ProductEditAlarmTuneInUseDescription");
            }
        }

        public static string ProductEditAlarmUpdateErrorMessage {
            get {
                return ResourceManager.GetString("ProductEditAlarmUpdateErrorMessage");
            }
        }

        public static string ProductGameSettingsControlTitle {
            get {
                return ResourceManager.GetString("ProductGameSettingsControlTitle");
            }
        }
        
        public static string ProductGestureContinuousTaps {
            get {
                return ResourceManager.GetString("ProductGestureContinuousTaps");
            }
        }
        
        public static string ProductGestureDisableForcePress {
            get {
                return ResourceManager.GetString("ProductGestureDisableForcePress");
            }
        }
        
        public static string ProductGestureTriplePress {
            get {
                return ResourceManager.GetString("ProductGestureTriplePress");
            }
        }
        
        public static string ProductGroupFamily {
            get {
                return ResourceManager.GetString("ProductGroupFamily");
            }
        }
        
        public static string ProductGuideBatteryLightGreenFlashing {
            get {
                return ResourceManager.GetString("ProductGuideBatteryLightGreenFlashing");
            }
        }
        
        public static string ProductGuideBatteryLightGreenPulsing {
            get {
                return ResourceManager.GetString("ProductGuideBatteryLightGreenPulsing");
            }
        }
        
        public static string ProductGuideBatteryLightGreenSolid {
            get {
                return ResourceManager.GetString("ProductGuideBatteryLightGreenSolid");
            }
        }
        
        public static string ProductGuideBatteryLightGreenSolidContent {
            get {
                return ResourceManager.GetString("ProductGuideBatteryLightGreenSolidContent");
            }
        }
        
        public static string ProductGuideBatteryLightGreenSolidP {
            get {
                return ResourceManager.GetString("ProductGuideBatteryLightGreenSolidP");
            }
        }
        
        public static string ProductGuideBatteryLightNoLight {
            get {
                return ResourceManager.GetString("ProductGuideBatteryLightNoLight");
            }
        }
        
        public static string ProductGuideBatteryLightOrangeSolid {
            get {
                return ResourceManager.GetString("ProductGuideBatteryLightOrangeSolid");
            }
        }
        
        public static string ProductGuideBatteryLightOrangeSolidContent {
            get {
                return ResourceManager.GetString("ProductGuideBatteryLightOrangeSolidContent");
            }
        }
        
        public static string ProductGuideBatteryLightPurpleFlash {
            get {
                return ResourceManager.GetString("ProductGuideBatteryLightPurpleFlash");
            }
        }
        
        public static string ProductGuideBatteryLightPurpleFlashContent {
            get {
                return ResourceManager.GetString("ProductGuideBatteryLightPurpleFlashContent");
            }
        }
        
        public static string ProductGuideBatteryLightPurpleFlashing {
            get {
                return ResourceManager.GetString("ProductGuideBatteryLightPurpleFlashing");
            }
        }
        
        public static string ProductGuideBatteryLightPurpleFlashingContent {
            get {
                return ResourceManager.GetString("ProductGuideBatteryLightPurpleFlashingContent");
            }
        }
        
        public static string ProductGuideBatteryLightPurplePulsing {
            get {
                return ResourceManager.GetString("ProductGuideBatteryLightPurplePulsing");
            }
        }
        
        public static string ProductGuideBatteryLightPurplePulsingContent {
            get {
                return ResourceManager.GetString("ProductGuideBatteryLightPurplePulsingContent");
            }
        }
        
        public static string ProductGuideBatteryLightPurpleSolid {
            get {
                return ResourceManager.GetString("ProductGuideBatteryLightPurpleSolid");
            }
        }
        
        public static string ProductGuideBatteryLightPurpleSolidContent {
            get {
                return ResourceManager.GetString("ProductGuideBatteryLightPurpleSolidContent");
            }
        }
        
        public static string ProductGuideBatteryLightRedFlashing {
            get {
                return ResourceManager.GetString("ProductGuideBatteryLightRedFlashing");
            }
        }
        
        public static string ProductGuideBatteryLightRedFlashing5Sec {
            get {
                return ResourceManager.GetString("ProductGuideBatteryLightRedFlashing5Sec");
            }
        }

        public static string ProductGuideBatteryLightRedFlashingContent {
            get {
                return ResourceManager.GetString("ProductGuideBatteryLightRedFlashingContent");
            }
        }
        
        public static string ProductGuideBatteryLightRedFlashingExplanation {
            get {
                return ResourceManager.GetString("ProductGuideBatteryLightRedFlashingExplanation");
            }
        }

        public static string ProductGuideBatteryLightRedFlashingP {
            get {
                return ResourceManager.GetString("ProductGuideBatteryLightRedFlashingP");
            }
        }
        
        public static string ProductGuideBatteryLightRedSolid {
            get {
                return ResourceManager.GetString("ProductGuideBatteryLightRedSolid");
            }
        }

        public static string ProductGuideBatteryLightRedSolid2Sec {
            get {
                return ResourceManager.GetString("ProductGuideBatteryLightRedSolid2Sec");
            }
        }
        
        public static string ProductGuideBatteryLightRedSolid2SecExplanation {
            get {
                return ResourceManager.GetString("ProductGuideBatteryLightRedSolid2SecExplanation");
            }
        }
        
        public static string ProductGuideBatteryLightRedSolid5Sec {
            get {
                return ResourceManager.GetString("ProductGuideBatteryLightRedSolid5Sec");
            }
        }
        
        public static string ProductGuideBatteryLightRedSolidContent {
            get {
                return ResourceManager.GetString("ProductGuideBatteryLightRedSolidContent");
            }
        }
        
        public static string ProductGuideBatteryLightRedSolidP {
            get {
                return ResourceManager.GetString("ProductGuideBatteryLightRedSolidP");
            }
        }

        public static string ProductGuideTalmeVikClean {
            get {
                return ResourceManager.GetString("ProductGuideTalmeVikClean");
            }
        }
        
        public static string ProductGuideTalmeVikFit {
            get {
                return ResourceManager.GetString("ProductGuideTalmeVikFit");
            }
        }
        
        public static string ProductGuideTalmeVikTransparency {
            get {
                return ResourceManager.GetString("ProductGuideTalmeVikTransparency");
            }
        }

        public static string ProductGuideTelveroExploreBluetoothPairingPageContent {
            get {
                return ResourceManager.GetString("ProductGuideTelveroExploreBluetoothPairingPageContent");
            }
        }

        public static string ProductGuideTelveroExploreChargingPageContent {
            get {
                return ResourceManager.GetString("ProductGuideTelveroExploreChargingPageContent");
            }
        }

        public static string ProductGuideTelveroExploreNextGesture {
            get {
                return ResourceManager.GetString("ProductGuideTelveroExploreNextGesture");
            }
        }
        
        public static string ProductGuideTelveroExplorePlayPauseAction {
            get {
                return ResourceManager.GetString("ProductGuideTelveroExplorePlayPauseAction");
            }
        }
        
        public static string ProductGuideTelveroExplorePlayPauseGesture {
            get {
                return ResourceManager.GetString("ProductGuideTelveroExplorePlayPauseGesture");
            }
        }
        
        public static string ProductGuideTelveroExplorePreviousGesture {
            get {
                return ResourceManager.GetString("ProductGuideTelveroExplorePreviousGesture");
            }
        }
        
        public static string ProductGuideTelveroExploreVolumeDownGesture {
            get {
                return ResourceManager.GetString("ProductGuideTelveroExploreVolumeDownGesture");
            }
        }
        
        public static string ProductGuideTelveroExploreVolumeUpGesture {
            get {
                return ResourceManager.GetString("ProductGuideTelveroExploreVolumeUpGesture");
            }
        }
        
        public static string ProductGuideCarabiner {
            get {
                return ResourceManager.GetString("ProductGuideCarabiner");
            }
        }
        
        public static string ProductGuideCarabinerPageContent {
            get {
                return ResourceManager.GetString("ProductGuideCarabinerPageContent");
            }
        }

        public static string ProductGuideDongleResetting {
            get {
                return ResourceManager.GetString("ProductGuideDongleResetting");
            }
        }
        
        public static string ProductGuideMicrophoneMuted {
            get {
                return ResourceManager.GetString("ProductGuideMicrophoneMuted");
            }
        }
        
        public static string ProductGuideMicrophoneUnmuted {
            get {
                return ResourceManager.GetString("ProductGuideMicrophoneUnmuted");
            }
        }

        public static string ProductGuideMusicOperation {
            get {
                return ResourceManager.GetString("ProductGuideMusicOperation");
            }
        }

        public static string ProductGuideMusicOperationPageContent {
            get {
                return ResourceManager.GetString("ProductGuideMusicOperationPageContent");
            }
        }

        public static string ProductGuidePortableAudioFactoryResetPageContent {
            get {
                return ResourceManager.GetString("ProductGuidePortableAudioFactoryResetPageContent");
            }
        }

        public static string ProductGuidePortableAudioFactoryResetPageContentAlternative {
            get {
                return ResourceManager.GetString("ProductGuidePortableAudioFactoryResetPageContentAlternative");
            }
        }

        public static string ProductGuidePortableBluetoothPairing {
            get {
                return ResourceManager.GetString("ProductGuidePortableBluetoothPairing");
            }
        }

        public static string ProductGuidePortableSpeakerPairing {
            get {
                return ResourceManager.GetString("ProductGuidePortableSpeakerPairing");
            }
        }

        public static string ProductGuidePortableSpeakerPairingPageContent {
            get {
                return ResourceManager.GetString("ProductGuidePortableSpeakerPairingPageContent");
            }
        }

        public static string ProductGuideStartBlueoothPairing {
            get {
                return ResourceManager.GetString("ProductGuideStartBlueoothPairing");
            }
        }

        public static string ProductGuideStartBlueoothPairingExplanationText {
            get {
                return ResourceManager.GetString("ProductGuideStartBlueoothPairingExplanationText");
            }
        }

        public static string ProductGuideStartBlueoothPairingExplanationTextDE16 {
            get {
                return ResourceManager.GetString("ProductGuideStartBlueoothPairingExplanationTextDE16");
            }
        }

        public static string ProductGuideStartFactoryResetExplanationText {
            get {
                return ResourceManager.GetString("ProductGuideStartFactoryResetExplanationText");
            }
        }

        public static string ProductGuideStatusLightBlueFlashContent {
            get {
                return ResourceManager.GetString("ProductGuideStatusLightBlueFlashContent");
            }
        }
        
        public static string ProductGuideStatusLightBlueFlashContentAlternative {
            get {
                return ResourceManager.GetString("ProductGuideStatusLightBlueFlashContentAlternative");
            }
        }

        public static string ProductGuideStatusLightBlueSolid {
            get {
                return ResourceManager.GetString("ProductGuideStatusLightBlueSolid");
            }
        }

        public static string ProductGuideStatusLightBlueSolid2Sec {
            get {
                return ResourceManager.GetString("ProductGuideStatusLightBlueSolid2Sec");
            }
        }
        
        public static string ProductGuideStatusLightBlueSolid5Sec {
            get {
                return ResourceManager.GetString("ProductGuideStatusLightBlueSolid5Sec");
            }
        }

        public static string ProductGuideStatusLightBlueSolidContent {
            get {
                return ResourceManager.GetString("ProductGuideStatusLightBlueSolidContent");
            }
        }
        
        public static string ProductGuideStatusLightBlueSolidContentAlternative {
            get {
                return ResourceManager.GetString("ProductGuideStatusLightBlueSolidContentAlternative");
            }
        }

        public static string ProductGuideStatusLightMeaningDongleNotConnected {
            get {
                return ResourceManager.GetString("ProductGuideStatusLightMeaningDongleNotConnected");
            }
        }
        
        public static string ProductGuideStatusLightMeaningPairingFailed {
            get {
                return ResourceManager.GetString("ProductGuideStatusLightMeaningPairingFailed");
            }
        }

        public static string ProductGuideStatusLightMeaningPairingMode {
            get {
                return ResourceManager.GetString("ProductGuideStatusLightMeaningPairingMode");
            }
        }
        
        public static string ProductGuideStatusLightMeaningReconnectingToHeadphones {
            get {
                return ResourceManager.GetString("ProductGuideStatusLightMeaningReconnectingToHeadphones");
            }
        }
        
        public static string ProductGuideStatusLightMeaningSoftwareUpdating {
            get {
                return ResourceManager.GetString("ProductGuideStatusLightMeaningSoftwareUpdating");
            }
        }
        
        public static string ProductGuideStatusLightMeaningSwitchedOff {
            get {
                return ResourceManager.GetString("ProductGuideStatusLightMeaningSwitchedOff");
            }
        }
        
        public static string ProductGuideStatusLightMeaningSwitchedOnConnected {
            get {
                return ResourceManager.GetString("ProductGuideStatusLightMeaningSwitchedOnConnected");
            }
        }

        public static string ProductGuideStatusLightWhiteFlash {
            get {
                return ResourceManager.GetString("ProductGuideStatusLightWhiteFlash");
            }
        }
        
        public static string ProductGuideStatusLightWhiteFlashContent {
            get {
                return ResourceManager.GetString("ProductGuideStatusLightWhiteFlashContent");
            }
        }
        
        public static string ProductGuideStatusLightWhiteFlashContentAlternative {
            get {
                return ResourceManager.GetString("ProductGuideStatusLightWhiteFlashContentAlternative");
            }
        }
        
        public static string ProductGuideStatusLightWhiteFlashing1Min {
            get {
                return ResourceManager.GetString("ProductGuideStatusLightWhiteFlashing1Min");
            }
        }
        
        public static string ProductGuideStatusLightWhitePulsing {
            get {
                return ResourceManager.GetString("ProductGuideStatusLightWhitePulsing");
            }
        }
        
        public static string ProductGuideStatusLightWhiteSolid {
            get {
                return ResourceManager.GetString("ProductGuideStatusLightWhiteSolid");
            }
        }
        
        public static string ProductGuideStatusLightWhiteSolidContent {
            get {
                return ResourceManager.GetString("ProductGuideStatusLightWhiteSolidContent");
            }
        }
        
        public static string ProductGuideStatusLightWhiteSolidContentAlternative {
            get {
                return ResourceManager.GetString("ProductGuideStatusLightWhiteSolidContentAlternative");
            }
        }
        
        public static string ProductGuideStatusLightWhiteSolidP {
            get {
                return ResourceManager.GetString("ProductGuideStatusLightWhiteSolidP");
            }
        }
    }
}
