/*
 * Exposes a set of string resources as static, get-only properties, each of which passes a fixed
 * key to the class's ResourceManager and returns whatever GetString hands back. In each getter the
 * key literal is identical to the property's own name, so one property read maps to one resource
 * entry. Nothing in this part of the class is cached or stored. Every read repeats the lookup, and
 * the only thing the properties share is ResourceManager itself. No call order is required among
 * them: any property can be read on its own, whenever ResourceManager can serve lookups.
 */
namespace OneApp.Strings {
    
    
    public static partial class FeatureResources {
        
        /// <summary>
        /// The property is static and has no setter, so the key it reads is fixed at compile time
        /// and callers cannot redirect it at runtime. As a member of the static partial class, the
        /// getter reaches ResourceManager without qualification.
        /// </summary>
        public static string RoomCompensationNewBNRStartingInfo {
            get {
                // For example, reading RoomCompensationNewBNRStartingInfo calls
                // GetString("RoomCompensationNewBNRStartingInfo") and returns the result as is.
                // Nothing is trimmed, formatted or kept, so a second read does the same lookup
                // again.
                return ResourceManager.GetString("RoomCompensationNewBNRStartingInfo");
            }
        }
        
        /// <summary>
        /// This key is a separate entry from RoomCompensationNewInitialCompleteBody and
        /// RoomCompensationNewYorkCompleteBody. None of these getters contains a branch, so
        /// choosing which of them to show is left entirely to the calling code.
        /// </summary>
        public static string RoomCompensationNewCompleteBody {
            get {
                return ResourceManager.GetString("RoomCompensationNewCompleteBody");
            }
        }
        
        /// <summary>
        /// The Body and Info keys for the same step are looked up independently. Showing both costs
        /// two GetString calls, and the result for one has no bearing on the other.
        /// </summary>
        public static string RoomCompensationNewCompleteInfo {
            get {
                return ResourceManager.GetString("RoomCompensationNewCompleteInfo");
            }
        }
        
        /// <summary>
        /// Error texts come in Title and Body pairs with different keys. A caller that builds a
        /// message reads the two properties separately, and each read makes its own lookup.
        /// </summary>
        public static string RoomCompensationNewErrorMicSignalMissingBody {
            get {
                return ResourceManager.GetString("RoomCompensationNewErrorMicSignalMissingBody");
            }
        }
        
        /// <summary>
        /// The Title key differs from the Body key only by its suffix, but they are two whole keys.
        /// Changing one literal never affects the other property's lookup.
        /// </summary>
        public static string RoomCompensationNewErrorMicSignalMissingTitle {
            get {
                return ResourceManager.GetString("RoomCompensationNewErrorMicSignalMissingTitle");
            }
        }
        
        /// <summary>
        /// Whatever GetString returns for this key is handed straight back, because the getter
        /// neither checks nor replaces the value. That includes the result for a key the resources
        /// lack.
        /// </summary>
        public static string RoomCompensationNewErrorNoiseBody {
            get {
                return ResourceManager.GetString("RoomCompensationNewErrorNoiseBody");
            }
        }
        
        /// <summary>
        /// The getter contains no error handling, so anything ResourceManager raises while looking
        /// up this key passes directly to the code that read the property.
        /// </summary>
        public static string RoomCompensationNewErrorNoiseTitle {
            get {
                return ResourceManager.GetString("RoomCompensationNewErrorNoiseTitle");
            }
        }
        
        /// <summary>
        /// The compiler cannot tell whether this literal names an existing resource entry. A key
        /// that matches nothing only shows itself when the property is actually read.
        /// </summary>
        public static string RoomCompensationNewErrorNotChargingLevelBody {
            get {
                return ResourceManager.GetString("RoomCompensationNewErrorNotChargingLevelBody");
            }
        }
        
        /// <summary>
        /// Because keys are plain string literals, searching for this exact text finds both this
        /// getter and the resource entry it depends on.
        /// </summary>
        public static string RoomCompensationNewErrorPlacementFlatLevelBody {
            get {
                return ResourceManager.GetString("RoomCompensationNewErrorPlacementFlatLevelBody");
            }
        }
        
        /// <summary>
        /// The generic error text is its own entry. The getter does not combine it with the
        /// specific error texts above or fall back to them.
        /// </summary>
        public static string RoomCompensationNewGenericErrorBody {
            get {
                return ResourceManager.GetString("RoomCompensationNewGenericErrorBody");
            }
        }
        
        /// <summary>
        /// Initial and repeat completion texts are read through different keys. Which one applies
        /// is decided by the caller, since this getter carries no state.
        /// </summary>
        public static string RoomCompensationNewInitialCompleteBody {
            get {
                return ResourceManager.GetString("RoomCompensationNewInitialCompleteBody");
            }
        }
        
        /// <summary>
        /// This is the unsuffixed form of the MicsAreOff body. The getters for the suffixed forms
        /// below do not fall back to it, and it does not fall back to them.
        /// </summary>
        public static string RoomCompensationNewMicsAreOffBody {
            get {
                return ResourceManager.GetString("RoomCompensationNewMicsAreOffBody");
            }
        }
        
        /// <summary>
        /// The NewYork suffix makes this a distinct whole key. Adding another variant means adding
        /// another property with its own literal, because no getter builds its key from parts.
        /// </summary>
        public static string RoomCompensationNewMicsAreOffBodyNewYork {
            get {
                return ResourceManager.GetString("RoomCompensationNewMicsAreOffBodyNewYork");
            }
        }
        
        /// <summary>
        /// The S58 variant works the same way. The literal is passed in one piece, and the suffix
        /// is not appended at runtime.
        /// </summary>
        public static string RoomCompensationNewMicsAreOffBodyS58 {
            get {
                return ResourceManager.GetString("RoomCompensationNewMicsAreOffBodyS58");
            }
        }
        
        public static string RoomCompensationNewMicsAreOffTitle {
            get {
                return ResourceManager.GetString("RoomCompensationNewMicsAreOffTitle");
            }
        }
        
