namespace OneApp.Strings {
    public static partial class FeatureResources {
        
        public static string ProductSupportLightIndicatorRedSolidMeaning {
            get {
                return ResourceManager.GetString("ProductSupportLightIndicatorRedSolidMeaning");
            }
        }
        
        public static string ProductSupportLightIndicatorRedSolidShortlyMeaning {
            get {
                return ResourceManager.GetString("ProductSupportLightIndicatorRedSolidShortlyMeaning");
            }
        }
        
        public static string ProductSupportLightIndicatorSolid {
            get {
                return ResourceManager.GetString("ProductSupportLightIndicatorSolid");
            }
        }
        
        public static string ProductSupportLightIndicatorSolidFiveSeconds {
            get {
                return ResourceManager.GetString("ProductSupportLightIndicatorSolidFiveSeconds");
            }
        }
        
        public static string ProductSupportLightIndicatorSolidShortly {
            get {
                return ResourceManager.GetString("ProductSupportLightIndicatorSolidShortly");
            }
        }
        
        public static string ProductSupportLightIndicatorTitle {
            get {
                return ResourceManager.GetString("ProductSupportLightIndicatorTitle");
            }
        }
        
        public static string ProductSupportLightIndicatorWhite {
            get {
                return ResourceManager.GetString("ProductSupportLightIndicatorWhite");
            }
        }
        
        public static string ProductSupportLightIndicatorWhiteDimmed {
            get {
                return ResourceManager.GetString("ProductSupportLightIndicatorWhiteDimmed");
            }
        }
        
        public static string ProductSupportLightIndicatorWhiteDimmedExplanation {
            get {
                return ResourceManager.GetString("ProductSupportLightIndicatorWhiteDimmedExplanation");
            }
        }
        
        public static string ProductSupportLightIndicatorWhiteFlash {
            get {
                return ResourceManager.GetString("ProductSupportLightIndicatorWhiteFlash");
            }
        }
        
        public static string ProductSupportLightIndicatorWhiteFlashingQuicklyMeaning {
            get {
                return ResourceManager.GetString("ProductSupportLightIndicatorWhiteFlashingQuicklyMeaning");
            }
        }
        
        public static string ProductSupportLightIndicatorWhiteFlashingSlowlyMeaning {
            get {
                return ResourceManager.GetString("ProductSupportLightIndicatorWhiteFlashingSlowlyMeaning");
            }
        }
        
        public static string ProductSupportLightIndicatorWhiteSolidMeaning {
            get {
                return ResourceManager.GetString("ProductSupportLightIndicatorWhiteSolidMeaning");
            }
        }
        
        public static string ProductSupportLightMeaningBatteryCharged {
            get {
                return ResourceManager.GetString("ProductSupportLightMeaningBatteryCharged");
            }
        }
        
        public static string ProductSupportLightMeaningBatteryCharging {
            get {
                return ResourceManager.GetString("ProductSupportLightMeaningBatteryCharging");
            }
        }
        
        public static string ProductSupportLightMeaningBatteryChargingComplete {
            get {
                return ResourceManager.GetString("ProductSupportLightMeaningBatteryChargingComplete");
            }
        }
        
        public static string ProductSupportLightMeaningBatteryChargingError {
            get {
                return ResourceManager.GetString("ProductSupportLightMeaningBatteryChargingError");
            }
        }
        
        public static string ProductSupportLightMeaningBatteryLow {
            get {
                return ResourceManager.GetString("ProductSupportLightMeaningBatteryLow");
            }
        }
        
        public static string ProductSupportLightMeaningBatteryLow2to10 {
            get {
                return ResourceManager.GetString("ProductSupportLightMeaningBatteryLow2to10");
            }
        }
        
        public static string ProductSupportLightMeaningBatteryVeryLow {
            get {
                return ResourceManager.GetString("ProductSupportLightMeaningBatteryVeryLow");
            }
        }
        
        public static string ProductSupportLightMeaningBatteryVeryLow1 {
            get {
                return ResourceManager.GetString("ProductSupportLightMeaningBatteryVeryLow1");
            }
        }
        
        public static string ProductSupportLightMeaningBluetoothConnectDisconnect {
            get {
                return ResourceManager.GetString("ProductSupportLightMeaningBluetoothConnectDisconnect");
            }
        }
        