        /// <summary>
        /// The property only reads a text. It does not inspect playback or any other condition, so
        /// whether this text applies is the caller's call.
        /// </summary>
        public static string RoomCompensationNewNoMusicPlayingBody {
            get {
                return ResourceManager.GetString("RoomCompensationNewNoMusicPlayingBody");
            }
        }
        
        /// <summary>
        /// The Placement texts come in long and Short pairs, one for each placement choice: Free,
        /// NearWall and Unknown.
        /// </summary>
        public static string RoomCompensationNewPlacementFree {
            get {
                return ResourceManager.GetString("RoomCompensationNewPlacementFree");
            }
        }
        
        /// <summary>
        /// The Short form is its own resource entry. The getter does not shorten the long text, so
        /// the two can differ freely in the resources.
        /// </summary>
        public static string RoomCompensationNewPlacementFreeShort {
            get {
                return ResourceManager.GetString("RoomCompensationNewPlacementFreeShort");
            }
        }
        
        /// <summary>
        /// Long and Short keys share a stem but are matched as separate strings. Renaming one entry
        /// in the resources breaks only the property that uses it.
        /// </summary>
        public static string RoomCompensationNewPlacementNearWall {
            get {
                return ResourceManager.GetString("RoomCompensationNewPlacementNearWall");
            }
        }
        
        public static string RoomCompensationNewPlacementNearWallShort {
            get {
                return ResourceManager.GetString("RoomCompensationNewPlacementNearWallShort");
            }
        }
        
        /// <summary>
        /// The Title key heads the placement choices. Reading it does not load the choice texts,
        /// because each of those needs its own property read.
        /// </summary>
        public static string RoomCompensationNewPlacementTitle {
            get {
                return ResourceManager.GetString("RoomCompensationNewPlacementTitle");
            }
        }
        
        /// <summary>
        /// The Unknown placement texts follow the same long/Short split as the other two choices.
        /// </summary>
        public static string RoomCompensationNewPlacementUnknown {
            get {
                return ResourceManager.GetString("RoomCompensationNewPlacementUnknown");
            }
        }
        
        public static string RoomCompensationNewPlacementUnknownShort {
            get {
                return ResourceManager.GetString("RoomCompensationNewPlacementUnknownShort");
            }
        }
        
        /// <summary>
        /// The Starting keys share a prefix, but the getter passes the full literal, so no prefix
        /// matching takes place.
        /// </summary>
        public static string RoomCompensationNewStartingBody {
            get {
                return ResourceManager.GetString("RoomCompensationNewStartingBody");
            }
        }
        
        public static string RoomCompensationNewStartingInfo {
            get {
                return ResourceManager.GetString("RoomCompensationNewStartingInfo");
            }
        }
        
        /// <summary>
        /// The getter returns the stored text without inserting any values. Any combination with
        /// runtime data, such as a distance, happens in the code that uses the string.
        /// </summary>
        public static string RoomCompensationNewStartingInfoWithDistance {
            get {
                return ResourceManager.GetString("RoomCompensationNewStartingInfoWithDistance");
            }
        }
        
        /// <summary>
        /// Keys beginning RoomCompensationNewYork are separate from the RoomCompensationNew keys
        /// above, even though the start of their names overlaps.
        /// </summary>
        public static string RoomCompensationNewYorkBody {
            get {
                return ResourceManager.GetString("RoomCompensationNewYorkBody");
            }
        }
        
        public static string RoomCompensationNewYorkCompleteBody {
            get {
                return ResourceManager.GetString("RoomCompensationNewYorkCompleteBody");
            }
        }
        
        public static string RoomCompensationNewYorkInfo {
            get {
                return ResourceManager.GetString("RoomCompensationNewYorkInfo");
            }
        }
        
        /// <summary>
        /// This getter has no parameters and no branches, so every read of it passes the same key.
        /// </summary>
        public static string RoomCompensationObtainInfo {
            get {
                return ResourceManager.GetString("RoomCompensationObtainInfo");
            }
        }
        
        public static string RoomCompensationPreparing {
            get {
                return ResourceManager.GetString("RoomCompensationPreparing");
            }
        }
        
        /// <summary>
        /// A button label is fetched just like a body text. Nothing in this class tells label keys
        /// apart from other keys.
        /// </summary>
        public static string RoomCompensationReRunButton {
            get {
                return ResourceManager.GetString("RoomCompensationReRunButton");
            }
        }
        
        public static string RoomCompensationStart {
            get {
                return ResourceManager.GetString("RoomCompensationStart");
            }
        }
        
        /// <summary>
        /// StartFailed is separate from Start. Reading one property never triggers the lookup for
        /// the other.
        /// </summary>
        public static string RoomCompensationStartFailed {
            get {
                return ResourceManager.GetString("RoomCompensationStartFailed");
            }
        }
        
        /// <summary>
        /// The literal here must stay letter for letter identical to the resource entry's name.
        /// Changing its spelling on only one side makes the lookup miss.
        /// </summary>
        public static string RoomCompensationSuccesBody {
            get {
                return ResourceManager.GetString("RoomCompensationSuccesBody");
            }
        }
        
        /// <summary>
        /// The Header key pairs with the Body key above, and their Succes stems match each other.
        /// Keep the two in step with the entries if either is renamed.
        /// </summary>
        public static string RoomCompensationSuccesHeader {
            get {
                return ResourceManager.GetString("RoomCompensationSuccesHeader");
            }
        }
        
        public static string RoomCompensationTemporaryDisable {
            get {
                return ResourceManager.GetString("RoomCompensationTemporaryDisable");
            }
        }
        
        /// <summary>
        /// The property name and the key are written identically here. Change both together with
        /// the resource entry, or leave all three as they are.
        /// </summary>
        public static string RoomCompensationTemporaryDsiableDescription {
            get {
                return ResourceManager.GetString("RoomCompensationTemporaryDsiableDescription");
            }
        }
        
        /// <summary>
        /// A short single-word key is looked up the same way as the long compound ones. Key length
        /// makes no difference to the getter.
        /// </summary>
        public static string RoomSense {
            get {
                return ResourceManager.GetString("RoomSense");
            }
        }
        