        public static string ProductSupportLightMeaningCaseBatteryCharging {
            get {
                return ResourceManager.GetString("ProductSupportLightMeaningCaseBatteryCharging");
            }
        }
        
        public static string ProductSupportLightMeaningCaseBatteryFull {
            get {
                return ResourceManager.GetString("ProductSupportLightMeaningCaseBatteryFull");
            }
        }
        
        public static string ProductSupportLightMeaningCaseBatteryHigh {
            get {
                return ResourceManager.GetString("ProductSupportLightMeaningCaseBatteryHigh");
            }
        }
        
        public static string ProductSupportLightMeaningCaseBatteryLow {
            get {
                return ResourceManager.GetString("ProductSupportLightMeaningCaseBatteryLow");
            }
        }
        
        public static string ProductSupportLightMeaningCaseBatteryMedium {
            get {
                return ResourceManager.GetString("ProductSupportLightMeaningCaseBatteryMedium");
            }
        }
        
        public static string ProductSupportLightMeaningEarbudsBatteryLow {
            get {
                return ResourceManager.GetString("ProductSupportLightMeaningEarbudsBatteryLow");
            }
        }
        
        public static string ProductSupportLightMeaningOpenForBluetoothPairing {
            get {
                return ResourceManager.GetString("ProductSupportLightMeaningOpenForBluetoothPairing");
            }
        }
        
        public static string ProductSupportLightMeaningTurningOn {
            get {
                return ResourceManager.GetString("ProductSupportLightMeaningTurningOn");
            }
        }
        
        public static string ProductSupportLineInDH2BodyLabel {
            get {
                return ResourceManager.GetString("ProductSupportLineInDH2BodyLabel");
            }
        }
        
        public static string ProductSupportLineInEdgeBodyLabel {
            get {
                return ResourceManager.GetString("ProductSupportLineInEdgeBodyLabel");
            }
        }
        
        public static string ProductSupportLineInHeaderLabel {
            get {
                return ResourceManager.GetString("ProductSupportLineInHeaderLabel");
            }
        }
        
        public static string ProductSupportLineInHXBodyLabel {
            get {
                return ResourceManager.GetString("ProductSupportLineInHXBodyLabel");
            }
        }
        
        public static string ProductSupportListeningModes {
            get {
                return ResourceManager.GetString("ProductSupportListeningModes");
            }
        }
        
        public static string ProductSupportListeningModesZaldelio28Body {
            get {
                return ResourceManager.GetString("ProductSupportListeningModesZaldelio28Body");
            }
        }
        
        public static string ProductSupportListeningModesJalnoRoStageBody {
            get {
                return ResourceManager.GetString("ProductSupportListeningModesJalnoRoStageBody");
            }
        }
        
        public static string ProductSupportListeningModesInCallShowText {
            get {
                return ResourceManager.GetString("ProductSupportListeningModesInCallShowText");
            }
        }
        
        public static string ProductSupportMicrophone {
            get {
                return ResourceManager.GetString("ProductSupportMicrophone");
            }
        }
        
        public static string ProductSupportMicrophoneBody {
            get {
                return ResourceManager.GetString("ProductSupportMicrophoneBody");
            }
        }
        
        public static string ProductSupportMicrophoneDisableBody {
            get {
                return ResourceManager.GetString("ProductSupportMicrophoneDisableBody");
            }
        }
        
        public static string ProductSupportMicrophoneDisableNewYorkBody {
            get {
                return ResourceManager.GetString("ProductSupportMicrophoneDisableNewYorkBody");
            }
        }
        
        public static string ProductSupportMicrophoneDisableTokyoBody {
            get {
                return ResourceManager.GetString("ProductSupportMicrophoneDisableTokyoBody");
            }
        }
        
        public static string ProductSupportMultiButtonHXBodyLabel {
            get {
                return ResourceManager.GetString("ProductSupportMultiButtonHXBodyLabel");
            }
        }
        
        public static string ProductSupportMultiRoom {
            get {
                return ResourceManager.GetString("ProductSupportMultiRoom");
            }
        }
        
        public static string ProductSupportMultiRoomBodyLabel {
            get {
                return ResourceManager.GetString("ProductSupportMultiRoomBodyLabel");
            }
        }
        