        /// <summary>
        /// The key is passed with exactly the capital letters shown, RSSILabel, and the getter does
        /// not normalise case.
        /// </summary>
        public static string RSSILabel {
            get {
                return ResourceManager.GetString("RSSILabel");
            }
        }
        
        /// <summary>
        /// The S58Assembly keys form Header/Text pairs for separate steps. Step order and the
        /// pairing on screen come from the caller, not from this class.
        /// </summary>
        public static string S58AssemblyAssembleSpeakerHeader {
            get {
                return ResourceManager.GetString("S58AssemblyAssembleSpeakerHeader");
            }
        }
        
        public static string S58AssemblyAssembleSpeakerText {
            get {
                return ResourceManager.GetString("S58AssemblyAssembleSpeakerText");
            }
        }
        
        /// <summary>
        /// Each Header and Text in a step is a separate lookup, so one step's texts can be added or
        /// removed in the resources without touching the other steps.
        /// </summary>
        public static string S58AssemblyAttachCablesHeader {
            get {
                return ResourceManager.GetString("S58AssemblyAttachCablesHeader");
            }
        }
        
        public static string S58AssemblyAttachCablesText {
            get {
                return ResourceManager.GetString("S58AssemblyAttachCablesText");
            }
        }
        
        /// <summary>
        /// The Finish pair works like the other step pairs. The getter has no notion of which step
        /// comes first or last.
        /// </summary>
        public static string S58AssemblyFinishHeader {
            get {
                return ResourceManager.GetString("S58AssemblyFinishHeader");
            }
        }
        
        public static string S58AssemblyFinishText {
            get {
                return ResourceManager.GetString("S58AssemblyFinishText");
            }
        }
        
        /// <summary>
        /// GettingStarted is another Header/Text pair. Property position in the class has no effect
        /// on when or how it is read.
        /// </summary>
        public static string S58AssemblyGettingStartedHeader {
            get {
                return ResourceManager.GetString("S58AssemblyGettingStartedHeader");
            }
        }
        
        public static string S58AssemblyGettingStartedText {
            get {
                return ResourceManager.GetString("S58AssemblyGettingStartedText");
            }
        }
        
        /// <summary>
        /// The key text is kept exactly as written, including its unusual spelling, because lookup
        /// depends on the precise characters.
        /// </summary>
        public static string SamepleRateBitDepth {
            get {
                return ResourceManager.GetString("SamepleRateBitDepth");
            }
        }
        
        /// <summary>
        /// The failure text is read like any other entry. The getter does not report or log the
        /// failure it describes.
        /// </summary>
        public static string SaveOneTouchToneTouchFailed {
            get {
                return ResourceManager.GetString("SaveOneTouchToneTouchFailed");
            }
        }
        
        /// <summary>
        /// The Search keys cover the clear-history action, the empty states and the query hints.
        /// Each is an independent lookup.
        /// </summary>
        public static string SearchClearSearchesButtonClear {
            get {
                return ResourceManager.GetString("SearchClearSearchesButtonClear");
            }
        }
        
        public static string SearchHistoryClearHisoryTitle {
            get {
                return ResourceManager.GetString("SearchHistoryClearHisoryTitle");
            }
        }
        
        /// <summary>
        /// The NoHistory and NoResults texts are distinct entries. Choosing between them depends on
        /// the caller's state, which this getter never sees.
        /// </summary>
        public static string SearchLabelNoHistory {
            get {
                return ResourceManager.GetString("SearchLabelNoHistory");
            }
        }
        
        public static string SearchLabelNoResults {
            get {
                return ResourceManager.GetString("SearchLabelNoResults");
            }
        }
        
        /// <summary>
        /// The Music and Radio query hints use separate keys, so each can be worded on its own in
        /// the resources.
        /// </summary>
        public static string SearchSearchViewMusicQueryHint {
            get {
                return ResourceManager.GetString("SearchSearchViewMusicQueryHint");
            }
        }
        
        public static string SearchSearchViewRadioQueryHint {
            get {
                return ResourceManager.GetString("SearchSearchViewRadioQueryHint");
            }
        }
        
        /// <summary>
        /// The SeeMore keys split one explanation into main text, checkbox label, explanation text
        /// and a later option. The caller puts them together in its own order.
        /// </summary>
        public static string SeeMoreExtendedSupportText {
            get {
                return ResourceManager.GetString("SeeMoreExtendedSupportText");
            }
        }
        
        public static string SeeMoreExtendedSupportUncheckBox {
            get {
                return ResourceManager.GetString("SeeMoreExtendedSupportUncheckBox");
            }
        }
        
        public static string SeeMoreExtendedSupportUncheckBoxExplanationText {
            get {
                return ResourceManager.GetString("SeeMoreExtendedSupportUncheckBoxExplanationText");
            }
        }
        
        public static string SeeMoreExtendedSupportUncheckBoxLater {
            get {
                return ResourceManager.GetString("SeeMoreExtendedSupportUncheckBoxLater");
            }
        }
        
        /// <summary>
        /// The key is reproduced character for character, unusual parts included. Do not expand or
        /// alter it, or the lookup stops matching.
        /// </summary>
        public static string SeeMoreMarketingPermissionPrilaTorDescription {
            get {
                return ResourceManager.GetString("SeeMoreMarketingPermissionPrilaTorDescription");
            }
        }
        
        public static string SeeMoreMarketingPermissionText {
            get {
                return ResourceManager.GetString("SeeMoreMarketingPermissionText");
            }
        }
        
        /// <summary>
        /// Single-label keys like this carry no relation to their neighbours. The getter would work
        /// the same anywhere in the class.
        /// </summary>
        public static string SeeSupportedProductsLabel {
            get {
                return ResourceManager.GetString("SeeSupportedProductsLabel");
            }
        }
        
        public static string SelectMusicProvidersPageTitle {
            get {
                return ResourceManager.GetString("SelectMusicProvidersPageTitle");
            }
        }
        
        public static string SerialNumberLabel {
            get {
                return ResourceManager.GetString("SerialNumberLabel");
            }
        }
        
        public static string ServicesLabel {
            get {
                return ResourceManager.GetString("ServicesLabel");
            }
        }
        
        /// <summary>
        /// The key matches the property name exactly, so both must be renamed together with the
        /// resource entry.
        /// </summary>
        public static string SetIndiviualDistances {
            get {
                return ResourceManager.GetString("SetIndiviualDistances");
            }
        }
        
        public static string SetIndiviualDistancesDescription {
            get {
                return ResourceManager.GetString("SetIndiviualDistancesDescription");
            }
        }
        
        /// <summary>
        /// The returned text is not parsed or converted. Any number shown with it is combined by
        /// the caller.
        /// </summary>
        public static string SetPresetIDNumber {
            get {
                return ResourceManager.GetString("SetPresetIDNumber");
            }
        }
        
        /// <summary>
        /// The friendly-name keys form a Header, Label and RebootLabel set. Reading one does not
        /// fetch the others.
        /// </summary>
        public static string SetProductFriendlyNameHeader {
            get {
                return ResourceManager.GetString("SetProductFriendlyNameHeader");
            }
        }
        
        public static string SetProductFriendlyNameLabel {
            get {
                return ResourceManager.GetString("SetProductFriendlyNameLabel");
            }
        }
        
        public static string SetProductFriendlyNameRebootLabel {
            get {
                return ResourceManager.GetString("SetProductFriendlyNameRebootLabel");
            }
        }
        
        /// <summary>
        /// The SetRoles key family has a base text and three description variants. The caller picks
        /// a variant, because the getter holds no context.
        /// </summary>
        public static string SetRoles {
            get {
                return ResourceManager.GetString("SetRoles");
            }
        }
        
        public static string SetRolesDescription {
            get {
                return ResourceManager.GetString("SetRolesDescription");
            }
        }
        
        public static string SetRolesDescriptionForRoleSelection {
            get {
                return ResourceManager.GetString("SetRolesDescriptionForRoleSelection");
            }
        }
        
        /// <summary>
        /// The Meta suffix marks a separate whole key, not a modifier applied at lookup time.
        /// </summary>
        public static string SetRolesDescriptionMeta {
            get {
                return ResourceManager.GetString("SetRolesDescriptionMeta");
            }
        }
        
        /// <summary>
        /// Keys with no shared prefix with their neighbours still go through the same
        /// ResourceManager call, with no special handling.
        /// </summary>
        public static string SetSecondaryToSame {
            get {
                return ResourceManager.GetString("SetSecondaryToSame");
            }
        }
        
        public static string SetSpecificVolume {
            get {
                return ResourceManager.GetString("SetSpecificVolume");
            }
        }
        
        /// <summary>
        /// The SettingsButton keys label individual settings entries. Adding a button means adding
        /// a property whose literal matches its new resource entry.
        /// </summary>
        public static string SettingsButtonAbout {
            get {
                return ResourceManager.GetString("SettingsButtonAbout");
            }
        }
        
        /// <summary>
        /// The key name is used exactly as it stands. The getter treats it like any other literal.
        /// </summary>
        public static string SettingsButtonDranoLor {
            get {
                return ResourceManager.GetString("SettingsButtonDranoLor");
            }
        }
        
        public static string SettingsButtonControls {
            get {
                return ResourceManager.GetString("SettingsButtonControls");
            }
        }
        
        /// <summary>
        /// Labels for outside services are looked up like the rest. The getter does not check
        /// whether the service is available.
        /// </summary>
        public static string SettingsButtonDeezer {
            get {
                return ResourceManager.GetString("SettingsButtonDeezer");
            }
        }
        
        public static string SettingsButtonLocalMusic {
            get {
                return ResourceManager.GetString("SettingsButtonLocalMusic");
            }
        }
        
        public static string SettingsButtonManage {
            get {
                return ResourceManager.GetString("SettingsButtonManage");
            }
        }
        
        public static string SettingsButtonMusic {
            get {
                return ResourceManager.GetString("SettingsButtonMusic");
            }
        }
        
        public static string SettingsButtonMyProducts {
            get {
                return ResourceManager.GetString("SettingsButtonMyProducts");
            }
        }
        
        public static string SettingsButtonPersonalization {
            get {
                return ResourceManager.GetString("SettingsButtonPersonalization");
            }
        }
        
        public static string SettingsButtonRadio {
            get {
                return ResourceManager.GetString("SettingsButtonRadio");
            }
        }
        
        /// <summary>
        /// RadioMigration and RadioService are separate from Radio. Whole-key lookup means none of
        /// the three can stand in for another.
        /// </summary>
        public static string SettingsButtonRadioMigration {
            get {
                return ResourceManager.GetString("SettingsButtonRadioMigration");
            }
        }
        
        public static string SettingsButtonRadioService {
            get {
                return ResourceManager.GetString("SettingsButtonRadioService");
            }
        }
        
        public static string SettingsButtonSpotify {
            get {
                return ResourceManager.GetString("SettingsButtonSpotify");
            }
        }
        
        public static string SettingsButtonSupport {
            get {
                return ResourceManager.GetString("SettingsButtonSupport");
            }
        }
        
        public static string SettingsButtonTuneIn {
            get {
                return ResourceManager.GetString("SettingsButtonTuneIn");
            }
        }
        
        /// <summary>
        /// This is the last SettingsButton key. Nothing in the class counts or lists these buttons.
        /// </summary>
        public static string SettingsButtonWidget {
            get {
                return ResourceManager.GetString("SettingsButtonWidget");
            }
        }
        
        /// <summary>
        /// The property only returns text. It does not check network state, so showing the text
        /// when it applies is up to the caller.
        /// </summary>
        public static string SettingsFeedbackRequiresInternet {
            get {
                return ResourceManager.GetString("SettingsFeedbackRequiresInternet");
            }
        }
        