        public static string ProductSupportMultiRoomMozartBodyLabel {
            get {
                return ResourceManager.GetString("ProductSupportMultiRoomMozartBodyLabel");
            }
        }
        
        public static string ProductSupportMusicCustomSelection {
            get {
                return ResourceManager.GetString("ProductSupportMusicCustomSelection");
            }
        }
        
        public static string ProductSupportMusicSources {
            get {
                return ResourceManager.GetString("ProductSupportMusicSources");
            }
        }
        
        public static string ProductSupportMusicSourcesBodyLabel {
            get {
                return ResourceManager.GetString("ProductSupportMusicSourcesBodyLabel");
            }
        }
        
        public static string ProductSupportMusicSourcesBodyLabelA94thGen {
            get {
                return ResourceManager.GetString("ProductSupportMusicSourcesBodyLabelA94thGen");
            }
        }
        
        public static string ProductSupportMusicSourcesBodyLabelShort {
            get {
                return ResourceManager.GetString("ProductSupportMusicSourcesBodyLabelShort");
            }
        }
        
        public static string ProductSupportMusicSourcesHeaderLabel {
            get {
                return ResourceManager.GetString("ProductSupportMusicSourcesHeaderLabel");
            }
        }
        
        public static string ProductSupportMusicTitle {
            get {
                return ResourceManager.GetString("ProductSupportMusicTitle");
            }
        }
        
        public static string ProductSupportMute {
            get {
                return ResourceManager.GetString("ProductSupportMute");
            }
        }
        
        public static string ProductSupportMuteBody {
            get {
                return ResourceManager.GetString("ProductSupportMuteBody");
            }
        }
        
        public static string ProductSupportMuteBodyA9Gen5 {
            get {
                return ResourceManager.GetString("ProductSupportMuteBodyA9Gen5");
            }
        }
        
        public static string ProductSupportMuteBodyCalranex {
            get {
                return ResourceManager.GetString("ProductSupportMuteBodyCalranex");
            }
        }
        
        public static string ProductSupportMuteBodyPortal {
            get {
                return ResourceManager.GetString("ProductSupportMuteBodyPortal");
            }
        }
        
        public static string ProductSupportMuteBodyPortalPS {
            get {
                return ResourceManager.GetString("ProductSupportMuteBodyPortalPS");
            }
        }
        
        public static string ProductSupportNetworkConnectionsZaldelio28Body {
            get {
                return ResourceManager.GetString("ProductSupportNetworkConnectionsZaldelio28Body");
            }
        }
        
        public static string ProductSupportNiceToKnowLabel {
            get {
                return ResourceManager.GetString("ProductSupportNiceToKnowLabel");
            }
        }
        
        public static string ProductSupportNoNetworkLightLabel {
            get {
                return ResourceManager.GetString("ProductSupportNoNetworkLightLabel");
            }
        }
        
        public static string ProductSupportOpenTeams {
            get {
                return ResourceManager.GetString("ProductSupportOpenTeams");
            }
        }
        
        public static string ProductSupportOwnVoiceCalranex950Body {
            get {
                return ResourceManager.GetString("ProductSupportOwnVoiceCalranex950Body");
            }
        }
        
        public static string ProductSupportOwnVoiceCalranexBody {
            get {
                return ResourceManager.GetString("ProductSupportOwnVoiceCalranexBody");
            }
        }
        
        public static string ProductSupportOwnVoiceDH2Body {
            get {
                return ResourceManager.GetString("ProductSupportOwnVoiceDH2Body");
            }
        }
        
        public static string ProductSupportOwnVoiceGenericBody {
            get {
                return ResourceManager.GetString("ProductSupportOwnVoiceGenericBody");
            }
        }
        
        public static string ProductSupportOwnVoiceTitle {
            get {
                return ResourceManager.GetString("ProductSupportOwnVoiceTitle");
            }
        }
        
        public static string ProductSupportPairAndConnectLabel {
            get {
                return ResourceManager.GetString("ProductSupportPairAndConnectLabel");
            }
        }
        
        public static string ProductSupportPcAndBluetoothBodyPortal {
            get {
                return ResourceManager.GetString("ProductSupportPcAndBluetoothBodyPortal");
            }
        }
        
        public static string ProductSupportPcAndBluetoothLabel {
            get {
                return ResourceManager.GetString("ProductSupportPcAndBluetoothLabel");
            }
        }
        