        public static string SettingsTitle {
            get {
                return ResourceManager.GetString("SettingsTitle");
            }
        }
        
        /// <summary>
        /// The SetupBluetoothPairing keys cover body, searching, failure, header, action and
        /// outcome texts. Each read is a separate lookup with no shared progress state.
        /// </summary>
        public static string SetupBluetoothPairingBody {
            get {
                return ResourceManager.GetString("SetupBluetoothPairingBody");
            }
        }
        
        public static string SetupBluetoothPairingBodySearching {
            get {
                return ResourceManager.GetString("SetupBluetoothPairingBodySearching");
            }
        }
        
        public static string SetupBluetoothPairingFailed {
            get {
                return ResourceManager.GetString("SetupBluetoothPairingFailed");
            }
        }
        
        public static string SetupBluetoothPairingHeader {
            get {
                return ResourceManager.GetString("SetupBluetoothPairingHeader");
            }
        }
        
        /// <summary>
        /// The NotNow and Settings action labels are separate keys, so either can be relabelled in
        /// the resources without touching the other.
        /// </summary>
        public static string SetupBluetoothPairingSetupNotNow {
            get {
                return ResourceManager.GetString("SetupBluetoothPairingSetupNotNow");
            }
        }
        
        public static string SetupBluetoothPairingSetupSettings {
            get {
                return ResourceManager.GetString("SetupBluetoothPairingSetupSettings");
            }
        }
        
        public static string SetupBluetoothPairingSetupWiredWarning {
            get {
                return ResourceManager.GetString("SetupBluetoothPairingSetupWiredWarning");
            }
        }
        
        /// <summary>
        /// Success and Failed are independent entries. The getter does not judge which outcome
        /// happened.
        /// </summary>
        public static string SetupBluetoothPairingSuccess {
            get {
                return ResourceManager.GetString("SetupBluetoothPairingSuccess");
            }
        }
        
        public static string SetupListeningPosition {
            get {
                return ResourceManager.GetString("SetupListeningPosition");
            }
        }
        
        /// <summary>
        /// The text is returned unchanged. Any product or service named in it comes from the
        /// resource entry, not from this code.
        /// </summary>
        public static string SetupLookingForProductSetupByGoogleHome {
            get {
                return ResourceManager.GetString("SetupLookingForProductSetupByGoogleHome");
            }
        }
        
        public static string SetupNow {
            get {
                return ResourceManager.GetString("SetupNow");
            }
        }
        
        /// <summary>
        /// The SetupProductFlow keys supply step texts such as downloading, new update and
        /// rebooting. Their display order is driven by the caller.
        /// </summary>
        public static string SetupProductFlowButtonNext {
            get {
                return ResourceManager.GetString("SetupProductFlowButtonNext");
            }
        }
        
        public static string SetupProductFlowDownloading {
            get {
                return ResourceManager.GetString("SetupProductFlowDownloading");
            }
        }
        
        public static string SetupProductFlowHeaderLabel {
            get {
                return ResourceManager.GetString("SetupProductFlowHeaderLabel");
            }
        }
        
        public static string SetupProductFlowNewUpdate {
            get {
                return ResourceManager.GetString("SetupProductFlowNewUpdate");
            }
        }
        
        public static string SetupProductFlowRebooting {
            get {
                return ResourceManager.GetString("SetupProductFlowRebooting");
            }
        }
        
        /// <summary>
        /// The SetupProductOnRemote keys split one screen into title, body, link, progress,
        /// warning, help, error and empty-list texts, each with its own lookup.
        /// </summary>
        public static string SetupProductOnRemoteBodyLabel {
            get {
                return ResourceManager.GetString("SetupProductOnRemoteBodyLabel");
            }
        }
        
        public static string SetupProductOnRemoteErrorBody {
            get {
                return ResourceManager.GetString("SetupProductOnRemoteErrorBody");
            }
        }
        
        public static string SetupProductOnRemoteErrorTitle {
            get {
                return ResourceManager.GetString("SetupProductOnRemoteErrorTitle");
            }
        }
        
        public static string SetupProductOnRemoteLinkLabel {
            get {
                return ResourceManager.GetString("SetupProductOnRemoteLinkLabel");
            }
        }
        
        /// <summary>
        /// The empty-list text is a separate entry. The getter does not inspect any product list.
        /// </summary>
        public static string SetupProductOnRemoteNoProductsLabel {
            get {
                return ResourceManager.GetString("SetupProductOnRemoteNoProductsLabel");
            }
        }
        
        public static string SetupProductOnRemoteProgressLabel {
            get {
                return ResourceManager.GetString("SetupProductOnRemoteProgressLabel");
            }
        }
        
        public static string SetupProductOnRemoteTitleLabel {
            get {
                return ResourceManager.GetString("SetupProductOnRemoteTitleLabel");
            }
        }
        
        public static string SetupProductOnRemoteTvHelpLabel {
            get {
                return ResourceManager.GetString("SetupProductOnRemoteTvHelpLabel");
            }
        }
        
        public static string SetupProductOnRemoteWarningLabel {
            get {
                return ResourceManager.GetString("SetupProductOnRemoteWarningLabel");
            }
        }
        
        /// <summary>
        /// The SetupSecondSpeaker Header, Body and ButtonText are three lookups. Reading the header
        /// does not preload the others.
        /// </summary>
        public static string SetupSecondSpeakerBody {
            get {
                return ResourceManager.GetString("SetupSecondSpeakerBody");
            }
        }
        
        public static string SetupSecondSpeakerButtonText {
            get {
                return ResourceManager.GetString("SetupSecondSpeakerButtonText");
            }
        }
        
        public static string SetupSecondSpeakerHeader {
            get {
                return ResourceManager.GetString("SetupSecondSpeakerHeader");
            }
        }
        
        public static string SetupUpShape {
            get {
                return ResourceManager.GetString("SetupUpShape");
            }
        }
        
        /// <summary>
        /// The AlreadyConfigured keys supply a question, a title and two answer labels. Which
        /// answer the user picked is handled outside this getter.
        /// </summary>
        public static string ShapeConfigurationAlreadyConfiguredQuestion {
            get {
                return ResourceManager.GetString("ShapeConfigurationAlreadyConfiguredQuestion");
            }
        }
        
        public static string ShapeConfigurationAlreadyConfiguredReconfigure {
            get {
                return ResourceManager.GetString("ShapeConfigurationAlreadyConfiguredReconfigure");
            }
        }
        
        public static string ShapeConfigurationAlreadyConfiguredSkip {
            get {
                return ResourceManager.GetString("ShapeConfigurationAlreadyConfiguredSkip");
            }
        }
        
        public static string ShapeConfigurationAlreadyConfiguredTitle {
            get {
                return ResourceManager.GetString("ShapeConfigurationAlreadyConfiguredTitle");
            }
        }
        
        public static string ShapeConfigurationCompleted {
            get {
                return ResourceManager.GetString("ShapeConfigurationCompleted");
            }
        }
        
        /// <summary>
        /// The ContactingCloud text only describes progress. Reading the property starts no cloud
        /// call.
        /// </summary>
        public static string ShapeConfigurationContactingCloud {
            get {
                return ResourceManager.GetString("ShapeConfigurationContactingCloud");
            }
        }
        
        public static string ShapeConfigurationCouldNotFindDesignById {
            get {
                return ResourceManager.GetString("ShapeConfigurationCouldNotFindDesignById");
            }
        }
        
        public static string ShapeConfigurationCouldNotUseConfiguration {
            get {
                return ResourceManager.GetString("ShapeConfigurationCouldNotUseConfiguration");
            }
        }
        
        /// <summary>
        /// The diagnostics question and its Yes and No labels are independent keys. The getters
        /// return text only and collect no answers.
        /// </summary>
        public static string ShapeConfigurationDiagnosticsDidYouHearSound {
            get {
                return ResourceManager.GetString("ShapeConfigurationDiagnosticsDidYouHearSound");
            }
        }
        
        public static string ShapeConfigurationDiagnosticsNotAllSpeakersConfirmed {
            get {
                return ResourceManager.GetString("ShapeConfigurationDiagnosticsNotAllSpeakersConfirmed");
            }
        }
        
        public static string ShapeConfigurationDiagnosticsQuestionNo {
            get {
                return ResourceManager.GetString("ShapeConfigurationDiagnosticsQuestionNo");
            }
        }
        
        public static string ShapeConfigurationDiagnosticsQuestionYes {
            get {
                return ResourceManager.GetString("ShapeConfigurationDiagnosticsQuestionYes");
            }
        }
        
        /// <summary>
        /// The Info keys label individual fields in a configuration view. The field values
        /// themselves are supplied by the caller.
        /// </summary>
        public static string ShapeConfigurationInfoA2BStatus {
            get {
                return ResourceManager.GetString("ShapeConfigurationInfoA2BStatus");
            }
        }
        
        public static string ShapeConfigurationInfoDesignId {
            get {
                return ResourceManager.GetString("ShapeConfigurationInfoDesignId");
            }
        }
        
        public static string ShapeConfigurationInfoErrorMessage {
            get {
                return ResourceManager.GetString("ShapeConfigurationInfoErrorMessage");
            }
        }
        
        public static string ShapeConfigurationInfoName {
            get {
                return ResourceManager.GetString("ShapeConfigurationInfoName");
            }
        }
        
        public static string ShapeConfigurationInfoNumberOfAmplifiers {
            get {
                return ResourceManager.GetString("ShapeConfigurationInfoNumberOfAmplifiers");
            }
        }
        
        public static string ShapeConfigurationInfoStatus {
            get {
                return ResourceManager.GetString("ShapeConfigurationInfoStatus");
            }
        }
        
        public static string ShapeConfigurationInfoTitle {
            get {
                return ResourceManager.GetString("ShapeConfigurationInfoTitle");
            }
        }
        
        public static string ShapeConfigurationLoadedConfirmation {
            get {
                return ResourceManager.GetString("ShapeConfigurationLoadedConfirmation");
            }
        }
        
        public static string ShapeConfigurationMismatch {
            get {
                return ResourceManager.GetString("ShapeConfigurationMismatch");
            }
        }
        
        public static string ShapeConfigurationMismatchError {
            get {
                return ResourceManager.GetString("ShapeConfigurationMismatchError");
            }
        }
        
        public static string ShapeConfigurationNotFound {
            get {
                return ResourceManager.GetString("ShapeConfigurationNotFound");
            }
        }
        
        public static string ShapeConfigurationProductNotConnectedToCloud {
            get {
                return ResourceManager.GetString("ShapeConfigurationProductNotConnectedToCloud");
            }
        }
        
        public static string ShapeConfigurationSetupAlreadyInProgress {
            get {
                return ResourceManager.GetString("ShapeConfigurationSetupAlreadyInProgress");
            }
        }
        
        /// <summary>
        /// The Status keys, ConfigurationInProgress through UpdatingFirmware, are separate entries.
        /// Mapping a status value to one of them is the caller's job, because no getter contains a
        /// mapping.
        /// </summary>
        public static string ShapeConfigurationStatusConfigurationInProgress {
            get {
                return ResourceManager.GetString("ShapeConfigurationStatusConfigurationInProgress");
            }
        }
        
        public static string ShapeConfigurationStatusConfigured {
            get {
                return ResourceManager.GetString("ShapeConfigurationStatusConfigured");
            }
        }
        
        public static string ShapeConfigurationStatusError {
            get {
                return ResourceManager.GetString("ShapeConfigurationStatusError");
            }
        }
        
        public static string ShapeConfigurationStatusNotConfigured {
            get {
                return ResourceManager.GetString("ShapeConfigurationStatusNotConfigured");
            }
        }
        
        /// <summary>
        /// The Unknown status text is just another entry. The getter offers no default for statuses
        /// without a key.
        /// </summary>
        public static string ShapeConfigurationStatusUnknown {
            get {
                return ResourceManager.GetString("ShapeConfigurationStatusUnknown");
            }
        }
        