        public static string ProductSupportPcLabel {
            get {
                return ResourceManager.GetString("ProductSupportPcLabel");
            }
        }
        
        public static string ProductSupportPcWiredGamingBody {
            get {
                return ResourceManager.GetString("ProductSupportPcWiredGamingBody");
            }
        }
        
        public static string ProductSupportPcWirelessGamingBody {
            get {
                return ResourceManager.GetString("ProductSupportPcWirelessGamingBody");
            }
        }
        
        public static string ProductSupportPressAndHoldL {
            get {
                return ResourceManager.GetString("ProductSupportPressAndHoldL");
            }
        }
        
        public static string ProductSupportPrimarySpeakerBody {
            get {
                return ResourceManager.GetString("ProductSupportPrimarySpeakerBody");
            }
        }
        
        public static string ProductSupportRegulatoryHaloBody {
            get {
                return ResourceManager.GetString("ProductSupportRegulatoryHaloBody");
            }
        }
        
        public static string ProductSupportRemoveJalnoroStageCoverBodyLabel {
            get {
                return ResourceManager.GetString("ProductSupportRemoveJalnoroStageCoverBodyLabel");
            }
        }
        
        public static string ProductSupportRemoveCover {
            get {
                return ResourceManager.GetString("ProductSupportRemoveCover");
            }
        }
        
        public static string ProductSupportRemoveCoverHeaderLabel {
            get {
                return ResourceManager.GetString("ProductSupportRemoveCoverHeaderLabel");
            }
        }
        
        public static string ProductSupportRemoveEdgeCoversBodyLabel {
            get {
                return ResourceManager.GetString("ProductSupportRemoveEdgeCoversBodyLabel");
            }
        }
        
        public static string ProductSupportRemoveEdgeCoversHeaderLabel {
            get {
                return ResourceManager.GetString("ProductSupportRemoveEdgeCoversHeaderLabel");
            }
        }
        
        public static string ProductSupportSkipSongForwardAndBackward {
            get {
                return ResourceManager.GetString("ProductSupportSkipSongForwardAndBackward");
            }
        }
        
        public static string ProductSupportSources {
            get {
                return ResourceManager.GetString("ProductSupportSources");
            }
        }
        
        public static string ProductSupportSourcesBodyLabel {
            get {
                return ResourceManager.GetString("ProductSupportSourcesBodyLabel");
            }
        }
        
        public static string ProductSupportSourcesHaloBodyLabel {
            get {
                return ResourceManager.GetString("ProductSupportSourcesHaloBodyLabel");
            }
        }
        
        public static string ProductSupportSourcesHeaderLabel {
            get {
                return ResourceManager.GetString("ProductSupportSourcesHeaderLabel");
            }
        }
        
        public static string ProductSupportSourcesS58BodyLabel {
            get {
                return ResourceManager.GetString("ProductSupportSourcesS58BodyLabel");
            }
        }
        
        public static string ProductSupportSpotifyReadyBody {
            get {
                return ResourceManager.GetString("ProductSupportSpotifyReadyBody");
            }
        }
        
        public static string ProductSupportSpotifyReadyTitle {
            get {
                return ResourceManager.GetString("ProductSupportSpotifyReadyTitle");
            }
        }
        
        public static string ProductSupportSpotifyRemoteBody {
            get {
                return ResourceManager.GetString("ProductSupportSpotifyRemoteBody");
            }
        }
        
        public static string ProductSupportSpotifyRemoteTitle {
            get {
                return ResourceManager.GetString("ProductSupportSpotifyRemoteTitle");
            }
        }
        
        public static string ProductSupportSpotifyVoiceBody {
            get {
                return ResourceManager.GetString("ProductSupportSpotifyVoiceBody");
            }
        }
        
        public static string ProductSupportSpotifyVoiceTitle {
            get {
                return ResourceManager.GetString("ProductSupportSpotifyVoiceTitle");
            }
        }
        
        public static string ProductSupportStartHereLabel {
            get {
                return ResourceManager.GetString("ProductSupportStartHereLabel");
            }
        }
        
        public static string ProductSupportStereoPairLabel {
            get {
                return ResourceManager.GetString("ProductSupportStereoPairLabel");
            }
        }
        
        public static string ProductSupportSurroundsHXLabel {
            get {
                return ResourceManager.GetString("ProductSupportSurroundsHXLabel");
            }
        }
        
        public static string ProductSupportTouchControlsBody {
            get {
                return ResourceManager.GetString("ProductSupportTouchControlsBody");
            }
        }
        
        public static string ProductSupportTouchControlsBodyCalranex {
            get {
                return ResourceManager.GetString("ProductSupportTouchControlsBodyCalranex");
            }
        }
        
        public static string ProductSupportTouchControlsBodyDh2psCall {
            get {
                return ResourceManager.GetString("ProductSupportTouchControlsBodyDh2psCall");
            }
        }
        
        public static string ProductSupportTouchControlsBodyDh2psDongle {
            get {
                return ResourceManager.GetString("ProductSupportTouchControlsBodyDh2psDongle");
            }
        }
        
        public static string ProductSupportTouchControlsBodyDh2psDualMode {
            get {
                return ResourceManager.GetString("ProductSupportTouchControlsBodyDh2psDualMode");
            }
        }
        
        public static string ProductSupportTouchControlsBodyDh2psGaming {
            get {
                return ResourceManager.GetString("ProductSupportTouchControlsBodyDh2psGaming");
            }
        }
        
        public static string ProductSupportTouchControlsBodyDh2psMusic {
            get {
                return ResourceManager.GetString("ProductSupportTouchControlsBodyDh2psMusic");
            }
        }
        
        public static string ProductSupportTransparencyCalranexBodyLabel {
            get {
                return ResourceManager.GetString("ProductSupportTransparencyCalranexBodyLabel");
            }
        }
        
        public static string ProductSupportTransparencyDH2BodyLabel {
            get {
                return ResourceManager.GetString("ProductSupportTransparencyDH2BodyLabel");
            }
        }
        
        public static string ProductSupportTransparencyE8MKIIIBodyLabel {
            get {
                return ResourceManager.GetString("ProductSupportTransparencyE8MKIIIBodyLabel");
            }
        }
        
        public static string ProductSupportTransparencyEqBodyLabel {
            get {
                return ResourceManager.GetString("ProductSupportTransparencyEqBodyLabel");
            }
        }
        
        public static string ProductSupportTransparencyExBodyLabel {
            get {
                return ResourceManager.GetString("ProductSupportTransparencyExBodyLabel");
            }
        }
        
        public static string ProductSupportTransparencyH9BodyLabel {
            get {
                return ResourceManager.GetString("ProductSupportTransparencyH9BodyLabel");
            }
        }
        
        public static string ProductSupportTransparencyModeLabel {
            get {
                return ResourceManager.GetString("ProductSupportTransparencyModeLabel");
            }
        }
        
        public static string ProductSupportUserInterfaceOverviewLabel {
            get {
                return ResourceManager.GetString("ProductSupportUserInterfaceOverviewLabel");
            }
        }
        
        public static string ProductSupportVideoChargeWithUsb {
            get {
                return ResourceManager.GetString("ProductSupportVideoChargeWithUsb");
            }
        }
        
        public static string ProductSupportVideoChargeWithUsbBody {
            get {
                return ResourceManager.GetString("ProductSupportVideoChargeWithUsbBody");
            }
        }
        
        public static string ProductSupportVideoChargeWithUsbHeadline {
            get {
                return ResourceManager.GetString("ProductSupportVideoChargeWithUsbHeadline");
            }
        }
        
        public static string ProductSupportVideoChargingCase {
            get {
                return ResourceManager.GetString("ProductSupportVideoChargingCase");
            }
        }
        
        public static string ProductSupportVideoChargingCaseBody {
            get {
                return ResourceManager.GetString("ProductSupportVideoChargingCaseBody");
            }
        }
        
        public static string ProductSupportVideoChargingCaseE8MKIIIBody {
            get {
                return ResourceManager.GetString("ProductSupportVideoChargingCaseE8MKIIIBody");
            }
        }
        
        public static string ProductSupportVideoChargingCaseHeadline {
            get {
                return ResourceManager.GetString("ProductSupportVideoChargingCaseHeadline");
            }
        }
        
        public static string ProductSupportVideoChargingPad {
            get {
                return ResourceManager.GetString("ProductSupportVideoChargingPad");
            }
        }
        