        public static string ShapeConfigurationStatusUpdatingFirmware {
            get {
                return ResourceManager.GetString("ShapeConfigurationStatusUpdatingFirmware");
            }
        }
        
        /// <summary>
        /// The text is static. Any timing that decides when "taking too long" applies lives outside
        /// this property.
        /// </summary>
        public static string ShapeConfigurationTakingTooLong {
            get {
                return ResourceManager.GetString("ShapeConfigurationTakingTooLong");
            }
        }
        
        public static string ShapeConfigurationUnknownError {
            get {
                return ResourceManager.GetString("ShapeConfigurationUnknownError");
            }
        }
        
        public static string ShapeConfigurationWaitingForConfiguration {
            get {
                return ResourceManager.GetString("ShapeConfigurationWaitingForConfiguration");
            }
        }
        
        /// <summary>
        /// The confirmation Cancel and Confirm labels and the title are looked up separately.
        /// </summary>
        public static string ShapeConfirmationCancelButtonContent {
            get {
                return ResourceManager.GetString("ShapeConfirmationCancelButtonContent");
            }
        }
        
        public static string ShapeConfirmationConfirmButtonContent {
            get {
                return ResourceManager.GetString("ShapeConfirmationConfirmButtonContent");
            }
        }
        
        public static string ShapeConfirmationTitle {
            get {
                return ResourceManager.GetString("ShapeConfirmationTitle");
            }
        }
        
        /// <summary>
        /// The ShapeDiagnostics keys supply header, introduction, start and complete texts. The
        /// getters hold no record of progress through them.
        /// </summary>
        public static string ShapeDiagnosticsComplete {
            get {
                return ResourceManager.GetString("ShapeDiagnosticsComplete");
            }
        }
        
        public static string ShapeDiagnosticsHeader {
            get {
                return ResourceManager.GetString("ShapeDiagnosticsHeader");
            }
        }
        
        public static string ShapeDiagnosticsIntroduction {
            get {
                return ResourceManager.GetString("ShapeDiagnosticsIntroduction");
            }
        }
        
        public static string ShapeDiagnosticsStart {
            get {
                return ResourceManager.GetString("ShapeDiagnosticsStart");
            }
        }
        
        /// <summary>
        /// The ShapeFindDesign keys cover header, input label, instructions and placeholder. Input
        /// handling is outside these getters.
        /// </summary>
        public static string ShapeFindDesignHeader {
            get {
                return ResourceManager.GetString("ShapeFindDesignHeader");
            }
        }
        
        public static string ShapeFindDesignInputLabel {
            get {
                return ResourceManager.GetString("ShapeFindDesignInputLabel");
            }
        }
        
        public static string ShapeFindDesignInstructions {
            get {
                return ResourceManager.GetString("ShapeFindDesignInstructions");
            }
        }
        
        public static string ShapeFindDesignPlaceholderText {
            get {
                return ResourceManager.GetString("ShapeFindDesignPlaceholderText");
            }
        }
        
        public static string ShapeInfoLoadDesignId {
            get {
                return ResourceManager.GetString("ShapeInfoLoadDesignId");
            }
        }
        
        public static string ShapeLoadedDone {
            get {
                return ResourceManager.GetString("ShapeLoadedDone");
            }
        }
        
        /// <summary>
        /// The no-selection text is returned unconditionally. The getter does not check whether a
        /// design is selected.
        /// </summary>
        public static string ShapeSelectionNoDesignSelected {
            get {
                return ResourceManager.GetString("ShapeSelectionNoDesignSelected");
            }
        }
        
        /// <summary>
        /// The Shortcut keys are independent entries read through the same ResourceManager call.
        /// </summary>
        public static string ShortcutAllStandby {
            get {
                return ResourceManager.GetString("ShortcutAllStandby");
            }
        }
        
        public static string ShortcutStartSetupDetails {
            get {
                return ResourceManager.GetString("ShortcutStartSetupDetails");
            }
        }
        
        public static string ShortcutStartSetupHeader {
            get {
                return ResourceManager.GetString("ShortcutStartSetupHeader");
            }
        }
        
        public static string ShowMoreOptions {
            get {
                return ResourceManager.GetString("ShowMoreOptions");
            }
        }
        
        public static string SignalInfoBody {
            get {
                return ResourceManager.GetString("SignalInfoBody");
            }
        }
        
        /// <summary>
        /// The SignIn keys cover labels, buttons and several error texts. The getters never see
        /// credentials or results, so picking the right error text is the caller's job.
        /// </summary>
        public static string SignInAutomaticallySignedOut {
            get {
                return ResourceManager.GetString("SignInAutomaticallySignedOut");
            }
        }
        
        public static string SignInButtonResetPassword {
            get {
                return ResourceManager.GetString("SignInButtonResetPassword");
            }
        }
        
        public static string SignInButtonSignIn {
            get {
                return ResourceManager.GetString("SignInButtonSignIn");
            }
        }
        
        public static string SignInErrorHeader {
            get {
                return ResourceManager.GetString("SignInErrorHeader");
            }
        }
        
        /// <summary>
        /// Each error case has its own key: LockedOut, ErrorMessage, NoNetwork and UnknownError.
        /// None of them stands in for another.
        /// </summary>
        public static string SignInErrorLockedOut {
            get {
                return ResourceManager.GetString("SignInErrorLockedOut");
            }
        }
        
        public static string SignInErrorMessage {
            get {
                return ResourceManager.GetString("SignInErrorMessage");
            }
        }
        
        public static string SignInLabelHeader {
            get {
                return ResourceManager.GetString("SignInLabelHeader");
            }
        }
        
        public static string SignInLabelPassword {
            get {
                return ResourceManager.GetString("SignInLabelPassword");
            }
        }
        
        public static string SignInLabelUserName {
            get {
                return ResourceManager.GetString("SignInLabelUserName");
            }
        }
        
        public static string SignInNoNetwork {
            get {
                return ResourceManager.GetString("SignInNoNetwork");
            }
        }
        