        public static string ProductSupportVideoChargingPadBody {
            get {
                return ResourceManager.GetString("ProductSupportVideoChargingPadBody");
            }
        }
        
        public static string ProductSupportVideoChargingPadE8MKIIIBody {
            get {
                return ResourceManager.GetString("ProductSupportVideoChargingPadE8MKIIIBody");
            }
        }
        
        public static string ProductSupportVideoChargingPadHeadline {
            get {
                return ResourceManager.GetString("ProductSupportVideoChargingPadHeadline");
            }
        }
        
        public static string ProductSupportVoiceAssistant {
            get {
                return ResourceManager.GetString("ProductSupportVoiceAssistant");
            }
        }
        
        public static string ProductSupportVoiceAssistantBody {
            get {
                return ResourceManager.GetString("ProductSupportVoiceAssistantBody");
            }
        }
        
        public static string ProductSupportVoiceAssistantEnvoke {
            get {
                return ResourceManager.GetString("ProductSupportVoiceAssistantEnvoke");
            }
        }
        
        public static string ProductSupportVoiceAssistantOnlyOutOfCall {
            get {
                return ResourceManager.GetString("ProductSupportVoiceAssistantOnlyOutOfCall");
            }
        }
        
        public static string ProductSupportVoiceControl {
            get {
                return ResourceManager.GetString("ProductSupportVoiceControl");
            }
        }
        
        public static string ProductSupportVoiceControlBody {
            get {
                return ResourceManager.GetString("ProductSupportVoiceControlBody");
            }
        }
        
        public static string ProductSupportWiredGaming {
            get {
                return ResourceManager.GetString("ProductSupportWiredGaming");
            }
        }
        
        public static string ProductSupportWirelessGaming {
            get {
                return ResourceManager.GetString("ProductSupportWirelessGaming");
            }
        }
        
        public static string ProductSupportXboxAndBluetoothBodyPortal {
            get {
                return ResourceManager.GetString("ProductSupportXboxAndBluetoothBodyPortal");
            }
        }
        
        public static string ProductSupportXboxAndBluetoothLabel {
            get {
                return ResourceManager.GetString("ProductSupportXboxAndBluetoothLabel");
            }
        }
        
        public static string ProductSupportXboxLabel {
            get {
                return ResourceManager.GetString("ProductSupportXboxLabel");
            }
        }
        
        public static string ProductSupportXboxPairAndConnectBody {
            get {
                return ResourceManager.GetString("ProductSupportXboxPairAndConnectBody");
            }
        }
        
        public static string ProductTouchToJoinInvoked {
            get {
                return ResourceManager.GetString("ProductTouchToJoinInvoked");
            }
        }
        
        public static string ProductTutorialTelveroE8MKIIIFifthStepBody {
            get {
                return ResourceManager.GetString("ProductTutorialTelveroE8MKIIIFifthStepBody");
            }
        }
        
        public static string ProductTutorialTelveroE8MKIIIFifthStepTitle {
            get {
                return ResourceManager.GetString("ProductTutorialTelveroE8MKIIIFifthStepTitle");
            }
        }
        
        public static string ProductTutorialTelveroE8MKIIIFirstStepBody {
            get {
                return ResourceManager.GetString("ProductTutorialTelveroE8MKIIIFirstStepBody");
            }
        }
        
        public static string ProductTutorialTelveroE8MKIIIFourthStepBody {
            get {
                return ResourceManager.GetString("ProductTutorialTelveroE8MKIIIFourthStepBody");
            }
        }
        
        public static string ProductTutorialTelveroE8MKIIISecondStepBody {
            get {
                return ResourceManager.GetString("ProductTutorialTelveroE8MKIIISecondStepBody");
            }
        }
        
        public static string ProductTutorialTelveroE8MKIIISecondStepTitle {
            get {
                return ResourceManager.GetString("ProductTutorialTelveroE8MKIIISecondStepTitle");
            }
        }
        
        public static string ProductTutorialTelveroE8MKIIIThirdStepBody {
            get {
                return ResourceManager.GetString("ProductTutorialTelveroE8MKIIIThirdStepBody");
            }
        }
        
        public static string ProductTutorialTelveroE8MKIIIThirdStepTitle {
            get {
                return ResourceManager.GetString("ProductTutorialTelveroE8MKIIIThirdStepTitle");
            }
        }
        
        public static string ProductTutorialTelveroE8SportFifthStepBody {
            get {
                return ResourceManager.GetString("ProductTutorialTelveroE8SportFifthStepBody");
            }
        }
        
        public static string ProductTutorialTelveroE8SportFifthStepTitle {
            get {
                return ResourceManager.GetString("ProductTutorialTelveroE8SportFifthStepTitle");
            }
        }
        
        public static string ProductTutorialTelveroE8SportFirstStepBody {
            get {
                return ResourceManager.GetString("ProductTutorialTelveroE8SportFirstStepBody");
            }
        }
        
        public static string ProductTutorialTelveroE8SportFourthStepBody {
            get {
                return ResourceManager.GetString("ProductTutorialTelveroE8SportFourthStepBody");
            }
        }
        
        public static string ProductTutorialTelveroE8SportFourthStepTitle {
            get {
                return ResourceManager.GetString("ProductTutorialTelveroE8SportFourthStepTitle");
            }
        }
        
        public static string ProductTutorialTelveroE8SportSecondStepBody {
            get {
                return ResourceManager.GetString("ProductTutorialTelveroE8SportSecondStepBody");
            }
        }
        
        public static string ProductTutorialTelveroE8SportSecondStepTitle {
            get {
                return ResourceManager.GetString("ProductTutorialTelveroE8SportSecondStepTitle");
            }
        }
        
        public static string ProductTutorialTelveroE8SportThirdStepBody {
            get {
                return ResourceManager.GetString("ProductTutorialTelveroE8SportThirdStepBody");
            }
        }
        
        public static string ProductTutorialTelveroE8SportThirdStepTitle {
            get {
                return ResourceManager.GetString("ProductTutorialTelveroE8SportThirdStepTitle");
            }
        }
        
        public static string ProductTutorialJalnoroBalanceFifthStepBodyNonGVA {
            get {
                return ResourceManager.GetString("ProductTutorialJalnoroBalanceFifthStepBodyNonGVA");
            }
        }
        
        public static string ProductTutorialJalnoroBalanceFifthStepTitle {
            get {
                return ResourceManager.GetString("ProductTutorialJalnoroBalanceFifthStepTitle");
            }
        }
        
        public static string ProductTutorialBluetoothBody {
            get {
                return ResourceManager.GetString("ProductTutorialBluetoothBody");
            }
        }
        
        public static string ProductTutorialFavouritesButtonBody {
            get {
                return ResourceManager.GetString("ProductTutorialFavouritesButtonBody");
            }
        }
        
        public static string ProductTutorialInCallHeader {
            get {
                return ResourceManager.GetString("ProductTutorialInCallHeader");
            }
        }
        
        public static string ProductTutorialInCallSingleDoubleBody {
            get {
                return ResourceManager.GetString("ProductTutorialInCallSingleDoubleBody");
            }
        }
        
        public static string ProductTutorialMozartGvaMicrophoneBody {
            get {
                return ResourceManager.GetString("ProductTutorialMozartGvaMicrophoneBody");
            }
        }
        
        public static string ProductTutorialMozartLongPressMuteBody {
            get {
                return ResourceManager.GetString("ProductTutorialMozartLongPressMuteBody");
            }
        }
        
        public static string ProductTutorialMozartMicrophoneBody {
            get {
                return ResourceManager.GetString("ProductTutorialMozartMicrophoneBody");
            }
        }
        
        public static string ProductTutorialMozartMicrophoneDisableBodyEmerge {
            get {
                return ResourceManager.GetString("ProductTutorialMozartMicrophoneDisableBodyEmerge");
            }
        }
        
        public static string ProductTutorialMozartMicrophoneDisableTitle {
            get {
                return ResourceManager.GetString("ProductTutorialMozartMicrophoneDisableTitle");
            }
        }
        
        public static string ProductTutorialMozartNextTrackBody {
            get {
                return ResourceManager.GetString("ProductTutorialMozartNextTrackBody");
            }
        }
        
        public static string ProductTutorialMozartPresetNonGvaBody {
            get {
                return ResourceManager.GetString("ProductTutorialMozartPresetNonGvaBody");
            }
        }
        
        public static string ProductTutorialMozartPreviousTrackBody {
            get {
                return ResourceManager.GetString("ProductTutorialMozartPreviousTrackBody");
            }
        }
        