        public static string SignInUnknownError {
            get {
                return ResourceManager.GetString("SignInUnknownError");
            }
        }
        
        /// <summary>
        /// The SkipRoomSense warning comes as Title and Body entries, read separately like the
        /// other pairs.
        /// </summary>
        public static string SkipRoomSenseWarningBody {
            get {
                return ResourceManager.GetString("SkipRoomSenseWarningBody");
            }
        }
        
        public static string SkipRoomSenseWarningTitle {
            get {
                return ResourceManager.GetString("SkipRoomSenseWarningTitle");
            }
        }
        
        /// <summary>
        /// The Software keys supply titles, labels and messages about updates. Reading them changes
        /// no update setting.
        /// </summary>
        public static string SoftwareAutomaticUpdates {
            get {
                return ResourceManager.GetString("SoftwareAutomaticUpdates");
            }
        }
        
        public static string SoftwareAutomaticUpdatesInfo {
            get {
                return ResourceManager.GetString("SoftwareAutomaticUpdatesInfo");
            }
        }
        
        public static string SoftwareEarlierReleases {
            get {
                return ResourceManager.GetString("SoftwareEarlierReleases");
            }
        }
        
        /// <summary>
        /// The failure text is read on demand. The getter does not attempt the change it describes.
        /// </summary>
        public static string SoftwareFailedToChangeAutomaticUpdateState {
            get {
                return ResourceManager.GetString("SoftwareFailedToChangeAutomaticUpdateState");
            }
        }
        
        public static string SoftwareInstallNow {
            get {
                return ResourceManager.GetString("SoftwareInstallNow");
            }
        }
        
        public static string SoftwareNoEarlierReleases {
            get {
                return ResourceManager.GetString("SoftwareNoEarlierReleases");
            }
        }
        
        public static string SoftwareReleased {
            get {
                return ResourceManager.GetString("SoftwareReleased");
            }
        }
        
        public static string SoftwareTitle {
            get {
                return ResourceManager.GetString("SoftwareTitle");
            }
        }
        
        public static string SoftwareUpdate {
            get {
                return ResourceManager.GetString("SoftwareUpdate");
            }
        }
        
        /// <summary>
        /// The XXX in the name is simply part of the key. The getter substitutes no number, so any
        /// count shown with this text is added by the caller.
        /// </summary>
        public static string SoftwareUpdateAboutXXXMinutesReamainingDotDotDot {
            get {
                return ResourceManager.GetString("SoftwareUpdateAboutXXXMinutesReamainingDotDotDot");
            }
        }
        
        public static string SoftwareUpdateAvailable {
            get {
                return ResourceManager.GetString("SoftwareUpdateAvailable");
            }
        }
        
        public static string SoftwareUpdateAvailableLabel {
            get {
                return ResourceManager.GetString("SoftwareUpdateAvailableLabel");
            }
        }
        
        public static string SoftwareUpdateCannotReachCase {
            get {
                return ResourceManager.GetString("SoftwareUpdateCannotReachCase");
            }
        }
        
        public static string SoftwareUpdateCannotReachCaseInstructions {
            get {
                return ResourceManager.GetString("SoftwareUpdateCannotReachCaseInstructions");
            }
        }
        
        public static string SoftwareUpdateCaseBatteryLow {
            get {
                return ResourceManager.GetString("SoftwareUpdateCaseBatteryLow");
            }
        }
        
        /// <summary>
        /// The key is passed exactly as written, including the Fota segment. The getter does not
        /// interpret it.
        /// </summary>
        public static string SoftwareUpdateCaseContinueUpdateFromFotaMode {
            get {
                return ResourceManager.GetString("SoftwareUpdateCaseContinueUpdateFromFotaMode");
            }
        }
        
        /// <summary>
        /// The OneOutOfTwo and TwoOutOfTwo texts are separate keys. The getter does not track which
        /// stage is current.
        /// </summary>
        public static string SoftwareUpdateCasePreparingUpdateOneOutOfTwo {
            get {
                return ResourceManager.GetString("SoftwareUpdateCasePreparingUpdateOneOutOfTwo");
            }
        }
        
        public static string SoftwareUpdateCasePreparingUpdateTwoOutOfTwo {
            get {
                return ResourceManager.GetString("SoftwareUpdateCasePreparingUpdateTwoOutOfTwo");
            }
        }
        
        public static string SoftwareUpdateConnectingToCase {
            get {
                return ResourceManager.GetString("SoftwareUpdateConnectingToCase");
            }
        }
        
        /// <summary>
        /// The getter inserts no percentage. The returned text holds only what the resource entry
        /// contains.
        /// </summary>
        public static string SoftwareUpdateCurrentlyAtXXXProcentagesOfTheUpdate {
            get {
                return ResourceManager.GetString("SoftwareUpdateCurrentlyAtXXXProcentagesOfTheUpdate");
            }
        }
        
        public static string SoftwareUpdateCurrentVersionLabel {
            get {
                return ResourceManager.GetString("SoftwareUpdateCurrentVersionLabel");
            }
        }
        
        /// <summary>
        /// The DownloadingProgress and InstallingProgress texts are independent entries, each
        /// fetched fresh whenever its property is read.
        /// </summary>
        public static string SoftwareUpdateDownloadingProgress {
            get {
                return ResourceManager.GetString("SoftwareUpdateDownloadingProgress");
            }
        }
        
        public static string SoftwareUpdateDownloadingUpdate {
            get {
                return ResourceManager.GetString("SoftwareUpdateDownloadingUpdate");
            }
        }
        
        public static string SoftwareUpdateInCallErrorDescription {
            get {
                return ResourceManager.GetString("SoftwareUpdateInCallErrorDescription");
            }
        }
        
        /// <summary>
        /// This getter behaves like all the others in this file: a single GetString call with a
        /// literal equal to the property name, and its result returned unchanged.
        /// </summary>
        public static string SoftwareUpdateInstallingProgress {
            get {
                return ResourceManager.GetString("SoftwareUpdateInstallingProgress");
            }
        }
    }
}