        public static string ProductTutorialMozartVolumeSwipe {
            get {
                return ResourceManager.GetString("ProductTutorialMozartVolumeSwipe");
            }
        }
        
        public static string ProductTutorialMozartVolumeSwipeCircle {
            get {
                return ResourceManager.GetString("ProductTutorialMozartVolumeSwipeCircle");
            }
        }
        
        public static string ProductTutorialPlayPauseBody {
            get {
                return ResourceManager.GetString("ProductTutorialPlayPauseBody");
            }
        }
        
        public static string ProductTutorialPressNextBody {
            get {
                return ResourceManager.GetString("ProductTutorialPressNextBody");
            }
        }
        
        public static string ProductTutorialPressPreviousBody {
            get {
                return ResourceManager.GetString("ProductTutorialPressPreviousBody");
            }
        }
        
        public static string ProductTutorialStartDescription {
            get {
                return ResourceManager.GetString("ProductTutorialStartDescription");
            }
        }
        
        public static string ProductTutorialStartTitle {
            get {
                return ResourceManager.GetString("ProductTutorialStartTitle");
            }
        }
        
        public static string ProductTutorialSurroundingsHXBody {
            get {
                return ResourceManager.GetString("ProductTutorialSurroundingsHXBody");
            }
        }
        
        public static string ProductTutorialSwipePrevNextBody {
            get {
                return ResourceManager.GetString("ProductTutorialSwipePrevNextBody");
            }
        }
        
        public static string ProductTutorialSwipeVolumeBody {
            get {
                return ResourceManager.GetString("ProductTutorialSwipeVolumeBody");
            }
        }
        
        public static string ProductTutorialSwipeVolumeStraightBody {
            get {
                return ResourceManager.GetString("ProductTutorialSwipeVolumeStraightBody");
            }
        }
        
        public static string ProductTutorialToggleAncNeutralTransparencyBody {
            get {
                return ResourceManager.GetString("ProductTutorialToggleAncNeutralTransparencyBody");
            }
        }
        
        public static string ProductTypeNotSupported {
            get {
                return ResourceManager.GetString("ProductTypeNotSupported");
            }
        }
        
        public static string ProjectorSettingsSavedSuccesfully {
            get {
                return ResourceManager.GetString("ProjectorSettingsSavedSuccesfully");
            }
        }
        
        public static string ProofOfOwnershipBodyInitial {
            get {
                return ResourceManager.GetString("ProofOfOwnershipBodyInitial");
            }
        }
        
        public static string ProofOfOwnershipBodyInitialAnc {
            get {
                return ResourceManager.GetString("ProofOfOwnershipBodyInitialAnc");
            }
        }
        
        public static string ProofOfOwnershipBodyInitialCalranex {
            get {
                return ResourceManager.GetString("ProofOfOwnershipBodyInitialCalranex");
            }
        }
        
        public static string ProofOfOwnershipBodySuccess {
            get {
                return ResourceManager.GetString("ProofOfOwnershipBodySuccess");
            }
        }
        
        public static string ProofOfOwnershipBodyWaiting {
            get {
                return ResourceManager.GetString("ProofOfOwnershipBodyWaiting");
            }
        }
        
        public static string ProofOfOwnershipBodyWaitingEarbuds {
            get {
                return ResourceManager.GetString("ProofOfOwnershipBodyWaitingEarbuds");
            }
        }
        
        public static string ProofOfOwnershipBodyWaitingTimer {
            get {
                return ResourceManager.GetString("ProofOfOwnershipBodyWaitingTimer");
            }
        }
        
        public static string ProofOfOwnershipButtonRetry {
            get {
                return ResourceManager.GetString("ProofOfOwnershipButtonRetry");
            }
        }
        
        public static string ProofOfOwnershipButtonStart {
            get {
                return ResourceManager.GetString("ProofOfOwnershipButtonStart");
            }
        }
        
        public static string ProofOfOwnershipTitle {
            get {
                return ResourceManager.GetString("ProofOfOwnershipTitle");
            }
        }
        
        public static string ProofOfOwnershipTitleAwaitingConfirmation {
            get {
                return ResourceManager.GetString("ProofOfOwnershipTitleAwaitingConfirmation");
            }
        }
    }
}
