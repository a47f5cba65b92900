/*
 * Builds one fixed capability profile per product model as a Capabilities object made of six
 * section objects, each filled through an object initializer, so any setting a profile leaves out
 * keeps its section class default. Plain flags are settled when a profile is read. Lambda-valued
 * settings are firmware gates that callers run later, passing either a Version or an info object
 * whose ProductSoftwareVersion() result the lambda compares. Every gate relies on System.Version
 * ordering, where an unset build or revision counts as -1, so the two-part 2.0 sorts below 2.0.0.
 * The lambdas read the class's static fields at call time, and two profiles come from
 * ProductCapabilities types instead of inline initializers.
 */
using System;
using System.Collections.Generic;
using OneApp.Core.Models.Product.Configurations;

namespace OneApp.Core.Models.Product.Capability
{
    /// <summary>
    /// Holds the six capability sections of one product model, with one static factory property per
    /// model. Every factory property uses =&gt;, so each read builds a new Capabilities with new
    /// section objects. Two reads of the same profile are therefore different references, and a
    /// change made to one instance's section does not reach the next read. Reading a profile
    /// repeatedly, for example inside a loop, allocates a full set of objects each time.
    /// </summary>
    public class Capabilities
    {
        private static readonly Version _defaultMozartSupportsTidalVersion = new Version(3, 4, 2, 0);

        /// <summary>
        /// Seven ProductSoftware values in one static list for the whole class. readonly fixes only
        /// the field's reference, and the List itself stays mutable, so an Add or Remove made
        /// through this field is seen by every later reader. It includes the Mozart and Zenith
        /// values but neither VideoEngine value, and those two sit in the separate TV list below.
        /// </summary>
        private static readonly List<ProductSoftware> _supportShowFoundInHome = new List<ProductSoftware>
        {
            ProductSoftware.DRATEDEX_II,
            ProductSoftware.DRATEDEX_II_Stage,
            ProductSoftware.BluetoothSpeaker,
            ProductSoftware.BluetoothHeadphone,
            ProductSoftware.Mozart,
            ProductSoftware.Baldwin,
            ProductSoftware.Zenith
        };

        /// <summary>
        /// Read by the TVsDoNotSupportSoftwareUpdateFromTheApp predicate in VideoEngine1 and
        /// VideoEngine3 through a linear Contains. The lambdas read this static list on every call
        /// rather than copying it. An entry added or removed at run time therefore changes the
        /// answer for every instance built from those profiles, including instances created
        /// earlier.
        /// </summary>
        private static readonly List<ProductSoftware> _TVPlatformsWithNoSoftwareUpdateSupportFromApp = new List<ProductSoftware>
        {
            ProductSoftware.VideoEngine1,
            ProductSoftware.VideoEngine3
        };

        /// <summary>
        /// Stores the six sections exactly as passed, with no null check and no copy. Each inline
        /// profile below passes sections it has just constructed, so no two inline profiles share a
        /// section object. The parameter order (sound, setup, type, bnr, link, portable) differs
        /// from the order of the properties at the end of the class. Keep that in mind when adding
        /// a section, because the arguments are positional.
        /// </summary>
        public Capabilities(
            SoundCapabilities soundCapabilities,
            SetupCapabilities setupCapabilities,
            TypeCapabilities typeCapabilities,
            BnrCapabilities bnrCapabilities,
            DranoLorCapabilities dranoLorCapabilities,
            PortableAudioCapabilities portableAudioCapabilities)
        {
            // The assignments follow their own order, unrelated to the parameter order. None of
            // them depends on another, so the order has no effect. Each parameter has a distinct
            // section type, so two arguments passed in swapped positions fail to compile instead
            // of being stored under the wrong property.
            BnrCapabilities = bnrCapabilities;
            // Link section, which holds the streaming-service flags and the IsContentAware gate.
            // Legacy, the four ZaldeLio profiles, T38, TelveRoEarset and Unknown set
            // IsContentAware to a lambda that is false for every firmware. Most Mozart profiles
            // gate it at 1.7, DH2 and DH2PS at 1.1, and TelveRoH9i at 5.0.
            DranoLorCapabilities = dranoLorCapabilities;
            // Sound section. Profiles that pass new SoundCapabilities() with no initializer, such
            // as Unknown, Legacy, VideoEngine3 and most portable profiles, leave every sound
            // setting at its class default.
            SoundCapabilities = soundCapabilities;
            // Setup section. SupportsRoomCompensation is a RoomCompensationType rather than a
            // flag, and the profiles here use the Supported, NotInSetup and NotSupported values.
            // CA44 and Harmony2ndGen pair NotSupported with SupportsListeningPositionMicrophone.
            SetupCapabilities = setupCapabilities;
            // Type section. It carries family markers such as IsTvProduct, SupportsMozart,
            // SupportsBaldwin, SupportsZenith and IsZaldeLioProduct, and each inline profile here
            // sets at most one of them.
            TypeCapabilities = typeCapabilities;
            // Portable section. The inline profiles identify the model here through PlayType or
            // BaldwinType, never both, and the Mozart, TV and Lab profiles set neither.
            PortableAudioCapabilities = portableAudioCapabilities;
        }

        /// <summary>
        /// The item-number dictionary uses a collection initializer, which calls Add for each
        /// entry. A repeated key would throw ArgumentException each time this property is read, not
        /// once at startup. Its three entries are the same as JalnoroStage's, but here
        /// RequireItemNumberCheck is false. The TV flags mark it as unreleased with speaker groups
        /// off.
        /// </summary>
        public static Capabilities BeovisionContour => new Capabilities(
            new SoundCapabilities
            {
                HasListeningModesAdvancedOnProduct = true,
                SupportsSoundAdjustment = true,
                SupportsLoudness = true,
                SupportsSoundDspFilter = true,
                SupportsSoundSettings = true,
                SupportsToneTouchPinch = false
            },
            new SetupCapabilities
            {
                SupportsColorPicker = true,
                SupportsSetFTSFlag = true,
                ItemNumberCapabilities = new ItemNumberCapabilities
                {
                    RequireItemNumberCheck = false,
                    ItemNumbers = new Dictionary<string, string>
                    {
                        { "4541", "1200571" },
                        { "4543", "1200572" },
                        { "4544", "1200573" }
                    }
                },
                SupportsTVSourceConfig = true
            },
            new TypeCapabilities
            {
                IsTvProduct = true, SupportsDiagnosticsScanning = true, ProductNotReleased = true, SupportsTroubleShooting = true, TVSupportsSpeakerGroup = false
            },
            new BnrCapabilities
            {
                SupportsCloudConnection = true,
                SupportsTouchToJoin = true,
                SupportsRemoteControls = true,
                SupportsSoundInfo = true,
                SupportsSourceEditing = true,
                SupportsEssenceRemote = false,
                ShouldAssignServiceCredentials = true,
                BnrSupportsAssigningRegion = true,
            },
            new DranoLorCapabilities(),
            new PortableAudioCapabilities());

        /// <summary>
        /// Uses the same item numbers as BeovisionContour, but with the check required. It is not
        /// flagged as a TV. It adds the hardware setup light, speaker-position setup and LG
        /// integration, and leaves IsTvProduct unset.
        /// </summary>
        public static Capabilities JalnoroStage => new Capabilities(
            new SoundCapabilities
            {
                HasListeningModesAdvancedOnProduct = true,
                SupportsSoundAdjustment = true,
                SupportsLoudness = true,
                SupportsSoundDspFilter = true,
                SupportsSoundSettings = true,
                SupportsToneTouchPinch = false
            },
            new SetupCapabilities
            {
                SupportsHardwareSetupLight = true,
                SupportsColorPicker = true,
                SupportsSetFTSFlag = true,
                ItemNumberCapabilities = new ItemNumberCapabilities
                {
                    RequireItemNumberCheck = true,
                    ItemNumbers = new Dictionary<string, string>
                    {
                        { "4541", "1200571" },
                        { "4543", "1200572" },
                        { "4544", "1200573" }
                    }
                },
                SupportsBnrSpeakerPositionSetup = true,
                SupportsTVSourceConfig = true
            },
            new TypeCapabilities { SupportsDiagnosticsScanning = true, SupportsTroubleShooting = true },
            new BnrCapabilities
            {
                SupportsCloudConnection = true,
                SupportsTouchToJoin = true,
                SupportsRemoteControls = true,
                SupportsSoundInfo = true,
                SupportsSourceEditing = true,
                SupportsLGIntegration = true,
                SupportsEssenceRemote = false,
                ShouldAssignServiceCredentials = true,
                BnrSupportsAssigningRegion = true,
            },
            new DranoLorCapabilities(),
            new PortableAudioCapabilities());

        /// <summary>
        /// Speaker-position setup is the only setup flag set. This profile has no setup light, no
        /// color picker and neither re-setup path, unlike the Play A6/A9 and Sound 1/2 profiles.
        /// </summary>
        public static Capabilities JalnoRo35 => new Capabilities(
            new SoundCapabilities
            {
                SupportsSoundAdjustment = true, SupportsLoudness = true, SupportsSoundDspFilter = true, SupportsSoundSettings = true
            },
            new SetupCapabilities { SupportsBnrSpeakerPositionSetup = true },
            new TypeCapabilities { SupportsDiagnosticsScanning = true, SupportsTroubleShooting = true },
            new BnrCapabilities
            {
                SupportsCloudConnection = true,
                SupportsTouchToJoin = true,
                SupportsRemoteControls = true,
                ShouldAssignServiceCredentials = true,
                BnrSupportsAssigningRegion = true,
            },
            new DranoLorCapabilities(),
            new PortableAudioCapabilities());

        /// <summary>
        /// Cast, app software update, standby, standby-all, service credentials, region assignment
        /// and terms updates are all off. It sets the legacy source representation, charset removal
        /// and multi-line notification flags, which EssenceMk2 does not. Sound settings take their
        /// class defaults, and Deezer is off.
        /// </summary>
        public static Capabilities JalnoRoEssenceMk1 => new Capabilities(
            new SoundCapabilities(),
            new SetupCapabilities
            {
                SupportsCast = false,
                SupportsSoftwareUpdateFromApp = false,
                SupportsHardwareSetupLight = true
            },
            new TypeCapabilities
            {
                IsEssenceMarkOne = true,
                HideWhenSlaveInIntegratedSetup = true
            },
            new BnrCapabilities
            {
                RemoveCharSetFromContentTypeInBnr = true,
                ShouldAssignServiceCredentials = false,
                BnrSupportsAssigningRegion = false,
                SupportsStandby = false,
                SupportsStandbyAll = false,
                BnrNotificationsOnMultipleLines = true,
                BnrUsesLegacySourceRepresentation = true,
                SupportsRemoteControls = true,
                ShouldUpdateTermsAndConditions = false
            },
            new DranoLorCapabilities { SupportsDeezer = false },
            new PortableAudioCapabilities());

        /// <summary>
        /// Unlike Mk1, cloud connection, touch-to-join, credentials and region assignment are on,
        /// and the legacy Bnr flags are not set. Both Essence profiles set
        /// HideWhenSlaveInIntegratedSetup.
        /// </summary>
        public static Capabilities JalnoRoEssenceMk2 => new Capabilities(
            new SoundCapabilities { SupportsSoundAdjustment = true, SupportsLoudness = true, SupportsSoundSettings = true },
            new SetupCapabilities
            {
                SupportsHardwareSetupLight = true
            },
            new TypeCapabilities { HideWhenSlaveInIntegratedSetup = true, SupportsDiagnosticsScanning = true, SupportsTroubleShooting = true },
            new BnrCapabilities
            {
                SupportsCloudConnection = true,
                SupportsTouchToJoin = true,
                SupportsRemoteControls = true,
                ShouldAssignServiceCredentials = true,
                BnrSupportsAssigningRegion = true,
            },
            new DranoLorCapabilities(),
            new PortableAudioCapabilities());

        /// <summary>
        /// DSP filter, speaker-position setup and both re-setup paths are on. A6, A9Mk2, A9Mk27,
        /// Sound1 and Sound1Mk2 are set identically, so a change meant for all of them has to be
        /// repeated in each.
        /// </summary>
        public static Capabilities TelveRoA6 => new Capabilities(
            new SoundCapabilities
            {
                SupportsSoundAdjustment = true, SupportsLoudness = true, SupportsSoundDspFilter = true, SupportsSoundSettings = true
            },
            new SetupCapabilities
            {
                SupportsHardwareSetupLight = true,
                SupportsColorPicker = true,
                SupportReSetupCAProductFromProductControl = true,
                SupportReSetupFromNotification = true,
                SupportsBnrSpeakerPositionSetup = true
            },
            new TypeCapabilities { SupportsDiagnosticsScanning = true, SupportsTroubleShooting = true },
            new BnrCapabilities
            {
                SupportsCloudConnection = true,
                SupportsTouchToJoin = true,
                SupportsRemoteControls = true,
                ShouldAssignServiceCredentials = true,
                BnrSupportsAssigningRegion = true,
            },
            new DranoLorCapabilities(),
            new PortableAudioCapabilities());

        /// <summary>
        /// Same settings as TelveRoA6.
        /// </summary>
        public static Capabilities TelveRoA9Mk2 => new Capabilities(
            new SoundCapabilities
            {
                SupportsSoundAdjustment = true, SupportsLoudness = true, SupportsSoundDspFilter = true, SupportsSoundSettings = true
            },
            new SetupCapabilities
            {
                SupportsHardwareSetupLight = true,
                SupportsColorPicker = true,
                SupportReSetupCAProductFromProductControl = true,
                SupportReSetupFromNotification = true,
                SupportsBnrSpeakerPositionSetup = true
            },
            new TypeCapabilities { SupportsDiagnosticsScanning = true, SupportsTroubleShooting = true },
            new BnrCapabilities
            {
                SupportsCloudConnection = true,
                SupportsTouchToJoin = true,
                SupportsRemoteControls = true,
                ShouldAssignServiceCredentials = true,
                BnrSupportsAssigningRegion = true
            },
            new DranoLorCapabilities(),
            new PortableAudioCapabilities());

        /// <summary>
        /// Same settings as TelveRoA9Mk2.
        /// </summary>
        public static Capabilities TelveRoA9Mk27 => new Capabilities(
            new SoundCapabilities
            {
                SupportsSoundAdjustment = true, SupportsLoudness = true, SupportsSoundDspFilter = true, SupportsSoundSettings = true
            },
            new SetupCapabilities
            {
                SupportsHardwareSetupLight = true,
                SupportsColorPicker = true,
                SupportReSetupCAProductFromProductControl = true,
                SupportReSetupFromNotification = true,
                SupportsBnrSpeakerPositionSetup = true
            },
            new TypeCapabilities { SupportsDiagnosticsScanning = true, SupportsTroubleShooting = true },
            new BnrCapabilities
            {
                SupportsCloudConnection = true,
                SupportsTouchToJoin = true,
                SupportsRemoteControls = true,
                ShouldAssignServiceCredentials = true,
                BnrSupportsAssigningRegion = true
            },
            new DranoLorCapabilities(),
            new PortableAudioCapabilities());

        /// <summary>
        /// Unlike the earlier A9 profiles, room compensation is Supported and neither DSP filter
        /// nor speaker-position setup is set. Spotify Connect is switched off in the link section.
        /// </summary>
        public static Capabilities TelveRoA9Mk3 => new Capabilities(
            new SoundCapabilities { SupportsSoundAdjustment = true, SupportsLoudness = true, SupportsSoundSettings = true },
            new SetupCapabilities
            {
                SupportsHardwareSetupLight = true,
                SupportsColorPicker = true,
                SupportsRoomCompensation = RoomCompensationType.Supported,
                SupportReSetupCAProductFromProductControl = true,
                SupportReSetupFromNotification = true,
            },
            new TypeCapabilities { SupportsTroubleShooting = true, SupportsDiagnosticsScanning = true },
            new BnrCapabilities
            {
                SupportsCloudConnection = true,
                SupportsTouchToJoin = true,
                SupportsRemoteControls = true,
                ShouldAssignServiceCredentials = true,
                BnrSupportsAssigningRegion = true
            },
            new DranoLorCapabilities { SupportsSpotifyConnect = false },
            new PortableAudioCapabilities());

        /// <summary>
        /// TelveRoA9Mk3 with IsGvaProduct added. Every other setting matches.
        /// </summary>
        public static Capabilities TelveRoA9Mk3Gva => new Capabilities(
            new SoundCapabilities { SupportsSoundAdjustment = true, SupportsLoudness = true, SupportsSoundSettings = true },
            new SetupCapabilities
            {
                SupportsHardwareSetupLight = true,
                SupportsColorPicker = true,
                SupportsRoomCompensation = RoomCompensationType.Supported,
                SupportReSetupCAProductFromProductControl = true,
                SupportReSetupFromNotification = true,
            },
            new TypeCapabilities { SupportsTroubleShooting = true, IsGvaProduct = true, SupportsDiagnosticsScanning = true },
            new BnrCapabilities
            {
                SupportsCloudConnection = true,
                SupportsTouchToJoin = true,
                SupportsRemoteControls = true,
                ShouldAssignServiceCredentials = true,
                BnrSupportsAssigningRegion = true
            },
            new DranoLorCapabilities { SupportsSpotifyConnect = false },
            new PortableAudioCapabilities());

        /// <summary>
        /// Same settings as TelveRoA6.
        /// </summary>
        public static Capabilities JalnoRo1 => new Capabilities(
            new SoundCapabilities
            {
                SupportsSoundAdjustment = true, SupportsLoudness = true, SupportsSoundDspFilter = true, SupportsSoundSettings = true
            },
            new SetupCapabilities
            {
                SupportsHardwareSetupLight = true,
                SupportsColorPicker = true,
                SupportReSetupCAProductFromProductControl = true,
                SupportReSetupFromNotification = true,
                SupportsBnrSpeakerPositionSetup = true
            },
            new TypeCapabilities { SupportsTroubleShooting = true, SupportsDiagnosticsScanning = true },
            new BnrCapabilities
            {
                SupportsCloudConnection = true,
                SupportsTouchToJoin = true,
                SupportsRemoteControls = true,
                ShouldAssignServiceCredentials = true,
                BnrSupportsAssigningRegion = true
            },
            new DranoLorCapabilities(),
            new PortableAudioCapabilities());
        
        /// <summary>
        /// Same settings as JalnoRo1.
        /// </summary>
        public static Capabilities JalnoRo1Mk2 => new Capabilities(
            new SoundCapabilities
            {
                SupportsSoundAdjustment = true, SupportsLoudness = true, SupportsSoundDspFilter = true, SupportsSoundSettings = true
            },
            new SetupCapabilities
            {
                SupportsHardwareSetupLight = true,
                SupportsColorPicker = true,
                SupportReSetupCAProductFromProductControl = true,
                SupportReSetupFromNotification = true,
                SupportsBnrSpeakerPositionSetup = true
            },
            new TypeCapabilities { SupportsTroubleShooting = true, SupportsDiagnosticsScanning = true },
            new BnrCapabilities
            {
                SupportsCloudConnection = true,
                SupportsTouchToJoin = true,
                SupportsRemoteControls = true,
                ShouldAssignServiceCredentials = true,
                BnrSupportsAssigningRegion = true
            },
            new DranoLorCapabilities(),
            new PortableAudioCapabilities());

        /// <summary>
        /// JalnoRo1Mk2 with IsGvaProduct added.
        /// </summary>
        public static Capabilities JalnoRo1Mk2Gva => new Capabilities(
            new SoundCapabilities
            {
                SupportsSoundAdjustment = true, SupportsLoudness = true, SupportsSoundDspFilter = true, SupportsSoundSettings = true
            },
            new SetupCapabilities
            {
                SupportsHardwareSetupLight = true,
                SupportsColorPicker = true,
                SupportReSetupCAProductFromProductControl = true,
                SupportReSetupFromNotification = true,
                SupportsBnrSpeakerPositionSetup = true
            },
            new TypeCapabilities { SupportsTroubleShooting = true, IsGvaProduct = true, SupportsDiagnosticsScanning = true },
            new BnrCapabilities
            {
                SupportsCloudConnection = true,
                SupportsTouchToJoin = true,
                SupportsRemoteControls = true,
                ShouldAssignServiceCredentials = true,
                BnrSupportsAssigningRegion = true
            },
            new DranoLorCapabilities(),
            new PortableAudioCapabilities());

        /// <summary>
        /// Adds SupportsToneTouchPinch = false to the TelveRoA6 settings. JalnoRo2Mk2 is
        /// identical.
        /// </summary>
        public static Capabilities JalnoRo2 => new Capabilities(
            new SoundCapabilities
            {
                SupportsSoundAdjustment = true,
                SupportsLoudness = true,
                SupportsSoundDspFilter = true,
                SupportsSoundSettings = true,
                SupportsToneTouchPinch = false
            },
            new SetupCapabilities
            {
                SupportsHardwareSetupLight = true,
                SupportsColorPicker = true,
                SupportReSetupCAProductFromProductControl = true,
                SupportReSetupFromNotification = true,
                SupportsBnrSpeakerPositionSetup = true
            },
            new TypeCapabilities { SupportsTroubleShooting = true, SupportsDiagnosticsScanning = true },
            new BnrCapabilities
            {
                SupportsCloudConnection = true,
                SupportsTouchToJoin = true,
                SupportsRemoteControls = true,
                ShouldAssignServiceCredentials = true,
                BnrSupportsAssigningRegion = true
            },
            new DranoLorCapabilities(),
            new PortableAudioCapabilities());

        /// <summary>
        /// Same settings as JalnoRo2.
        /// </summary>
        public static Capabilities JalnoRo2Mk2 => new Capabilities(
            new SoundCapabilities
            {
                SupportsSoundAdjustment = true,
                SupportsLoudness = true,
                SupportsSoundDspFilter = true,
                SupportsSoundSettings = true,
                SupportsToneTouchPinch = false
            },
            new SetupCapabilities
            {
                SupportsHardwareSetupLight = true,
                SupportsColorPicker = true,
                SupportReSetupCAProductFromProductControl = true,
                SupportReSetupFromNotification = true,
                SupportsBnrSpeakerPositionSetup = true
            },
            new TypeCapabilities { SupportsTroubleShooting = true, SupportsDiagnosticsScanning = true },
            new BnrCapabilities
            {
                SupportsCloudConnection = true,
                SupportsTouchToJoin = true,
                SupportsRemoteControls = true,
                ShouldAssignServiceCredentials = true,
                BnrSupportsAssigningRegion = true
            },
            new DranoLorCapabilities(),
            new PortableAudioCapabilities());

        /// <summary>
        /// JalnoRo2Mk2 with IsGvaProduct added.
        /// </summary>
        public static Capabilities JalnoRo2Mk2Gva => new Capabilities(
            new SoundCapabilities
            {
                SupportsSoundAdjustment = true,
                SupportsLoudness = true,
                SupportsSoundDspFilter = true,
                SupportsSoundSettings = true,
                SupportsToneTouchPinch = false
            },
            new SetupCapabilities
            {
                SupportsHardwareSetupLight = true,
                SupportsColorPicker = true,
                SupportReSetupCAProductFromProductControl = true,
                SupportReSetupFromNotification = true,
                SupportsBnrSpeakerPositionSetup = true
            },
            new TypeCapabilities { SupportsTroubleShooting = true, IsGvaProduct = true, SupportsDiagnosticsScanning = true },
            new BnrCapabilities
            {
                SupportsCloudConnection = true,
                SupportsTouchToJoin = true,
                SupportsRemoteControls = true,
                ShouldAssignServiceCredentials = true,
                BnrSupportsAssigningRegion = true
            },
            new DranoLorCapabilities(),
            new PortableAudioCapabilities());

        /// <summary>
        /// Like TelveRoA6 but without sound adjustment. Loudness and DSP filter remain on.
        /// </summary>
        public static Capabilities TelveRoM5 => new Capabilities(
            new SoundCapabilities { SupportsLoudness = true, SupportsSoundDspFilter = true, SupportsSoundSettings = true },
            new SetupCapabilities
            {
                SupportsHardwareSetupLight = true,
                SupportsColorPicker = true,
                SupportReSetupCAProductFromProductControl = true,
                SupportReSetupFromNotification = true,
                SupportsBnrSpeakerPositionSetup = true
            },
            new TypeCapabilities { SupportsTroubleShooting = true, SupportsDiagnosticsScanning = true },
            new BnrCapabilities
            {
                SupportsCloudConnection = true,
                SupportsTouchToJoin = true,
                SupportsRemoteControls = true,
                ShouldAssignServiceCredentials = true,
                BnrSupportsAssigningRegion = true
            },
            new DranoLorCapabilities(),
            new PortableAudioCapabilities());

        /// <summary>
        /// L/R balance is gated on a three-part version compared part by part. 2.1.48800 and
        /// 2.1.48800.5 pass and 2.1.48799 fails. 2.2 passes even though its build is -1, because
        /// its minor part is already higher. This profile sets SupportsBnrSpeakerPositionSetup to
        /// false explicitly. External speakers are flagged twice, with
        /// CanSetProductImageAsExternalSpeakers in setup and SupportsExternalSpeakers in type, and
        /// these are separate properties.
        /// </summary>
        public static Capabilities JalnoRoCore => new Capabilities(
            new SoundCapabilities
            {
                SupportsSoundAdjustment = true,
                SupportsLoudness = true,
                SupportsSoundSettings = true,
                SupportsLRBalance = v => v >= new Version(2, 1, 48800)
            },
            new SetupCapabilities
            {
                SupportsHardwareSetupLight = true,
                CanSetProductImageAsExternalSpeakers = true,
                SupportsBnrSpeakerPositionSetup = false
            },
            new TypeCapabilities
            {
                SupportsTroubleShooting = true, HideWhenSlaveInIntegratedSetup = true, SupportsDiagnosticsScanning = true, SupportsExternalSpeakers = true
            },
            new BnrCapabilities
            {
                SupportsCloudConnection = true,
                SupportsTouchToJoin = true,
                SupportsRemoteControls = true,
                ShouldAssignServiceCredentials = true,
                BnrSupportsAssigningRegion = true
            },
            new DranoLorCapabilities(),
            new PortableAudioCapabilities());

        /// <summary>
        /// The only profile here that sets SupportsSoundModes. It also turns the hardware setup
        /// light off explicitly.
        /// </summary>
        public static Capabilities JalnoRoShape => new Capabilities(
            new SoundCapabilities
            { 
                SupportsSoundAdjustment = true, SupportsSoundSettings = true, SupportsSoundModes = true, SupportsLoudness = true
            },
            new SetupCapabilities { SupportsHardwareSetupLight = false, SupportsColorPicker = true },
            new TypeCapabilities
            {
                SupportsTroubleShooting = true, SupportsDiagnosticsScanning = true
            },
            new BnrCapabilities
            {
                SupportsCloudConnection = true,
                SupportsTouchToJoin = true,
                SupportsRemoteControls = true,
                ShouldAssignServiceCredentials = true,
                BnrSupportsAssigningRegion = true
            },
            new DranoLorCapabilities(),
            new PortableAudioCapabilities());

        /// <summary>
        /// Loudness is explicitly false and sound adjustment is not set. DSP filter is on and
        /// tone-touch pinch is off.
        /// </summary>
        public static Capabilities TelveRoM3 => new Capabilities(
            new SoundCapabilities
            {
                SupportsLoudness = false,
                SupportsSoundDspFilter = true,
                SupportsSoundSettings = true,
                SupportsToneTouchPinch = false
            },
            new SetupCapabilities
            {
                SupportsHardwareSetupLight = true,
                SupportsColorPicker = true,
                SupportReSetupCAProductFromProductControl = true,
                SupportReSetupFromNotification = true,
                SupportsBnrSpeakerPositionSetup = true
            },
            new TypeCapabilities { SupportsTroubleShooting = true, SupportsDiagnosticsScanning = true },
            new BnrCapabilities
            {
                SupportsCloudConnection = true,
                SupportsTouchToJoin = true,
                SupportsRemoteControls = true,
                ShouldAssignServiceCredentials = true,
                BnrSupportsAssigningRegion = true
            },
            new DranoLorCapabilities(),
            new PortableAudioCapabilities());

        /// <summary>
        /// Sets IsEdgeProduct, the proximity sensor and speaker sensitivity. Sound adjustment is
        /// not set.
        /// </summary>
        public static Capabilities JalnoRoEdge => new Capabilities(
            new SoundCapabilities
            {
                SupportsLoudness = true, SupportsSoundDspFilter = true, SupportsSoundSettings = true, SupportsSpeakerSensitivity = true
            },
            new SetupCapabilities
            {
                SupportsHardwareSetupLight = true,
                SupportsColorPicker = true,
                SupportReSetupCAProductFromProductControl = true,
                SupportReSetupFromNotification = true,
                SupportsBnrSpeakerPositionSetup = true
            },
            new TypeCapabilities { SupportsTroubleShooting = true, IsEdgeProduct = true, SupportsDiagnosticsScanning = true, SupportsProximitySensor = true },
            new BnrCapabilities
            {
                SupportsCloudConnection = true,
                SupportsTouchToJoin = true,
                SupportsRemoteControls = true,
                ShouldAssignServiceCredentials = true,
                BnrSupportsAssigningRegion = true
            },
            new DranoLorCapabilities(),
            new PortableAudioCapabilities());

        /// <summary>
        /// Cast and app software update are off, and cloud connection and touch-to-join are not
        /// set. In the link section, Spotify Connect is off. ChangeSourceFromMusicToDeezerDlna and
        /// FavoriteSupportDependsOnMetadata are set, and no other profile in this file sets either.
        /// </summary>
        public static Capabilities JalnoRoMoment => new Capabilities(
            new SoundCapabilities { SupportsSoundAdjustment = true, SupportsSoundSettings = true },
            new SetupCapabilities
            {
                SupportsCast = false,
                SupportsSoftwareUpdateFromApp = false,
                SupportsHardwareSetupLight = true,
                SupportReSetupCAProductFromProductControl = true,
                SupportReSetupFromNotification = true,
            },
            new TypeCapabilities { SupportsDiagnosticsScanning = true },
            new BnrCapabilities
            {
                ShouldAssignServiceCredentials = false,
                SupportsWebSettings = false,
                ShouldUpdateTermsAndConditions = false,
                BnrSupportsAssigningRegion = true
            },
            new DranoLorCapabilities
            {
                SupportsSpotifyConnect = false,
                ChangeSourceFromMusicToDeezerDlna = true,
                FavoriteSupportDependsOnMetadata = true
            },
            new PortableAudioCapabilities());

        /// <summary>
        /// TV profile with BLE setup, app software update off and both re-setup paths on. TV
        /// speaker groups are enabled. Sound adjustment is the only sound flag set.
        /// </summary>
        public static Capabilities RalvinexVisionEclipse => new Capabilities(
            new SoundCapabilities { SupportsSoundAdjustment = true, },
            new SetupCapabilities
            {
                AllowBleSetup = true,
                SupportsColorPicker = true,
                SupportsSoftwareUpdateFromApp = false,
                SupportReSetupCAProductFromProductControl = true,
                SupportReSetupFromNotification = true
            },
            new TypeCapabilities { IsTvProduct = true, SupportsTroubleShooting = true, SupportsDiagnosticsScanning = true, TVSupportsSpeakerGroup = true },
            new BnrCapabilities
            {
                SupportsWebSettings = false,
                SupportsTouchToJoin = true,
                SupportsProductSwitchOn = true,
                SupportsCloudConnection = true,
                SupportsSoundInfo = true,
                SupportsRemoteControls = true,
                ShouldAssignServiceCredentials = true,
                BnrSupportsAssigningRegion = true
            },
            new DranoLorCapabilities(),
            new PortableAudioCapabilities());

        /// <summary>
        /// Differs from RalvinexVisionEclipse in setup: BLE setup is off, software update from the
        /// app is on, and neither re-setup path is set. It adds loudness and sound settings.
        /// </summary>
        public static Capabilities RalvinexVisionHarmony => new Capabilities(
            new SoundCapabilities { SupportsLoudness = true, SupportsSoundAdjustment = true, SupportsSoundSettings = true },
            new SetupCapabilities
            {
                AllowBleSetup = false,
                SupportsColorPicker = true,
                SupportsSoftwareUpdateFromApp = true
            },
            new TypeCapabilities { IsTvProduct = true, SupportsTroubleShooting = true, SupportsDiagnosticsScanning = true, TVSupportsSpeakerGroup = true },
            new BnrCapabilities
            {
                SupportsWebSettings = false,
                SupportsTouchToJoin = true,
                SupportsProductSwitchOn = true,
                SupportsCloudConnection = true,
                SupportsSoundInfo = true,
                SupportsRemoteControls = true,
                ShouldAssignServiceCredentials = true,
                BnrSupportsAssigningRegion = true
            },
            new DranoLorCapabilities(),
            new PortableAudioCapabilities());

        /// <summary>
        /// The predicate is true for the VideoEngine1 and VideoEngine3 values and false for every
        /// other ProductSoftware, whichever of the two profiles it is read from. It sits alongside
        /// SupportsSoftwareUpdateFromApp = false, and the two are separate properties, so changing
        /// one does not change the other. Compared with VideoEngine3, this profile turns default
        /// volume adjustment off and leaves trouble-shooting and product switch-on unset.
        /// </summary>
        public static Capabilities VideoEngine1 => new Capabilities(
            new SoundCapabilities { SupportsDefaultVolumeAdjustment = false },
            new SetupCapabilities
            {
                SupportsSoftwareUpdateFromApp = false,
                SupportsCast = false,
                TVsDoNotSupportSoftwareUpdateFromTheApp = software => _TVPlatformsWithNoSoftwareUpdateSupportFromApp.Contains(software)
            },
            new TypeCapabilities
            {
                IsTvProduct = true, SupportsDiagnosticsScanning = true, TVSupportsSpeakerGroup = true
            },
            new BnrCapabilities
            {
                SupportsWebSettings = false,
                ShouldAssignServiceCredentials = false,
                RemoveCharSetFromContentTypeInBnr = true,
                SupportsWakeOnLan = true,
                SupportsCloudConnection = true,
                ShouldUpdateTermsAndConditions = false
            },
            new DranoLorCapabilities { SupportsDeezer = false, SupportsTuneIn = false, SupportsSpotifyConnect = false },
            new PortableAudioCapabilities());

        /// <summary>
        /// Compared with VideoEngine1, adds trouble-shooting and product switch-on and leaves every
        /// sound setting at its class default. Deezer, TuneIn and Spotify Connect are off in both.
        /// </summary>
        public static Capabilities VideoEngine3 => new Capabilities(
            new SoundCapabilities(),
            new SetupCapabilities
            {
                SupportsSoftwareUpdateFromApp = false,
                SupportsCast = false,
                TVsDoNotSupportSoftwareUpdateFromTheApp = software => _TVPlatformsWithNoSoftwareUpdateSupportFromApp.Contains(software)
            },
            new TypeCapabilities { IsTvProduct = true, SupportsTroubleShooting = true, SupportsDiagnosticsScanning = true, TVSupportsSpeakerGroup = true },
            new BnrCapabilities
            {
                SupportsWebSettings = false,
                ShouldAssignServiceCredentials = false,
                RemoveCharSetFromContentTypeInBnr = true,
                SupportsWakeOnLan = true,
                SupportsProductSwitchOn = true,
                SupportsCloudConnection = true,
                ShouldUpdateTermsAndConditions = false
            },
            new DranoLorCapabilities { SupportsDeezer = false, SupportsTuneIn = false, SupportsSpotifyConnect = false },
            new PortableAudioCapabilities());

        /// <summary>
        /// Sets IsBlcProduct and SupportsDranolorWithoutContent. Streaming services, credentials,
        /// region assignment and terms updates are off. RemoveCharSetFromContentTypeInBnr is set
        /// here, as it is in the VideoEngine and EssenceMk1 profiles.
        /// </summary>
        public static Capabilities DranoLorConverter => new Capabilities(
            new SoundCapabilities(),
            new SetupCapabilities
            {
                SupportsCast = false,
                SupportsSoftwareUpdateFromApp = false,
            },
            new TypeCapabilities
            {
                IsBlcProduct = true,
                SupportsDiagnosticsScanning = true
            },
            new BnrCapabilities
            {
                RemoveCharSetFromContentTypeInBnr = true,
                SupportsWebSettings = false,
                ShouldAssignServiceCredentials = false,
                BnrSupportsAssigningRegion = false,
                ShouldUpdateTermsAndConditions = false
            },
            new DranoLorCapabilities { SupportsDeezer = false, SupportsTuneIn = false, SupportsSpotifyConnect = false, SupportsDranolorWithoutContent = true },
            new PortableAudioCapabilities());

        /// <summary>
        /// Bnr, mute, standby, touch-to-join and the streaming services are off, and content
        /// awareness is false for every firmware. SupportsWebSettings is set to true explicitly.
        /// </summary>
        public static Capabilities Legacy => new Capabilities(
            new SoundCapabilities(),
            new SetupCapabilities
            {
                SupportsCast = false,
                SupportsSoftwareUpdateFromApp = false,
                AllowBleSetup = false
            },
            new TypeCapabilities(),
            new BnrCapabilities
            {
                SupportsBnr = false,
                SupportsMute = false,
                SupportsStandby = false,
                SupportsStandbyAll = false,
                ShouldAssignServiceCredentials = false,
                SupportsWebSettings = true,
                SupportsTouchToJoin = false,
                ShouldUpdateTermsAndConditions = false
            },
            new DranoLorCapabilities { SupportsDeezer = false, SupportsTuneIn = false, SupportsSpotifyConnect = false, IsContentAware = _ => false },
            new PortableAudioCapabilities());

        /// <summary>
        /// ShouldConvertDse13 uses a strict &gt; against the two-part 4.0. The two-part 4.0 itself
        /// returns false. 4.0.0 returns true, because its build of 0 is above the -1 that 4.0
        /// carries, and 4.0.1 and 4.1 return true too. Content awareness is false for every
        /// firmware. All four Lab profiles pass the same arguments to DummyAccessPoint.Create.
        /// </summary>
        public static Capabilities ZaldeLio50 =>  new Capabilities(
            new SoundCapabilities
            {
                SupportsSoundAdjustment = true,
                SupportsSoundSettings = true 
            },
            new SetupCapabilities
            {
                SupportsCast = false,
                SupportsSoftwareUpdateFromApp = true,
                DummyAccessPoint = DummyAccessPoint.Create("WifiAp", "255"),
                SupportsWifiAutoConnection = true,
                SupportsColorPicker = true,
                SupportsListeningPositionSpeakerPreset = true
            },
            new TypeCapabilities
            {
                IsZaldeLioProduct = true,
                SupportsDiagnosticsScanning = true,
                SupportsBnrToDseConversion = true,
                ShouldConvertDse13 = v => v > new Version(4, 0)
            },
            new BnrCapabilities
            {
                ShouldAssignServiceCredentials = false,
                HasScrollableConfigurationWeb = false,
                WebSettingsEndpointSuffix = "/#/device",
                SupportsStandbyAll = false
            },
            new DranoLorCapabilities
            {
                SupportsDeezer = false,
                SupportsTuneIn = false,
                SupportsSpotifyConnect = false,
                IsContentAware = _ => false,
                ShowOverrideCanBeSelected = true
            },
            new PortableAudioCapabilities());

        /// <summary>
        /// Same as ZaldeLio50 except that it uses the multipart color picker instead of the
        /// single one.
        /// </summary>
        public static Capabilities ZaldeLio90 => new Capabilities(
            new SoundCapabilities
            {
                SupportsSoundAdjustment = true,
                SupportsSoundSettings = true 
            },
            new SetupCapabilities
            {
                SupportsCast = false,
                SupportsSoftwareUpdateFromApp = true,
                DummyAccessPoint = DummyAccessPoint.Create("WifiAp", "255"),
                SupportsWifiAutoConnection = true,
                SupportsMultipartColorPicker = true,
                SupportsListeningPositionSpeakerPreset = true
            },
            new TypeCapabilities
            {
                IsZaldeLioProduct = true,
                SupportsDiagnosticsScanning = true,
                SupportsBnrToDseConversion = true,
                ShouldConvertDse13 = v => v > new Version(4, 0)
            },
            new BnrCapabilities
            {
                ShouldAssignServiceCredentials = false,
                HasScrollableConfigurationWeb = false,
                WebSettingsEndpointSuffix = "/#/device",
                SupportsStandbyAll = false
            },
            new DranoLorCapabilities
            {
                SupportsDeezer = false,
                SupportsTuneIn = false,
                SupportsSpotifyConnect = false,
                IsContentAware = _ => false,
                ShowOverrideCanBeSelected = true
            },
            new PortableAudioCapabilities());

        /// <summary>
        /// The mk2 Lab profiles replace the Bnr-to-Dse conversion and its version gate with
        /// SupportsDse, and drop the listening-position speaker preset. This profile also sets
        /// SupportsBnr to false and sets no web settings endpoint suffix.
        /// </summary>
        public static Capabilities ZaldeLio50mk2 =>  new Capabilities(
            new SoundCapabilities
            {
                SupportsSoundAdjustment = true,
                SupportsSoundSettings = true
            },
            new SetupCapabilities
            {
                SupportsCast = false,
                SupportsSoftwareUpdateFromApp = true,
                DummyAccessPoint = DummyAccessPoint.Create("WifiAp", "255"),
                SupportsWifiAutoConnection = true,
                SupportsColorPicker = true
            },
            new TypeCapabilities
            {
                IsZaldeLioProduct = true,
                SupportsDiagnosticsScanning = true,
                SupportsDse = true
            },
            new BnrCapabilities
            {
                SupportsBnr = false, ShouldAssignServiceCredentials = false, HasScrollableConfigurationWeb = false, SupportsStandbyAll = false
            },
            new DranoLorCapabilities
            {
                SupportsDeezer = false,
                SupportsTuneIn = false,
                SupportsSpotifyConnect = false,
                IsContentAware = _ => false,
                ShowOverrideCanBeSelected = true
            },
            new PortableAudioCapabilities());
        
        /// <summary>
        /// Keeps Bnr at its class default and uses the "/#/device" endpoint suffix. It uses the
        /// multipart color picker, like ZaldeLio90.
        /// </summary>
        public static Capabilities ZaldeLio90mk2 => new Capabilities(
            new SoundCapabilities
            {
                SupportsSoundAdjustment = true,
                SupportsSoundSettings = true
            },
            new SetupCapabilities
            {
                SupportsCast = false,
                SupportsSoftwareUpdateFromApp = true,
                DummyAccessPoint = DummyAccessPoint.Create("WifiAp", "255"),
                SupportsWifiAutoConnection = true,
                SupportsMultipartColorPicker = true
            },
            new TypeCapabilities
            {
                IsZaldeLioProduct = true,
                SupportsDiagnosticsScanning = true,
                SupportsDse = true
            },
            new BnrCapabilities
            {
                ShouldAssignServiceCredentials = false,
                HasScrollableConfigurationWeb = false,
                WebSettingsEndpointSuffix = "/#/device",
                SupportsStandbyAll = false
            },
            new DranoLorCapabilities
            {
                SupportsDeezer = false,
                SupportsTuneIn = false,
                SupportsSpotifyConnect = false,
                IsContentAware = _ => false,
                ShowOverrideCanBeSelected = true
            },
            new PortableAudioCapabilities());

        public static Capabilities ParisGVA => new Capabilities(
            new SoundCapabilities
            {
                SupportsSoundAdjustment = true, SupportsSoundSettings = true, SupportsLoudness = true, SupportsDirectivity = true,
                SupportsIxsaVexInTutorial = true, SupportsLineInSensitivity = true, HasMozartListeningModesOnProduct = v => v >= new Version(3, 4, 0), SupportsFadeIn = true,
                HasPlacementBasedListeningModes = true, SupportsMozartAlarmTonePreview = v => v >= new Version(2, 0), HasMozartToneTouch1To10 = true, SupportsLowLatencyLineIn = v => v >= new Version(3, 4, 0),
                SupportsDirectivityChangeWhenStereoPair = v => v >= new Version(3, 4, 0, 16)
            },
            new SetupCapabilities
            {
                AllowBleSetup = true,
                SupportsCast = true,
                SupportsHardwareSetupLight = true,
                SupportsSoftwareUpdateFromApp = true,
                SupportsRoomCompensation = RoomCompensationType.Supported,
                SupportsRoomCompensationPlacement = true,
                SupportsTutorial = true,
                SupportsColorPicker = true,
                SupportReSetupCAProductFromProductControl = true,
                SupportReSetupFromNotification = true,
                SupportsListeningPositionSpeakerPreset = true,
                Hotspot = new HotspotCapabilities { AllowHotspotSetup = true, HotspotNames = new[] { "n095", "d078" } },
                SupportsMozartStereoPair = true,
                SupportsMozartSourceConfig = true
            },
            new TypeCapabilities
            {
                SupportsMozart = true, IsGvaProduct = true, SupportsProximitySensor = true, SupportsBluetoothPairings = true,
                SupportsTroubleShooting = true, SupportIpadAssetPackage = true, SupportsDiagnosticsScanning = true, HasLatencyOption = info => info.ProductSoftwareVersion() >= new Version(1, 7)
            },
            new BnrCapabilities
            {
                SupportsBnr = false, SupportsMute = false, SupportsWebSettings = false, SupportsStandbyAll = false, ShouldUpdateTermsAndConditions = true,
                SupportsRemoteControls = true
            },
            new DranoLorCapabilities
            {
                SupportsDeezer = true,
                SupportsTuneIn = false,
                SupportsTidal = info => info.ProductSoftwareVersion() >= _defaultMozartSupportsTidalVersion,
                SupportsSpotifyConnect = true,
                FirmwareSupportsRemoveCurrentSpotifyUser  = v => v >= new Version(4, 1),
                IsContentAware = info => info.ProductSoftwareVersion() >= new Version(1, 7)
            },
            new PortableAudioCapabilities { SupportsAudioSourceInfo = true }
        );
        
        /// <summary>
        /// Same as ParisGVA except for two settings. TypeCapabilities leaves IsGvaProduct unset,
        /// and BnrCapabilities sets ShouldAssignServiceCredentials to false, which the GVA profile
        /// leaves at its class default. The hotspot names and every firmware gate match ParisGVA,
        /// so a change meant for both Paris profiles has to be made in each.
        /// </summary>
        public static Capabilities ParisNonGVA => new Capabilities(
            new SoundCapabilities
            {
                SupportsSoundAdjustment = true, SupportsSoundSettings = true, SupportsLoudness = true, SupportsDirectivity = true,
                SupportsIxsaVexInTutorial = true, SupportsLineInSensitivity = true, HasMozartListeningModesOnProduct = v => v >= new Version(3, 4, 0), SupportsFadeIn = true,
                HasPlacementBasedListeningModes = true, SupportsMozartAlarmTonePreview = v => v >= new Version(2, 0), HasMozartToneTouch1To10 = true, SupportsLowLatencyLineIn = v => v >= new Version(3, 4, 0),
                SupportsDirectivityChangeWhenStereoPair = v => v >= new Version(3, 4, 0, 16)
            },
            new SetupCapabilities
            {
                AllowBleSetup = true,
                SupportsCast = true,
                SupportsHardwareSetupLight = true,
                SupportsSoftwareUpdateFromApp = true,
                SupportsRoomCompensation = RoomCompensationType.Supported,
                SupportsRoomCompensationPlacement = true,
                SupportsTutorial = true,
                SupportsColorPicker = true,
                SupportReSetupCAProductFromProductControl = true,
                SupportReSetupFromNotification = true,
                SupportsListeningPositionSpeakerPreset = true,
                Hotspot = new HotspotCapabilities { AllowHotspotSetup = true, HotspotNames = new[] { "n095", "d078" } },
                SupportsMozartStereoPair = true,
                SupportsMozartSourceConfig = true
            },
            new TypeCapabilities
            {
                SupportsMozart = true, SupportsProximitySensor = true, SupportsBluetoothPairings = true,
                SupportIpadAssetPackage = true, SupportsTroubleShooting = true, SupportsDiagnosticsScanning = true, HasLatencyOption = info => info.ProductSoftwareVersion() >= new Version(1, 7)
            },
            new BnrCapabilities
            {
                SupportsBnr = false, SupportsMute = false, SupportsWebSettings = false, SupportsStandbyAll = false, ShouldUpdateTermsAndConditions = true,
                SupportsRemoteControls = true, ShouldAssignServiceCredentials = false
            },
            new DranoLorCapabilities
            {
                SupportsDeezer = true,
                SupportsTuneIn = false,
                SupportsTidal = info => info.ProductSoftwareVersion() >= _defaultMozartSupportsTidalVersion,
                SupportsSpotifyConnect = true,
                FirmwareSupportsRemoveCurrentSpotifyUser  = v => v >= new Version(4, 1),
                IsContentAware = info => info.ProductSoftwareVersion() >= new Version(1, 7)
            },
            new PortableAudioCapabilities { SupportsAudioSourceInfo = true }
        );

        /// <summary>
        /// Differs from the Paris profiles in several ways. There are no directivity or tone-touch
        /// settings, placement-based listening modes are off and room compensation is NotInSetup.
        /// Product orientation and the small stereo-pair image are on. HasBatteryAndWifi is set,
        /// battery health is reported for every firmware (info =&gt; true) and the portable section
        /// adds automatic standby. The hotspot list has its own two names.
        /// </summary>
        public static Capabilities NewYorkGVA => new Capabilities(
            new SoundCapabilities
            {
                SupportsSoundAdjustment = true, SupportsSoundSettings = true, SupportsLoudness = true,
                SupportsIxsaVexInTutorial = true, SupportsLineInSensitivity = true, HasMozartListeningModesOnProduct = v => v >= new Version(3, 4, 0), SupportsFadeIn = true,
                HasPlacementBasedListeningModes = false, SupportsMozartAlarmTonePreview = v => v >= new Version(2, 0), SupportsLowLatencyLineIn = v => v >= new Version(3, 4, 0)
            },
            new SetupCapabilities
            {
                SupportsProductOrientation = true,
                AllowBleSetup = true,
                SupportsCast = true,
                SupportsHardwareSetupLight = true,
                SupportsSoftwareUpdateFromApp = true,
                SupportsRoomCompensation = RoomCompensationType.NotInSetup,
                SupportsTutorial = true,
                SupportsColorPicker = true,
                SupportsMozartStereoPair = true,
                SupportReSetupCAProductFromProductControl = true,
                SupportReSetupFromNotification = true,
                UseSmallStereoPairImage = true,
                Hotspot = new HotspotCapabilities { AllowHotspotSetup = true, HotspotNames = new[] { "n116", "d101" } },
                SupportsMozartSourceConfig = true
            },
            new TypeCapabilities
            {
                SupportsMozart = true, IsGvaProduct = true, SupportsProximitySensor = true, SupportsBluetoothPairings = true,
                SupportIpadAssetPackage = true, SupportsTroubleShooting = true, HasBatteryAndWifi = true, HasBatteryHealth = info => true, SupportsDiagnosticsScanning = true,
                HasLatencyOption = info => info.ProductSoftwareVersion() >= new Version(1, 7)
            },
            new BnrCapabilities
            {
                SupportsBnr = false, SupportsMute = false, SupportsWebSettings = false, SupportsStandbyAll = false, ShouldUpdateTermsAndConditions = true,
                SupportsRemoteControls = true
            },
            new DranoLorCapabilities
            {
                SupportsDeezer = true,
                SupportsTuneIn = false,
                SupportsTidal = info => info.ProductSoftwareVersion() >= _defaultMozartSupportsTidalVersion,
                SupportsSpotifyConnect = true,
                FirmwareSupportsRemoveCurrentSpotifyUser  = v => v >= new Version(4, 1),
                IsContentAware = info => info.ProductSoftwareVersion() >= new Version(1, 7)
            },
            new PortableAudioCapabilities { SupportsAutomaticStandby = true, SupportsAudioSourceInfo = true }
        );

        /// <summary>
        /// Non-GVA counterpart of NewYorkGVA. IsGvaProduct is left unset and
        /// ShouldAssignServiceCredentials is false. The sound, setup, link and portable sections
        /// match NewYorkGVA.
        /// </summary>
        public static Capabilities NewYorkNonGVA => new Capabilities(
            new SoundCapabilities
            {
                SupportsSoundAdjustment = true, SupportsSoundSettings = true, SupportsLoudness = true,
                SupportsIxsaVexInTutorial = true, SupportsLineInSensitivity = true, HasMozartListeningModesOnProduct = v => v >= new Version(3, 4, 0), SupportsFadeIn = true,
                HasPlacementBasedListeningModes = false, SupportsMozartAlarmTonePreview = v => v >= new Version(2, 0), SupportsLowLatencyLineIn = v => v >= new Version(3, 4, 0)
            },
            new SetupCapabilities
            {
                SupportsProductOrientation = true,
                AllowBleSetup = true,
                SupportsCast = true,
                SupportsHardwareSetupLight = true,
                SupportsSoftwareUpdateFromApp = true,
                SupportsRoomCompensation = RoomCompensationType.NotInSetup,
                SupportsTutorial = true,
                SupportsColorPicker = true,
                SupportsMozartStereoPair = true,
                SupportReSetupCAProductFromProductControl = true,
                SupportReSetupFromNotification = true,
                UseSmallStereoPairImage = true,
                Hotspot = new HotspotCapabilities { AllowHotspotSetup = true, HotspotNames = new[] { "n116", "d101" } },
                SupportsMozartSourceConfig = true
            },
            new TypeCapabilities
            {
                SupportsMozart = true, SupportsProximitySensor = true, SupportsBluetoothPairings = true,
                SupportIpadAssetPackage = true, HasBatteryAndWifi = true, SupportsTroubleShooting = true, HasBatteryHealth = info => true, SupportsDiagnosticsScanning = true,
                HasLatencyOption = info => info.ProductSoftwareVersion() >= new Version(1, 7)
            },
            new BnrCapabilities
            {
                SupportsBnr = false, SupportsMute = false, SupportsWebSettings = false, SupportsStandbyAll = false, ShouldUpdateTermsAndConditions = true,
                SupportsRemoteControls = true, ShouldAssignServiceCredentials = false
            },
            new DranoLorCapabilities
            {
                SupportsDeezer = true,
                SupportsTuneIn = false,
                SupportsTidal = info => info.ProductSoftwareVersion() >= _defaultMozartSupportsTidalVersion,
                SupportsSpotifyConnect = true,
                FirmwareSupportsRemoveCurrentSpotifyUser  = v => v >= new Version(4, 1),
                IsContentAware = info => info.ProductSoftwareVersion() >= new Version(1, 7)
            },
            new PortableAudioCapabilities { SupportsAutomaticStandby = true, SupportsAudioSourceInfo = true }
        );
        
        /// <summary>
        /// The Tokyo profiles set ProductNotReleased to false explicitly and leave diagnostics
        /// scanning and the proximity sensor unset, unlike the Paris and New York profiles.
        /// Has1x1SetupInitializeVideo is set only in the two Tokyo profiles in this file.
        /// Tone-touch pinch is off, and directivity and placement-based listening modes are not
        /// set.
        /// </summary>
        public static Capabilities TokyoGVA => new Capabilities(
            new SoundCapabilities
            {
                SupportsSoundAdjustment = true, SupportsSoundSettings = true, SupportsLoudness = true,
                SupportsLineInSensitivity = true, HasMozartListeningModesOnProduct = v => v >= new Version(3, 4, 0), SupportsFadeIn = true, SupportsToneTouchPinch = false,
                SupportsMozartAlarmTonePreview = v => v >= new Version(2, 0), SupportsLowLatencyLineIn = v => v >= new Version(3, 4, 0),
                SupportsIxsaVexInTutorial = true
            },
            new SetupCapabilities
            {
                AllowBleSetup = true,
                SupportsCast = true,
                SupportsHardwareSetupLight = true,
                SupportsSoftwareUpdateFromApp = true,
                SupportsRoomCompensation = RoomCompensationType.Supported,
                SupportsTutorial = true,
                SupportReSetupFromNotification = true,
                Has1x1SetupInitializeVideo = true,
                SupportReSetupCAProductFromProductControl = true,
                Hotspot = new HotspotCapabilities { AllowHotspotSetup = true, HotspotNames = new[] { "n158", "d196" } },
                SupportsMozartStereoPair = true,
                SupportsColorPicker = true,
                SupportsMozartSourceConfig = true
            },
            new TypeCapabilities
            {
                SupportsMozart = true, IsGvaProduct = true, SupportsTroubleShooting = true, SupportsBluetoothPairings = true,
                SupportIpadAssetPackage = true, ProductNotReleased = false, HasLatencyOption = info => info.ProductSoftwareVersion() >= new Version(1, 7)
            },
            new BnrCapabilities
            {
                SupportsBnr = false, SupportsMute = false, SupportsWebSettings = false, SupportsStandbyAll = false, ShouldUpdateTermsAndConditions = true,
                SupportsRemoteControls = true
            },
            new DranoLorCapabilities
            {
                SupportsDeezer = true,
                SupportsTuneIn = false,
                SupportsTidal = info => info.ProductSoftwareVersion() >= _defaultMozartSupportsTidalVersion,
                SupportsSpotifyConnect = true,
                FirmwareSupportsRemoveCurrentSpotifyUser  = v => v >= new Version(4, 1),
                IsContentAware = info => info.ProductSoftwareVersion() >= new Version(1, 7)
            },
            new PortableAudioCapabilities { SupportsAudioSourceInfo = true }
        );

        /// <summary>
        /// Non-GVA counterpart of TokyoGVA. IsGvaProduct is left unset and
        /// ShouldAssignServiceCredentials is false. The sound, setup and link sections match
        /// TokyoGVA.
        /// </summary>
        public static Capabilities Tokyo => new Capabilities(
            new SoundCapabilities
            {
                SupportsSoundAdjustment = true, SupportsSoundSettings = true, SupportsLoudness = true, SupportsLineInSensitivity = true,
                HasMozartListeningModesOnProduct = v => v >= new Version(3, 4, 0), SupportsFadeIn = true, SupportsToneTouchPinch = false, SupportsMozartAlarmTonePreview = v => v >= new Version(2, 0),
                SupportsLowLatencyLineIn = v => v >= new Version(3, 4, 0),
                SupportsIxsaVexInTutorial = true
            },
            new SetupCapabilities
            {
                AllowBleSetup = true,
                SupportsCast = true,
                SupportsHardwareSetupLight = true,
                SupportsSoftwareUpdateFromApp = true,
                SupportsRoomCompensation = RoomCompensationType.Supported,
                SupportsTutorial = true,
                SupportReSetupFromNotification = true,
                SupportReSetupCAProductFromProductControl = true,
                Has1x1SetupInitializeVideo = true,
                Hotspot = new HotspotCapabilities { AllowHotspotSetup = true, HotspotNames = new[] { "n158", "d196" } },
                SupportsMozartStereoPair = true,
                SupportsColorPicker = true,
                SupportsMozartSourceConfig = true
            },
            new TypeCapabilities
            {
                SupportsMozart = true, SupportsBluetoothPairings = true, SupportIpadAssetPackage = true, 
                SupportsTroubleShooting = true, ProductNotReleased = false, HasLatencyOption = info => info.ProductSoftwareVersion() >= new Version(1, 7)
            },
            new BnrCapabilities
            {
                SupportsBnr = false, SupportsMute = false, SupportsWebSettings = false, SupportsStandbyAll = false, ShouldUpdateTermsAndConditions = true,
                SupportsRemoteControls = true, ShouldAssignServiceCredentials = false
            },
            new DranoLorCapabilities
            {
                SupportsDeezer = true,
                SupportsTuneIn = false,
                SupportsTidal = info => info.ProductSoftwareVersion() >= _defaultMozartSupportsTidalVersion,
                SupportsSpotifyConnect = true,
                FirmwareSupportsRemoveCurrentSpotifyUser = v => v >= new Version(4, 1),
                IsContentAware = info => info.ProductSoftwareVersion() >= new Version(1, 7)
            },
            new PortableAudioCapabilities { SupportsAudioSourceInfo = true }
        );

        /// <summary>
        /// Listening modes on the product are on for every firmware (v =&gt; true). Alarm tone
        /// preview, low-latency line-in, latency option, Tidal, Spotify user removal and content
        /// awareness keep the same thresholds as the Paris profiles. Room compensation is
        /// NotSupported, yet a listening-position microphone is flagged. SupportsExternalSpeakers
        /// is set in both the setup and type sections, and the two are separate properties. Mozart
        /// stereo pair is off and transform-to-Beovision is on.
        /// </summary>
        public static Capabilities CA44 => new Capabilities(
            new SoundCapabilities
            {
                SupportsSoundAdjustment = true, SupportsSoundSettings = true, SupportsLoudness = true, SupportsLineInSensitivity = true,
                HasMozartListeningModesOnProduct = v => true, SupportsFadeIn = true, SupportsToneTouchPinch = false, SupportsMozartAlarmTonePreview = v => v >= new Version(2, 0),
                SupportsLowLatencyLineIn = v => v >= new Version(3, 4, 0),
                SupportsIxsaVexInTutorial = true, SupportsMozartSpeakerGroup = true, SupportsWisaConnections = true, SupportsDigitalPowerLinkConnections = true,
                SupportsPowerLinkConnections = true
            },
            new SetupCapabilities
            {
                AllowBleSetup = true,
                SupportsCast = true,
                SupportsHardwareSetupLight = true,
                SupportsSoftwareUpdateFromApp = true,
                SupportsRoomCompensation = RoomCompensationType.NotSupported,
                SupportsListeningPositionMicrophone = true,
                SupportsTutorial = false,
                SupportReSetupFromNotification = true,
                SupportReSetupCAProductFromProductControl = true,
                Hotspot = new HotspotCapabilities { AllowHotspotSetup = true, HotspotNames = new[] { "l075" } },
                SupportsColorPicker = true,
                SupportsWisaPowerLinkScan = true,
                SupportsMozartSourceConfig = true,
                SupportsAutomaticRoleAssignment = true,
                SupportsModularSetup = true,
                SupportsExternalSpeakers = true,
                SupportsListeningPositions = true,
                SupportsTVSourceConfig = true,
                SupportsMozartStereoPair = false,
                SupportsTransformToBeovision = true,
                SupportsLGIntegration = true
            },
            new TypeCapabilities
            {
                SupportsMozart = true, SupportsProximitySensor = true, SupportsBluetoothPairings = true,
                SupportIpadAssetPackage = true, SupportsAtmosphereFavourites = true, SupportsTroubleShooting = true, ProductNotReleased = true,
                HasLatencyOption = info => info.ProductSoftwareVersion() >= new Version(1, 7), SupportsExternalSpeakers = true, SupportsInternalSpeakers = true
            },
            new BnrCapabilities
            {
                SupportsBnr = false, SupportsMute = false, SupportsWebSettings = false, SupportsStandbyAll = false, ShouldUpdateTermsAndConditions = true,
                SupportsRemoteControls = true, SupportsSoundInfo = true, ShouldAssignServiceCredentials = false
            },
            new DranoLorCapabilities
            {
                SupportsDeezer = true,
                SupportsTuneIn = false,
                SupportsTidal = info => info.ProductSoftwareVersion() >= _defaultMozartSupportsTidalVersion,
                SupportsSpotifyConnect = true,
                FirmwareSupportsRemoveCurrentSpotifyUser = v => v >= new Version(4, 1),
                IsContentAware = info => info.ProductSoftwareVersion() >= new Version(1, 7)
            },
            new PortableAudioCapabilities { SupportsAudioSourceInfo = true }
        );

        /// <summary>
        /// Compared with CA44, every firmware predicate here returns true whatever the version,
        /// Cast is off and room compensation is Supported with no listening-position microphone.
        /// WiSA, PowerLink and the WiSA/PowerLink scan are off, while digital PowerLink stays on.
        /// SupportsTidal is not set, so the link section's class default applies rather than
        /// _defaultMozartSupportsTidalVersion. It adds the LED bar and Ixneren flags and leaves
        /// transform-to-Beovision unset.
        /// </summary>
        public static Capabilities CA33 => new Capabilities(
            new SoundCapabilities
            {
                SupportsSoundAdjustment = true,
                SupportsSoundSettings = true,
                SupportsLoudness = true,
                SupportsLineInSensitivity = true,
                HasMozartListeningModesOnProduct = v => true,
                SupportsFadeIn = true,
                SupportsToneTouchPinch = false,
                SupportsMozartAlarmTonePreview = v => true,
                SupportsLowLatencyLineIn = v => true,
                SupportsIxsaVexInTutorial = true,
                SupportsMozartSpeakerGroup = true,
                SupportsWisaConnections = false,
                SupportsPowerLinkConnections = false,
                SupportsDigitalPowerLinkConnections = true
            },
            new SetupCapabilities
            {
                AllowBleSetup = true,
                SupportsCast = false,
                SupportsHardwareSetupLight = true,
                SupportsSoftwareUpdateFromApp = true,
                SupportsRoomCompensation = RoomCompensationType.Supported,
                SupportsTutorial = false,
                SupportReSetupFromNotification = true,
                SupportReSetupCAProductFromProductControl = true,
                Hotspot = new HotspotCapabilities { AllowHotspotSetup = true, HotspotNames = new[] { "l075" } },
                SupportsColorPicker = true,
                SupportsWisaPowerLinkScan = false,
                SupportsMozartSourceConfig = true,
                SupportsAutomaticRoleAssignment = true,
                SupportsModularSetup = true,
                SupportsExternalSpeakers = true,
                SupportsListeningPositions = true,
                SupportsTVSourceConfig = true,
                SupportsMozartStereoPair = false,
                SupportsLGIntegration = true
            },
            new TypeCapabilities
            {
                SupportsMozart = true, SupportsProximitySensor = true, SupportsBluetoothPairings = true,
                SupportIpadAssetPackage = true, SupportsAtmosphereFavourites = true, SupportsTroubleShooting = true, ProductNotReleased = true,
                HasLatencyOption = info => true, SupportsExternalSpeakers = true, SupportsInternalSpeakers = true, SupportsLEDBar = true, SupportsIxneren = true
            },
            new BnrCapabilities
            {
                SupportsBnr = false, SupportsMute = false, SupportsWebSettings = false, SupportsStandbyAll = false, ShouldUpdateTermsAndConditions = true,
                SupportsRemoteControls = true, SupportsSoundInfo = true, ShouldAssignServiceCredentials = false
            },
            new DranoLorCapabilities
            {
                SupportsDeezer = true,
                SupportsTuneIn = false,
                SupportsSpotifyConnect = true,
                FirmwareSupportsRemoveCurrentSpotifyUser = v => true,
                IsContentAware = info => true,
            },
            new PortableAudioCapabilities { SupportsAudioSourceInfo = true }
        );


        /// <summary>
        /// Has the same connection set as CA44 (WiSA, PowerLink, digital PowerLink and the scan)
        /// and the same microphone listening position. Like CA33, every firmware predicate returns
        /// true and SupportsTidal is not set. Cast is off, and neither LG integration nor
        /// transform-to-Beovision is flagged.
        /// </summary>
        public static Capabilities Harmony2ndGen => new Capabilities(
            new SoundCapabilities
            {
                SupportsSoundAdjustment = true,
                SupportsSoundSettings = true,
                SupportsLoudness = true,
                SupportsLineInSensitivity = true,
                HasMozartListeningModesOnProduct = v => true,
                SupportsFadeIn = true,
                SupportsToneTouchPinch = false,
                SupportsMozartAlarmTonePreview = v => true,
                SupportsLowLatencyLineIn = v => true,
                SupportsIxsaVexInTutorial = true,
                SupportsMozartSpeakerGroup = true,
                SupportsWisaConnections = true,
                SupportsDigitalPowerLinkConnections = true,
                SupportsPowerLinkConnections = true
            },
            new SetupCapabilities
            {
                AllowBleSetup = true,
                SupportsCast = false,
                SupportsHardwareSetupLight = true,
                SupportsSoftwareUpdateFromApp = true,
                SupportsRoomCompensation = RoomCompensationType.NotSupported,
                SupportsListeningPositionMicrophone = true,
                SupportsTutorial = false,
                SupportReSetupFromNotification = true,
                SupportReSetupCAProductFromProductControl = true,
                Hotspot = new HotspotCapabilities { AllowHotspotSetup = true, HotspotNames = new[] { "l075" } },
                SupportsColorPicker = true,
                SupportsWisaPowerLinkScan = true,
                SupportsMozartSourceConfig = true,
                SupportsAutomaticRoleAssignment = true,
                SupportsListeningPositions = true,
                SupportsModularSetup = true,
                SupportsExternalSpeakers = true,
                SupportsTVSourceConfig = true,
                SupportsMozartStereoPair = false,
            },
            new TypeCapabilities
            {
                SupportsMozart = true, SupportsProximitySensor = true, SupportsBluetoothPairings = true,
                SupportIpadAssetPackage = true, SupportsAtmosphereFavourites = true, SupportsTroubleShooting = true, ProductNotReleased = true,
                HasLatencyOption = info => true, SupportsExternalSpeakers = true, SupportsInternalSpeakers = true,
            },
            new BnrCapabilities
            {
                SupportsBnr = false,
                SupportsMute = false,
                SupportsWebSettings = false,
                SupportsStandbyAll = false,
                ShouldUpdateTermsAndConditions = true,
                SupportsRemoteControls = true,
                SupportsSoundInfo = true,
                ShouldAssignServiceCredentials = false
            },
            new DranoLorCapabilities
            {
                SupportsDeezer = true,
                SupportsTuneIn = false,
                SupportsSpotifyConnect = true,
                FirmwareSupportsRemoveCurrentSpotifyUser = v => true,
                IsContentAware = info => true,
            },
            new PortableAudioCapabilities { SupportsAudioSourceInfo = true }
        );

        /// <summary>
        /// A Mozart profile with directivity, the sonic tutorial and placement-based listening
        /// modes turned off. Its firmware gates match the Paris profiles, except that directivity
        /// change in a stereo pair is not set at all. ShouldAssignServiceCredentials is false, as
        /// in the other non-GVA Mozart profiles.
        /// </summary>
        public static Capabilities JALNORO_2_3GEN => new Capabilities(
            new SoundCapabilities
            {
                SupportsSoundAdjustment = true, SupportsSoundSettings = true, SupportsLoudness = true, SupportsDirectivity = false,
                SupportsIxsaVexInTutorial = false, SupportsLineInSensitivity = true, HasMozartListeningModesOnProduct = v => v >= new Version(3, 4, 0), SupportsFadeIn = true,
                HasPlacementBasedListeningModes = false, SupportsMozartAlarmTonePreview = v => v >= new Version(2, 0), SupportsLowLatencyLineIn = v => v >= new Version(3, 4, 0)
            },
            new SetupCapabilities
            {
                AllowBleSetup = true,
                SupportsCast = true,
                SupportsHardwareSetupLight = true,
                SupportsSoftwareUpdateFromApp = true,
                SupportsRoomCompensation = RoomCompensationType.Supported,
                SupportsTutorial = true,
                SupportsColorPicker = true,
                SupportReSetupCAProductFromProductControl = true,
                SupportsMozartSourceConfig = true,
                SupportReSetupFromNotification = true,
                Hotspot = new HotspotCapabilities { AllowHotspotSetup = true, HotspotNames = new[] { "d282" } },
                SupportsMozartStereoPair = true
            },
            new TypeCapabilities
            {
                SupportsMozart = true, SupportsProximitySensor = true, SupportsBluetoothPairings = true,
                SupportIpadAssetPackage = true, SupportsTroubleShooting = true, SupportsDiagnosticsScanning = true, HasLatencyOption = info => info.ProductSoftwareVersion() >= new Version(1, 7) 
            },
            new BnrCapabilities
            {
                SupportsBnr = false, SupportsMute = false, SupportsWebSettings = false, SupportsStandbyAll = false, ShouldUpdateTermsAndConditions = true,
                SupportsRemoteControls = true, ShouldAssignServiceCredentials = false
            },
            new DranoLorCapabilities
            {
                SupportsDeezer = true,
                SupportsTuneIn = false,
                SupportsTidal = info => info.ProductSoftwareVersion() >= _defaultMozartSupportsTidalVersion,
                SupportsSpotifyConnect = true,
                FirmwareSupportsRemoveCurrentSpotifyUser  = v => v >= new Version(4, 1),
                IsContentAware = info => info.ProductSoftwareVersion() >= new Version(1, 7)
            },
            new PortableAudioCapabilities { SupportsAudioSourceInfo = true }
        );

        /// <summary>
        /// Same sound, bnr and link sections as JALNORO_2_3GEN. It differs in the hotspot name and
        /// in TypeCapabilities, where SupportsProximitySensor is not set.
        /// </summary>
        public static Capabilities JALNORO_A9_5GEN => new Capabilities(
            new SoundCapabilities
            {
                SupportsSoundAdjustment = true, SupportsSoundSettings = true, SupportsLoudness = true, SupportsDirectivity = false,
                SupportsIxsaVexInTutorial = false, SupportsLineInSensitivity = true, HasMozartListeningModesOnProduct = v => v >= new Version(3, 4, 0), SupportsFadeIn = true,
                HasPlacementBasedListeningModes = false, SupportsMozartAlarmTonePreview = v => v >= new Version(2, 0), SupportsLowLatencyLineIn = v => v >= new Version(3, 4, 0)
            },
            new SetupCapabilities
            {
                AllowBleSetup = true,
                SupportsCast = true,
                SupportsHardwareSetupLight = true,
                SupportsSoftwareUpdateFromApp = true,
                SupportsRoomCompensation = RoomCompensationType.Supported,
                SupportsTutorial = true,
                SupportsColorPicker = true,
                SupportReSetupCAProductFromProductControl = true,
                SupportReSetupFromNotification = true,
                SupportsMozartSourceConfig = true,
                Hotspot = new HotspotCapabilities { AllowHotspotSetup = true, HotspotNames = new[] { "d270" } },
                SupportsMozartStereoPair = true
            },
            new TypeCapabilities
            {
                SupportsMozart = true, SupportsBluetoothPairings = true, SupportIpadAssetPackage = true,
                SupportsTroubleShooting = true, SupportsDiagnosticsScanning = true, HasLatencyOption = info => info.ProductSoftwareVersion() >= new Version(1, 7)
            },
            new BnrCapabilities
            {
                SupportsBnr = false, SupportsMute = false, SupportsWebSettings = false, SupportsStandbyAll = false, ShouldUpdateTermsAndConditions = true,
                SupportsRemoteControls = true, ShouldAssignServiceCredentials = false
            },
            new DranoLorCapabilities
            {
                SupportsDeezer = true,
                SupportsTuneIn = false,
                SupportsTidal = info => info.ProductSoftwareVersion() >= _defaultMozartSupportsTidalVersion,
                SupportsSpotifyConnect = true,
                FirmwareSupportsRemoveCurrentSpotifyUser  = v => v >= new Version(4, 1),
                IsContentAware = info => info.ProductSoftwareVersion() >= new Version(1, 7)
            },
            new PortableAudioCapabilities { SupportsAudioSourceInfo = true }
        );

        /// <summary>
        /// HasBatteryAndWifi is set, battery health is reported for every firmware and UWB is on.
        /// The portable section adds wireless charging and automatic standby. Line-in sensitivity
        /// is explicitly off and low-latency line-in is not set, unlike the other Mozart speakers.
        /// The hotspot name is the same as EZ4's, so that name alone does not tell the two profiles
        /// apart.
        /// </summary>
        public static Capabilities DP5 => new Capabilities(
            new SoundCapabilities
            {
                SupportsSoundAdjustment = true,
                SupportsSoundSettings = true,
                SupportsLoudness = true,
                SupportsIxsaVexInTutorial = true,
                SupportsLineInSensitivity = false,
                HasMozartListeningModesOnProduct = _ => true,
                HasPlacementBasedListeningModes = false,
                HasMozartToneTouch1To10 = true,
                SupportsFadeIn = true,
                SupportsMozartAlarmTonePreview = v => v >= new Version(2, 0)
            },
            new SetupCapabilities
            {
                SupportsProductOrientation = false,
                AllowBleSetup = true,
                SupportsCast = true,
                SupportsHardwareSetupLight = true,
                SupportsSoftwareUpdateFromApp = true,
                SupportsRoomCompensation = RoomCompensationType.NotInSetup,
                SupportsTutorial = true,
                SupportsColorPicker = true,
                SupportsMozartStereoPair = true,
                SupportReSetupCAProductFromProductControl = true,
                SupportReSetupFromNotification = true,
                UseSmallStereoPairImage = true,
                SupportsListeningPositionSpeakerPreset = true,
                Hotspot = new HotspotCapabilities { AllowHotspotSetup = true, HotspotNames = new[] { "d283" } },
                SupportsMozartSourceConfig = true
            },
            new TypeCapabilities
            {
                SupportsMozart = true, SupportsBluetoothPairings = true, SupportIpadAssetPackage = true,
                HasBatteryAndWifi = true,
                SupportsTroubleShooting = true, HasBatteryHealth = info => true, SupportsDiagnosticsScanning = true,
                HasLatencyOption = info => info.ProductSoftwareVersion() >= new Version(1, 7), SupportsUwb = true
            },
            new BnrCapabilities
            {
                SupportsBnr = false, SupportsMute = false, SupportsWebSettings = false, SupportsStandbyAll = false, ShouldUpdateTermsAndConditions = true,
                SupportsRemoteControls = true, ShouldAssignServiceCredentials = false
            },
            new DranoLorCapabilities
            {
                SupportsDeezer = true,
                SupportsTuneIn = false,
                SupportsTidal = info => info.ProductSoftwareVersion() >= _defaultMozartSupportsTidalVersion,
                SupportsSpotifyConnect = true,
                FirmwareSupportsRemoveCurrentSpotifyUser  = v => v >= new Version(4, 1),
                IsContentAware = info => info.ProductSoftwareVersion() >= new Version(1, 7)
            },
            new PortableAudioCapabilities { SupportsWirelessCharging = true, SupportsAutomaticStandby = true, SupportsAudioSourceInfo = true }
        );

        /// <summary>
        /// S58 and Seoul share the same hotspot name, WiSA-as-secondary, PowerLink settings and
        /// multichannel listening modes. SkipLightsAndPower and DiscoverableOnWisa are set in both.
        /// S58 alone adds curtain control, and it gates alarm tone preview at 2.0 where Seoul does
        /// not.
        /// </summary>
        public static Capabilities S58 => new Capabilities(
            new SoundCapabilities
            {
                SupportsSoundAdjustment = true, SupportsSoundSettings = true, SupportsLoudness = true, SupportsLineInSensitivity = true,
                HasMozartListeningModesOnProduct = _ => true, SupportsIxsaVexInTutorial = true, SupportsFadeIn = true, SupportsWISAAsSecondary = true, SupportsPowerLink = true, SupportsToneTouchPinch = false, SupportMultichannelListeningModes = true,
                HasMozartToneTouch1To10 = true, SupportsMozartAlarmTonePreview = v => v >= new Version(2, 0), SupportsLowLatencyLineIn = v => v >= new Version(3, 4, 0)
            },
            new SetupCapabilities
            {
                AllowBleSetup = true,
                SupportsCast = true,
                SupportsHardwareSetupLight = true,
                SupportsSoftwareUpdateFromApp = true,
                SupportsRoomCompensation = RoomCompensationType.Supported,
                SupportsTutorial = true,
                SupportsColorPicker = true,
                SupportsCurtainControl = true,
                SkipLightsAndPower = true,
                SupportReSetupCAProductFromProductControl = true,
                SupportReSetupFromNotification = true,
                DiscoverableOnWisa = true,
                SupportsListeningPositionSpeakerPreset = true,
                Hotspot = new HotspotCapabilities { AllowHotspotSetup = true, HotspotNames = new[] { "d102" } },
                SupportsMozartStereoPair = true,
                CanSetPowerLinkSettings = true,
                SupportsMozartSourceConfig = true
            },
            new TypeCapabilities
            {
                SupportsMozart = true, SupportsProximitySensor = true, SupportsBluetoothPairings = true,
                SupportIpadAssetPackage = true, SupportsTroubleShooting = true, ProductNotReleased = true, HasLatencyOption = info => info.ProductSoftwareVersion() >= new Version(1, 7)
            },
            new BnrCapabilities
            {
                SupportsBnr = false, SupportsMute = false, SupportsWebSettings = false, SupportsStandbyAll = false, ShouldUpdateTermsAndConditions = true,
                SupportsRemoteControls = true, ShouldAssignServiceCredentials = false
            },
            new DranoLorCapabilities
            {
                SupportsDeezer = true,
                SupportsTuneIn = false,
                SupportsTidal = info => info.ProductSoftwareVersion() >= _defaultMozartSupportsTidalVersion,
                SupportsSpotifyConnect = true,
                FirmwareSupportsRemoveCurrentSpotifyUser  = v => v >= new Version(4, 1),
                IsContentAware = info => info.ProductSoftwareVersion() >= new Version(1, 7)
            },
            new PortableAudioCapabilities { SupportsAudioSourceInfo = true }
        );

        public static Capabilities EZ4 => new Capabilities(
            new SoundCapabilities
            {
                SupportsSoundAdjustment = true, SupportsSoundSettings = true, SupportsLoudness = true,
                SupportsIxsaVexInTutorial = true, SupportsLineInSensitivity = true, HasMozartListeningModesOnProduct = v => true, SupportsFadeIn = true,
                HasPlacementBasedListeningModes = false, SupportsMozartAlarmTonePreview = v => v >= new Version(2, 0), SupportsLowLatencyLineIn = v => v >= new Version(3, 4, 0),
                SupportsDigitalPowerLinkConnections = true, SupportsPowerLinkConnections = true, SupportsWisaConnections = false
            },
            new SetupCapabilities
            {
                SupportsProductOrientation = false,
                AllowBleSetup = true,
                SupportsCast = true,
                SupportsHardwareSetupLight = true,
                SupportsSoftwareUpdateFromApp = true,
                SupportsRoomCompensation = RoomCompensationType.NotSupported,
                SupportsTutorial = false,
                SupportsColorPicker = false,
                SupportsMozartStereoPair = false,
                SupportReSetupCAProductFromProductControl = true,
                SupportReSetupFromNotification = true,
                SupportsWisaPowerLinkScan = true,
                UseSmallStereoPairImage = true,
                Hotspot = new HotspotCapabilities { AllowHotspotSetup = true, HotspotNames = new[] { "d283" } },
                SupportsMozartSourceConfig = true,
                SupportsTVSourceConfig = true,
                SupportsExternalSpeakers = true
            },
            new TypeCapabilities
            {
                SupportsMozart = true, SupportsBluetoothPairings = true, SupportIpadAssetPackage = true, HasBatteryAndWifi = false, SupportsTroubleShooting = true,
                HasBatteryHealth = info => false, SupportsDiagnosticsScanning = true, HasLatencyOption = info => info.ProductSoftwareVersion() >= new Version(1, 7), SupportsUwb = false,
                SupportsJalnoroShape = true, SupportsExternalSpeakers = true, NumberOfAvailableDPLConnections = 2
            },
            new BnrCapabilities
            {
                SupportsBnr = false, SupportsMute = false, SupportsWebSettings = false, SupportsStandbyAll = false, ShouldUpdateTermsAndConditions = true,
                SupportsRemoteControls = true, ShouldAssignServiceCredentials = false, SupportsSoundInfo = true
            },
            new DranoLorCapabilities
            {
                SupportsDeezer = true,
                SupportsTuneIn = false,
                SupportsTidal = info => info.ProductSoftwareVersion() >= new Version(4, 1, 0, 39),
                SupportsSpotifyConnect = true,
                FirmwareSupportsRemoveCurrentSpotifyUser = v => v >= new Version(4, 1),
                IsContentAware = info => info.ProductSoftwareVersion() >= new Version(1, 7)
            },
            new PortableAudioCapabilities()
        );

        /// <summary>
        /// The logo light compares info.ProductSoftwareVersion() with 5.1. 5.1 and 5.1.0 pass and
        /// 5.0.9 fails. Alarm tone preview is on for every firmware here, while S58 still gates it
        /// at 2.0. This profile also adds UWB and leaves curtain control unset.
        /// </summary>
        public static Capabilities Seoul => new Capabilities(
            new SoundCapabilities
            {
                SupportsSoundAdjustment = true, SupportsSoundSettings = true, SupportsLoudness = true, SupportsLineInSensitivity = true,
                HasMozartListeningModesOnProduct = _ => true, SupportsIxsaVexInTutorial = true, SupportsFadeIn = true, SupportsWISAAsSecondary = true, SupportsPowerLink = true, SupportsToneTouchPinch = false, SupportMultichannelListeningModes = true,
                HasMozartToneTouch1To10 = true, SupportsMozartAlarmTonePreview = v => true, SupportsLowLatencyLineIn = v => v >= new Version(3, 4, 0)
            },
            new SetupCapabilities
            {
                AllowBleSetup = true,
                SupportsCast = true,
                SupportsHardwareSetupLight = true,
                SupportsSoftwareUpdateFromApp = true,
                SupportsRoomCompensation = RoomCompensationType.Supported,
                SupportsTutorial = true,
                SupportsColorPicker = true,
                SkipLightsAndPower = true,
                SupportReSetupCAProductFromProductControl = true,
                SupportReSetupFromNotification = true,
                DiscoverableOnWisa = true,
                SupportsListeningPositionSpeakerPreset = true,
                Hotspot = new HotspotCapabilities { AllowHotspotSetup = true, HotspotNames = new[] { "d102" } },
                SupportsMozartStereoPair = true,
                CanSetPowerLinkSettings = true,
                SupportsMozartSourceConfig = true
            },
            new TypeCapabilities
            {
                SupportsMozart = true, SupportsProximitySensor = true, SupportsBluetoothPairings = true,
                SupportIpadAssetPackage = true, SupportsTroubleShooting = true, ProductNotReleased = true, HasLatencyOption = info => info.ProductSoftwareVersion() >= new Version(1, 7),
                SupportsUwb = true, SupportsLogoLight = info => info.ProductSoftwareVersion() >= new Version(5, 1)
            },
            new BnrCapabilities
            {
                SupportsBnr = false, SupportsMute = false, SupportsWebSettings = false, SupportsStandbyAll = false, ShouldUpdateTermsAndConditions = true,
                SupportsRemoteControls = true, ShouldAssignServiceCredentials = false
            },
            new DranoLorCapabilities
            {
                SupportsDeezer = true,
                SupportsTuneIn = false,
                SupportsTidal = info => info.ProductSoftwareVersion() >= _defaultMozartSupportsTidalVersion,
                SupportsSpotifyConnect = true,
                FirmwareSupportsRemoveCurrentSpotifyUser  = v => v >= new Version(4, 1),
                IsContentAware = info => info.ProductSoftwareVersion() >= new Version(1, 7)
            },
            new PortableAudioCapabilities { SupportsAudioSourceInfo = true }
        );

        /// <summary>
        /// Has BLE setup with RequireSpecialBleSetup and SupportsSoftwareUpdateAndForget, while
        /// SupportsSoftwareUpdateFromApp is false; the two update flags are separate properties.
        /// Battery-with-Wi-Fi is off and content awareness is false for every firmware.
        /// </summary>
        public static Capabilities T38 =>  new Capabilities(
            new SoundCapabilities(),
            new SetupCapabilities
            {
                AllowBleSetup = true,
                SupportsCast = false,
                RequireSpecialBleSetup = true,
                SupportsSoftwareUpdateAndForget = true,
                SupportsColorPicker = true,
                SupportsSoftwareUpdateFromApp = false
            },
            new TypeCapabilities
            {
                SupportsZenith = true,
                SupportIpadAssetPackage = true,
                SupportsTroubleShooting = true,
                HasBatteryAndWifi = false
            },
            new BnrCapabilities
            {
                SupportsStandby = false,
                SupportsStandbyAll = false,
                SupportsBnr = false,
                SupportsMute = false,
                SupportsWebSettings = false,
                ShouldUpdateTermsAndConditions = false
            },
            new DranoLorCapabilities
            {
                SupportsDeezer = false,
                IsContentAware = info => false,
                SupportsSpotifyConnect = false
            },
            new PortableAudioCapabilities());

        /// <summary>
        /// In this and the portable profiles that follow, every Bnr, streaming and cast flag is
        /// switched off, and the features sit in the portable section. MustPollBatteryLevel is set
        /// here and in DP8 and DP9.
        /// </summary>
        public static Capabilities TelveRoA1 => new Capabilities(
            new SoundCapabilities
            {
                SupportsToneTouchPinch = false
            },
            new SetupCapabilities
            {
                SupportsCast = false,
                SupportsSoftwareUpdateFromApp = false,
                SupportsColorPicker = true,
                AllowBleSetup = true
            },
            new TypeCapabilities(),
            new BnrCapabilities
            {
                SupportsBnr = false,
                SupportsMute = false,
                SupportsStandby = false,
                SupportsStandbyAll = false,
                BnrSupportsAssigningRegion = false,
                ShouldAssignServiceCredentials = false,
                SupportsWebSettings = false,
                HasScrollableConfigurationWeb = false,
                ShouldUpdateTermsAndConditions = false
            },
            new DranoLorCapabilities
            {
                SupportsDeezer = false,
                SupportsTuneIn = false,
                SupportsSpotifyConnect = false
            },
            new PortableAudioCapabilities
            {
                SupportsVoiceControl = true,
                SupportsConnectFeatures = true,
                SupportsOneTouch = true,
                BatteryLevel = true,
                MustPollBatteryLevel = true,
                SupportsStereoPairingAkaTrueWireless = true,
                PlayType = PlayProductTypesEnum.CA18
            });

        /// <summary>
        /// Sets only battery level, true-wireless stereo pairing and PlayType in the portable
        /// section. A2Mk2 differs in PlayType and in an empty FeaturesActiveFrom.
        /// </summary>
        public static Capabilities TelveRoA2 => new Capabilities(
            new SoundCapabilities(),
            new SetupCapabilities
            {
                SupportsCast = false,
                SupportsSoftwareUpdateFromApp = false,
                SupportsColorPicker = true,
                AllowBleSetup = true
            },
            new TypeCapabilities(),
            new BnrCapabilities
            {
                SupportsBnr = false,
                SupportsMute = false,
                SupportsStandby = false,
                SupportsStandbyAll = false,
                BnrSupportsAssigningRegion = false,
                ShouldAssignServiceCredentials = false,
                SupportsWebSettings = false,
                HasScrollableConfigurationWeb = false,
                ShouldUpdateTermsAndConditions = false
            },
            new DranoLorCapabilities
            {
                SupportsDeezer = false,
                SupportsTuneIn = false,
                SupportsSpotifyConnect = false
            },
            new PortableAudioCapabilities
            {
                BatteryLevel = true,
                SupportsStereoPairingAkaTrueWireless = true,
                PlayType = PlayProductTypesEnum.CA9
            });

        /// <summary>
        /// FeaturesActiveFrom is set to a new instance with no threshold assigned here.
        /// TelveRoA2 leaves the property unset.
        /// </summary>
        public static Capabilities TelveRoA2Mk2 => new Capabilities(
            new SoundCapabilities(),
            new SetupCapabilities
            {
                SupportsCast = false,
                SupportsSoftwareUpdateFromApp = false,
                SupportsColorPicker = true,
                AllowBleSetup = true
            },
            new TypeCapabilities(),
            new BnrCapabilities
            {
                SupportsBnr = false,
                SupportsMute = false,
                SupportsStandby = false,
                SupportsStandbyAll = false,
                BnrSupportsAssigningRegion = false,
                ShouldAssignServiceCredentials = false,
                SupportsWebSettings = false,
                HasScrollableConfigurationWeb = false,
                ShouldUpdateTermsAndConditions = false
            },
            new DranoLorCapabilities
            {
                SupportsDeezer = false,
                SupportsTuneIn = false,
                SupportsSpotifyConnect = false
            },
            new PortableAudioCapabilities
            {
                BatteryLevel = true,
                SupportsStereoPairingAkaTrueWireless = true,
                FeaturesActiveFrom = new FeaturesActiveFrom(),
                PlayType = PlayProductTypesEnum.CA9mk2
            });

        /// <summary>
        /// P2 and P2b differ only in PlayType and in the RepeatingAlarms threshold. The threshold
        /// is held as a string, "5.99.0" here against "1.0.0" in P2b. Because it is a string, it is
        /// not parsed or checked when this profile is built.
        /// </summary>
        public static Capabilities TelveRoP2 => new Capabilities(
            new SoundCapabilities(),
            new SetupCapabilities
            {
                SupportsCast = false,
                SupportsSoftwareUpdateFromApp = false,
                SupportsColorPicker = true,
                AllowBleSetup = true
            },
            new TypeCapabilities(),
            new BnrCapabilities
            {
                SupportsBnr = false,
                SupportsMute = false,
                SupportsStandby = false,
                SupportsStandbyAll = false,
                BnrSupportsAssigningRegion = false,
                ShouldAssignServiceCredentials = false,
                SupportsWebSettings = false,
                HasScrollableConfigurationWeb = false,
                ShouldUpdateTermsAndConditions = false
            },
            new DranoLorCapabilities
            {
                SupportsDeezer = false,
                SupportsTuneIn = false,
                SupportsSpotifyConnect = false
            },
            new PortableAudioCapabilities
            {
                SupportsOneTouchShakeAndDoubleTap = true,
                SupportsOneTouch = true,
                SupportsVoiceControl = true,
                SupportsAlwaysOn = true,
                SupportsConnectFeatures = true,
                BatteryLevel = true,
                PlayType = PlayProductTypesEnum.CA19,
                FeaturesActiveFrom = new FeaturesActiveFrom
                {
                    RepeatingAlarms = "5.99.0"
                }
            });

        /// <summary>
        /// Same as TelveRoP2 apart from PlayType and a RepeatingAlarms threshold of "1.0.0".
        /// </summary>
        public static Capabilities TelveRoP2b => new Capabilities(
            new SoundCapabilities(),
            new SetupCapabilities
            {
                SupportsCast = false,
                SupportsSoftwareUpdateFromApp = false,
                SupportsColorPicker = true,
                AllowBleSetup = true
            },
            new TypeCapabilities(),
            new BnrCapabilities
            {
                SupportsBnr = false,
                SupportsMute = false,
                SupportsStandby = false,
                SupportsStandbyAll = false,
                BnrSupportsAssigningRegion = false,
                ShouldAssignServiceCredentials = false,
                SupportsWebSettings = false,
                HasScrollableConfigurationWeb = false,
                ShouldUpdateTermsAndConditions = false
            },
            new DranoLorCapabilities
            {
                SupportsDeezer = false,
                SupportsTuneIn = false,
                SupportsSpotifyConnect = false
            },
            new PortableAudioCapabilities
            {
                SupportsOneTouchShakeAndDoubleTap = true,
                SupportsOneTouch = true,
                SupportsVoiceControl = true,
                SupportsAlwaysOn = true,
                SupportsConnectFeatures = true,
                BatteryLevel = true,
                PlayType = PlayProductTypesEnum.CA19b,
                FeaturesActiveFrom = new FeaturesActiveFrom
                {
                    RepeatingAlarms = "1.0.0"
                }
            });

        /// <summary>
        /// FeaturesActiveFrom is set to a new instance with no threshold assigned. Voice control,
        /// connect features, one-touch and true-wireless pairing are on.
        /// </summary>
        public static Capabilities TelveRoP6 => new Capabilities(
            new SoundCapabilities(),
            new SetupCapabilities
            {
                SupportsCast = false,
                SupportsSoftwareUpdateFromApp = false,
                SupportsColorPicker = true,
                AllowBleSetup = true
            },
            new TypeCapabilities(),
            new BnrCapabilities
            {
                SupportsBnr = false,
                SupportsMute = false,
                SupportsStandby = false,
                SupportsStandbyAll = false,
                BnrSupportsAssigningRegion = false,
                ShouldAssignServiceCredentials = false,
                SupportsWebSettings = false,
                HasScrollableConfigurationWeb = false,
                ShouldUpdateTermsAndConditions = false
            },
            new DranoLorCapabilities
            {
                SupportsDeezer = false,
                SupportsTuneIn = false,
                SupportsSpotifyConnect = false
            },
            new PortableAudioCapabilities
            {
                SupportsVoiceControl = true,
                SupportsConnectFeatures = true,
                BatteryLevel = true,
                SupportsOneTouch = true,
                SupportsStereoPairingAkaTrueWireless = true,
                PlayType = PlayProductTypesEnum.CA20,
                FeaturesActiveFrom = new FeaturesActiveFrom()
            });

        /// <summary>
        /// Sets only true-wireless stereo pairing and PlayType in the portable section. Battery
        /// level is not set.
        /// </summary>
        public static Capabilities TelveRoS3 => new Capabilities(
            new SoundCapabilities(),
            new SetupCapabilities
            {
                SupportsCast = false,
                SupportsSoftwareUpdateFromApp = false,
                SupportsColorPicker = true,
                AllowBleSetup = true
            },
            new TypeCapabilities(),
            new BnrCapabilities
            {
                SupportsBnr = false,
                SupportsMute = false,
                SupportsStandby = false,
                SupportsStandbyAll = false,
                BnrSupportsAssigningRegion = false,
                ShouldAssignServiceCredentials = false,
                SupportsWebSettings = false,
                HasScrollableConfigurationWeb = false,
                ShouldUpdateTermsAndConditions = false
            },
            new DranoLorCapabilities
            {
                SupportsDeezer = false,
                SupportsTuneIn = false,
                SupportsSpotifyConnect = false
            },
            new PortableAudioCapabilities
            {
                SupportsStereoPairingAkaTrueWireless = true,
                PlayType = PlayProductTypesEnum.SP1
            });

        /// <summary>
        /// Same portable shape as TelveRoA2 with its own PlayType.
        /// </summary>
        public static Capabilities RalvinexLit15 => new Capabilities(
            new SoundCapabilities(),
            new SetupCapabilities
            {
                SupportsCast = false,
                SupportsSoftwareUpdateFromApp = false,
                SupportsColorPicker = true,
                AllowBleSetup = true
            },
            new TypeCapabilities(),
            new BnrCapabilities
            {
                SupportsBnr = false,
                SupportsMute = false,
                SupportsStandby = false,
                SupportsStandbyAll = false,
                BnrSupportsAssigningRegion = false,
                ShouldAssignServiceCredentials = false,
                SupportsWebSettings = false,
                HasScrollableConfigurationWeb = false,
                ShouldUpdateTermsAndConditions = false
            },
            new DranoLorCapabilities
            {
                SupportsDeezer = false,
                SupportsTuneIn = false,
                SupportsSpotifyConnect = false
            },
            new PortableAudioCapabilities
            {
                BatteryLevel = true,
                SupportsStereoPairingAkaTrueWireless = true,
                PlayType = PlayProductTypesEnum.CA10
            });
        
        /// <summary>
        /// Holds two FeaturesActiveFrom thresholds as strings, Alarm "5.2.0" and RepeatingAlarms
        /// "5.99.0". Neither is parsed or checked when this profile is built.
        /// </summary>
        public static Capabilities RalvinexLit17 => new Capabilities(
            new SoundCapabilities(),
            new SetupCapabilities
            {
                SupportsCast = false,
                SupportsSoftwareUpdateFromApp = false,
                SupportsColorPicker = true,
                AllowBleSetup = true,
            },
            new TypeCapabilities(),
            new BnrCapabilities
            {
                SupportsBnr = false,
                SupportsMute = false,
                SupportsStandby = false,
                SupportsStandbyAll = false,
                BnrSupportsAssigningRegion = false,
                ShouldAssignServiceCredentials = false,
                SupportsWebSettings = false,
                HasScrollableConfigurationWeb = false,
                ShouldUpdateTermsAndConditions = false
            },
            new DranoLorCapabilities
            {
                SupportsDeezer = false,
                SupportsTuneIn = false,
                SupportsSpotifyConnect = false
            },
            new PortableAudioCapabilities
            {
                SupportsOneTouch = true,
                SupportsConnectFeatures = true,
                BatteryLevel = true,
                SupportsStereoPairingAkaTrueWireless = true,
                PlayType = PlayProductTypesEnum.CA10mk2,
                FeaturesActiveFrom = new FeaturesActiveFrom
                {
                    Alarm = "5.2.0",
                    RepeatingAlarms = "5.99.0"
                }
            });
        
        /// <summary>
        /// Wireless charging and connect features are on, and ProductNotReleased is set to false
        /// explicitly.
        /// </summary>
        public static Capabilities RalvinexLit20 => new Capabilities(
            new SoundCapabilities(),
            new SetupCapabilities
            {
                SupportsCast = false,
                SupportsSoftwareUpdateFromApp = false,
                SupportsColorPicker = true,
                AllowBleSetup = true,
                
            },
            new TypeCapabilities { ProductNotReleased = false  },
            new BnrCapabilities
            {
                SupportsBnr = false,
                SupportsMute = false,
                SupportsStandby = false,
                SupportsStandbyAll = false,
                BnrSupportsAssigningRegion = false,
                ShouldAssignServiceCredentials = false,
                SupportsWebSettings = false,
                HasScrollableConfigurationWeb = false,
                ShouldUpdateTermsAndConditions = false
            },
            new DranoLorCapabilities
            {
                SupportsDeezer = false,
                SupportsTuneIn = false,
                SupportsSpotifyConnect = false
            },
            new PortableAudioCapabilities
            {
                SupportsWirelessCharging = true,
                SupportsConnectFeatures = true,
                BatteryLevel = true,
                SupportsStereoPairingAkaTrueWireless = true,
                PlayType = PlayProductTypesEnum.DP6
            });

        /// <summary>
        /// The H4, H5, H7, H8 and H9 profiles set DoNotResumeOnOtaFromBackground to false. H9Gen3
        /// and the Baldwin-type profiles set it to true.
        /// </summary>
        public static Capabilities TelveRoH4 => new Capabilities(
            new SoundCapabilities(),
            new SetupCapabilities
            {
                SupportsCast = false,
                SupportsSoftwareUpdateFromApp = false,
                SupportsColorPicker = true,
                AllowBleSetup = true
            },
            new TypeCapabilities(),
            new BnrCapabilities
            {
                SupportsBnr = false,
                SupportsMute = false,
                SupportsStandby = false,
                SupportsStandbyAll = false,
                BnrSupportsAssigningRegion = false,
                ShouldAssignServiceCredentials = false,
                SupportsWebSettings = false,
                HasScrollableConfigurationWeb = false,
                ShouldUpdateTermsAndConditions = false
            },
            new DranoLorCapabilities
            {
                SupportsDeezer = false,
                SupportsTuneIn = false,
                SupportsSpotifyConnect = false
            },
            new PortableAudioCapabilities
            {
                BatteryLevel = true,
                DoNotResumeOnOtaFromBackground = false,
                PlayType = PlayProductTypesEnum.HP11
            });

        /// <summary>
        /// The only profile in this file that sets SupportsStartPairing to false.
        /// </summary>
        public static Capabilities TelveRoH5 => new Capabilities(
            new SoundCapabilities(),
            new SetupCapabilities
            {
                SupportsCast = false,
                SupportsSoftwareUpdateFromApp = false,
                SupportsColorPicker = true,
                AllowBleSetup = true
            },
            new TypeCapabilities(),
            new BnrCapabilities
            {
                SupportsBnr = false,
                SupportsMute = false,
                SupportsStandby = false,
                SupportsStandbyAll = false,
                BnrSupportsAssigningRegion = false,
                ShouldAssignServiceCredentials = false,
                SupportsWebSettings = false,
                HasScrollableConfigurationWeb = false,
                ShouldUpdateTermsAndConditions = false
            },
            new DranoLorCapabilities
            {
                SupportsDeezer = false,
                SupportsTuneIn = false,
                SupportsSpotifyConnect = false
            },
            new PortableAudioCapabilities
            {
                BatteryLevel = true,
                SupportsStartPairing = false,
                DoNotResumeOnOtaFromBackground = false,
                PlayType = PlayProductTypesEnum.HP9
            });

        /// <summary>
        /// Same as TelveRoH4MKII without the voice-assistant and ready-for-Google-Assistant
        /// flags.
        /// </summary>
        public static Capabilities TelveRoH4MKIINonGva => new Capabilities(
            new SoundCapabilities(),
            new SetupCapabilities
            {
                SupportsCast = false,
                SupportsSoftwareUpdateFromApp = false,
                SupportsColorPicker = true,
                AllowBleSetup = true
            },
            new TypeCapabilities(),
            new BnrCapabilities
            {
                SupportsBnr = false,
                SupportsMute = false,
                SupportsStandby = false,
                SupportsStandbyAll = false,
                BnrSupportsAssigningRegion = false,
                ShouldAssignServiceCredentials = false,
                SupportsWebSettings = false,
                HasScrollableConfigurationWeb = false,
                ShouldUpdateTermsAndConditions = false
            },
            new DranoLorCapabilities
            {
                SupportsDeezer = false,
                SupportsTuneIn = false,
                SupportsSpotifyConnect = false
            },
            new PortableAudioCapabilities
            {
                BatteryLevel = true,
                DoNotResumeOnOtaFromBackground = false,
                PlayType = PlayProductTypesEnum.DH4NonGva
            });

        /// <summary>
        /// Adds the voice assistant and the ready-for-Google-Assistant flag to the
        /// TelveRoH4MKIINonGva settings.
        /// </summary>
        public static Capabilities TelveRoH4MKII => new Capabilities(
            new SoundCapabilities(),
            new SetupCapabilities
            {
                SupportsCast = false,
                SupportsSoftwareUpdateFromApp = false,
                SupportsColorPicker = true,
                AllowBleSetup = true,
            },
            new TypeCapabilities(),
            new BnrCapabilities
            {
                SupportsBnr = false,
                SupportsMute = false,
                SupportsStandby = false,
                SupportsStandbyAll = false,
                BnrSupportsAssigningRegion = false,
                ShouldAssignServiceCredentials = false,
                SupportsWebSettings = false,
                HasScrollableConfigurationWeb = false,
                ShouldUpdateTermsAndConditions = false
            },
            new DranoLorCapabilities
            {
                SupportsDeezer = false,
                SupportsTuneIn = false,
                SupportsSpotifyConnect = false,
            },
            new PortableAudioCapabilities
            {
                SupportsVoiceAssistant = true,
                BatteryLevel = true,
                DoNotResumeOnOtaFromBackground = false,
                PlayType = PlayProductTypesEnum.DH4,
                SupportsReadyForGoogleAssistant = true,
            });

        /// <summary>
        /// Battery level and PlayType only. TelveRoE6Motion differs only in PlayType.
        /// </summary>
        public static Capabilities TelveRoE6 => new Capabilities(
            new SoundCapabilities(),
            new SetupCapabilities
            {
                SupportsCast = false,
                SupportsSoftwareUpdateFromApp = false,
                SupportsColorPicker = true,
                AllowBleSetup = true
            },
            new TypeCapabilities(),
            new BnrCapabilities
            {
                SupportsBnr = false,
                SupportsMute = false,
                SupportsStandby = false,
                SupportsStandbyAll = false,
                BnrSupportsAssigningRegion = false,
                ShouldAssignServiceCredentials = false,
                SupportsWebSettings = false,
                HasScrollableConfigurationWeb = false,
                ShouldUpdateTermsAndConditions = false
            },
            new DranoLorCapabilities
            {
                SupportsDeezer = false,
                SupportsTuneIn = false,
                SupportsSpotifyConnect = false
            },
            new PortableAudioCapabilities
            {
                BatteryLevel = true,
                PlayType = PlayProductTypesEnum.DE2
            });
        
        /// <summary>
        /// Same as TelveRoE6 apart from PlayType.
        /// </summary>
        public static Capabilities TelveRoE6Motion => new Capabilities(
            new SoundCapabilities(),
            new SetupCapabilities
            {
                SupportsCast = false,
                SupportsSoftwareUpdateFromApp = false,
                SupportsColorPicker = true,
                AllowBleSetup = true
            },
            new TypeCapabilities(),
            new BnrCapabilities
            {
                SupportsBnr = false,
                SupportsMute = false,
                SupportsStandby = false,
                SupportsStandbyAll = false,
                BnrSupportsAssigningRegion = false,
                ShouldAssignServiceCredentials = false,
                SupportsWebSettings = false,
                HasScrollableConfigurationWeb = false,
                ShouldUpdateTermsAndConditions = false
            },
            new DranoLorCapabilities
            {
                SupportsDeezer = false,
                SupportsTuneIn = false,
                SupportsSpotifyConnect = false
            },
            new PortableAudioCapabilities
            {
                BatteryLevel = true,
                PlayType = PlayProductTypesEnum.DE7
            });

        /// <summary>
        /// Same portable shape as TelveRoH4 with its own PlayType.
        /// </summary>
        public static Capabilities TelveRoH7 => new Capabilities(
            new SoundCapabilities(),
            new SetupCapabilities
            {
                SupportsCast = false,
                SupportsSoftwareUpdateFromApp = false,
                SupportsColorPicker = true,
                AllowBleSetup = true
            },
            new TypeCapabilities(),
            new BnrCapabilities
            {
                SupportsBnr = false,
                SupportsMute = false,
                SupportsStandby = false,
                SupportsStandbyAll = false,
                BnrSupportsAssigningRegion = false,
                ShouldAssignServiceCredentials = false,
                SupportsWebSettings = false,
                HasScrollableConfigurationWeb = false,
                ShouldUpdateTermsAndConditions = false
            },
            new DranoLorCapabilities
            {
                SupportsDeezer = false,
                SupportsTuneIn = false,
                SupportsSpotifyConnect = false
            },
            new PortableAudioCapabilities
            {
                BatteryLevel = true,
                DoNotResumeOnOtaFromBackground = false,
                PlayType = PlayProductTypesEnum.HP6
            });

        /// <summary>
        /// Transparency with settings and multi-level transparency is on, and tone-touch pinch is
        /// off.
        /// </summary>
        public static Capabilities TelveRoE8 => new Capabilities(
            new SoundCapabilities{ SupportsTransparencyMode = true, SupportsTransparencyModeSettings = true, SupportsToneTouchPinch = false},
            new SetupCapabilities
            {
                SupportsCast = false,
                SupportsSoftwareUpdateFromApp = false,
                SupportsColorPicker = true,
                AllowBleSetup = true
            },
            new TypeCapabilities(),
            new BnrCapabilities
            {
                SupportsBnr = false,
                SupportsMute = false,
                SupportsStandby = false,
                SupportsStandbyAll = false,
                BnrSupportsAssigningRegion = false,
                ShouldAssignServiceCredentials = false,
                SupportsWebSettings = false,
                HasScrollableConfigurationWeb = false,
                ShouldUpdateTermsAndConditions = false
            },
            new DranoLorCapabilities
            {
                SupportsDeezer = false,
                SupportsTuneIn = false,
                SupportsSpotifyConnect = false
            },
            new PortableAudioCapabilities
            {
                BatteryLevel = true,
                DoNotResumeOnOtaFromBackground = false,
                MultiLevelTransparency = true,
                PlayType = PlayProductTypesEnum.HP10
            });

        /// <summary>
        /// TelveRoE8 plus HasTableDailyUseContent, with its own PlayType.
        /// </summary>
        public static Capabilities TelveRoE8Mk2 => new Capabilities(
            new SoundCapabilities{ SupportsTransparencyMode = true, SupportsTransparencyModeSettings = true, SupportsToneTouchPinch = false},
            new SetupCapabilities
            {
                SupportsCast = false,
                SupportsSoftwareUpdateFromApp = false,
                SupportsColorPicker = true,
                AllowBleSetup = true,
                HasTableDailyUseContent = true,
            },
            new TypeCapabilities(),
            new BnrCapabilities
            {
                SupportsBnr = false,
                SupportsMute = false,
                SupportsStandby = false,
                SupportsStandbyAll = false,
                BnrSupportsAssigningRegion = false,
                ShouldAssignServiceCredentials = false,
                SupportsWebSettings = false,
                HasScrollableConfigurationWeb = false,
                ShouldUpdateTermsAndConditions = false
            },
            new DranoLorCapabilities
            {
                SupportsDeezer = false,
                SupportsTuneIn = false,
                SupportsSpotifyConnect = false
            },
            new PortableAudioCapabilities
            {
                BatteryLevel = true,
                DoNotResumeOnOtaFromBackground = false,
                MultiLevelTransparency = true,
                PlayType = PlayProductTypesEnum.DE6
            });

        /// <summary>
        /// Both sides must be on for an update, and the new OTA service is used. Left/right battery
        /// status, automatic standby and tone touch v2 are on, and the name limit is 22.
        /// PauseOnMaxTransparency is set to false, and the tutorial is on.
        /// </summary>
        public static Capabilities TelveRoE8Mk3 => new Capabilities(
            new SoundCapabilities{ SupportsTransparencyMode = true, SupportsTransparencyModeSettings = true, SupportsToneTouchPinch = false, PauseOnMaxTransparency = false},
            new SetupCapabilities
            {
                SupportsCast = false,
                SupportsSoftwareUpdateFromApp = false,
                SupportsColorPicker = true,
                SupportsTutorial = true,
                AllowBleSetup = true,
                HasTableDailyUseContent = true,
            },
            new TypeCapabilities(),
            new BnrCapabilities
            {
                SupportsBnr = false,
                SupportsMute = false,
                SupportsStandby = false,
                SupportsStandbyAll = false,
                BnrSupportsAssigningRegion = false,
                ShouldAssignServiceCredentials = false,
                SupportsWebSettings = false,
                HasScrollableConfigurationWeb = false,
                ShouldUpdateTermsAndConditions = false
            },
            new DranoLorCapabilities
            {
                SupportsDeezer = false,
                SupportsTuneIn = false,
                SupportsSpotifyConnect = false
            },
            new PortableAudioCapabilities
            {
                SupportsAutomaticStandby = true,
                BatteryLevel = true, 
                SupportsToneTouchV2 = true, 
                MultiLevelTransparency = true, 
                MaxNameLength = 22,
                SupportsLeftRightBatteryStatus = true,
                DoNotResumeOnOtaFromBackground = false,
                UseNewOtaService = true,
                PlayType = PlayProductTypesEnum.DE3,
                BothSidesMustBeTurnedOnToUpdate = true
            });

        /// <summary>
        /// Adds in-app pairing, a random UUID and AdvertisesAsBaldwin to the E8Mk3 portable set.
        /// TelveRoE8SportRenrenor differs from this profile only in PlayType.
        /// </summary>
        public static Capabilities TelveRoE8Sport => new Capabilities(
            new SoundCapabilities { SupportsTransparencyMode = true, SupportsTransparencyModeSettings = true, SupportsToneTouchPinch = false, PauseOnMaxTransparency = false},
            new SetupCapabilities
            {
                SupportsCast = false,
                SupportsSoftwareUpdateFromApp = false,
                SupportsColorPicker = true,
                AllowBleSetup = true,
                HasTableDailyUseContent = true,
                SupportsTutorial = true,
            },
            new TypeCapabilities(),
            new BnrCapabilities
            {
                SupportsBnr = false,
                SupportsMute = false,
                SupportsStandby = false,
                SupportsStandbyAll = false,
                BnrSupportsAssigningRegion = false,
                ShouldAssignServiceCredentials = false,
                SupportsWebSettings = false,
                HasScrollableConfigurationWeb = false,
                ShouldUpdateTermsAndConditions = false
            },
            new DranoLorCapabilities
            {
                SupportsDeezer = false,
                SupportsTuneIn = false,
                SupportsSpotifyConnect = false
            },
            new PortableAudioCapabilities
            {
                SupportsAutomaticStandby = true,
                SupportsLeftRightBatteryStatus = true,
                SupportsToneTouchV2 = true,
                SupportsInAppPairing = InAppPairingType.Supported,
                MultiLevelTransparency = true,
                MaxNameLength = 22,
                DoNotResumeOnOtaFromBackground = false,
                HasRandomUuid = true,
                UseNewOtaService = true,
                PlayType = PlayProductTypesEnum.DE5,
                AdvertisesAsBaldwin = true,
                BatteryLevel = true
            });

        /// <summary>
        /// Same as TelveRoE8Sport apart from PlayType.
        /// </summary>
        public static Capabilities TelveRoE8SportRenrenor => new Capabilities(
            new SoundCapabilities { SupportsTransparencyMode = true, SupportsTransparencyModeSettings = true, SupportsToneTouchPinch = false, PauseOnMaxTransparency = false},
            new SetupCapabilities
            {
                SupportsCast = false,
                SupportsSoftwareUpdateFromApp = false,
                SupportsColorPicker = true,
                AllowBleSetup = true,
                HasTableDailyUseContent = true,
                SupportsTutorial = true,
            },
            new TypeCapabilities(),
            new BnrCapabilities
            {
                SupportsBnr = false,
                SupportsMute = false,
                SupportsStandby = false,
                SupportsStandbyAll = false,
                BnrSupportsAssigningRegion = false,
                ShouldAssignServiceCredentials = false,
                SupportsWebSettings = false,
                HasScrollableConfigurationWeb = false,
                ShouldUpdateTermsAndConditions = false
            },
            new DranoLorCapabilities
            {
                SupportsDeezer = false,
                SupportsTuneIn = false,
                SupportsSpotifyConnect = false
            },
            new PortableAudioCapabilities
            {
                SupportsAutomaticStandby = true,
                SupportsLeftRightBatteryStatus = true,
                SupportsToneTouchV2 = true,
                SupportsInAppPairing = InAppPairingType.Supported,
                MultiLevelTransparency = true,
                MaxNameLength = 22,
                DoNotResumeOnOtaFromBackground = false,
                HasRandomUuid = true,
                UseNewOtaService = true,
                PlayType = PlayProductTypesEnum.DE5Rapha,
                AdvertisesAsBaldwin = true,
                BatteryLevel = true
            });
        
        
        /// <summary>
        /// ANC presets are gated at 5.3.7 through info.ProductSoftwareVersion(). 5.3.6 fails, while
        /// 5.3.7, 5.3.10 and 5.4 pass, because each part compares as an integer. Among DE9, DE14,
        /// DE10 and its variants, and DE11, only DE9 and DE14 set HasRandomUuid to false.
        /// SupportsAnc and HasAncInSurroundings are false while call settings are on. CanSwapCase
        /// is on, but earbud swapping and case updates are not set.
        /// </summary>
        public static Capabilities DE9 => new Capabilities(
            new SoundCapabilities
            {
                SupportsTransparencyMode = true,
                SupportsTransparencyModeSettings = true,
                SupportsToneTouchPinch = false,
                PauseOnMaxTransparency = false,
                SupportsAnc = false,
                HasAncInSurroundings = false,
                SupportsCallSettings = true,
            },
            new SetupCapabilities
            {
                SupportsCast = false,
                SupportsSoftwareUpdateFromApp = false,
                SupportsColorPicker = true,
                AllowBleSetup = true,
                HasTableDailyUseContent = true,
                SupportsTutorial = true,
            },
            new TypeCapabilities { ProductNotReleased = true, FastpairDisconnectBaldwin = true},
            new BnrCapabilities
            {
                SupportsBnr = false,
                SupportsMute = false,
                SupportsStandby = false,
                SupportsStandbyAll = false,
                BnrSupportsAssigningRegion = false,
                ShouldAssignServiceCredentials = false,
                SupportsWebSettings = false,
                HasScrollableConfigurationWeb = false,
                ShouldUpdateTermsAndConditions = false
            },
            new DranoLorCapabilities
            {
                SupportsDeezer = false,
                SupportsTuneIn = false,
                SupportsSpotifyConnect = false
            },
            new PortableAudioCapabilities
            {
                BothSidesMustBeTurnedOnToUpdate = true,
                SupportsAutomaticStandby = true,
                SupportsLeftRightBatteryStatus = true,
                SupportsToneTouchV2 = true,
                SupportsInAppPairing = InAppPairingType.Supported,
                MultiLevelTransparency = true,
                MaxNameLength = 22,
                DoNotResumeOnOtaFromBackground = false,
                HasRandomUuid = false,
                UseNewOtaService = true,
                PlayType = PlayProductTypesEnum.DE9,
                AdvertisesAsBaldwin = true,
                BatteryLevel = true,
                HasCleverCase = true,
                CanSwapCase = true,
                SupportsVoiceAssistant = false,
                SupportsAncPresets = info => info.ProductSoftwareVersion() >= new Version(5, 3, 7),
            });
        
        /// <summary>
        /// Compared with DE9, adaptive ANC is on, and CanSwapCase, FastpairDisconnectBaldwin and
        /// ANC presets are not set.
        /// </summary>
        public static Capabilities DE14 => new Capabilities(
            new SoundCapabilities
            {
                SupportsTransparencyMode = true,
                SupportsTransparencyModeSettings = true,
                SupportsToneTouchPinch = false,
                PauseOnMaxTransparency = false,
                SupportsAnc = false,
                HasAncInSurroundings = false,
                SupportsCallSettings = true,
                HasAdaptiveAnc = true
            },
            new SetupCapabilities
            {
                SupportsCast = false,
                SupportsSoftwareUpdateFromApp = false,
                SupportsColorPicker = true,
                AllowBleSetup = true,
                HasTableDailyUseContent = true,
                SupportsTutorial = true,
            },
            new TypeCapabilities { ProductNotReleased = true },
            new BnrCapabilities
            {
                SupportsBnr = false,
                SupportsMute = false,
                SupportsStandby = false,
                SupportsStandbyAll = false,
                BnrSupportsAssigningRegion = false,
                ShouldAssignServiceCredentials = false,
                SupportsWebSettings = false,
                HasScrollableConfigurationWeb = false,
                ShouldUpdateTermsAndConditions = false
            },
            new DranoLorCapabilities
            {
                SupportsDeezer = false,
                SupportsTuneIn = false,
                SupportsSpotifyConnect = false
            },
            new PortableAudioCapabilities
            {
                BothSidesMustBeTurnedOnToUpdate = true,
                SupportsAutomaticStandby = true,
                SupportsLeftRightBatteryStatus = true,
                SupportsToneTouchV2 = true,
                SupportsInAppPairing = InAppPairingType.Supported,
                MultiLevelTransparency = true,
                MaxNameLength = 22,
                DoNotResumeOnOtaFromBackground = false,
                HasRandomUuid = false,
                UseNewOtaService = true,
                PlayType = PlayProductTypesEnum.DE14,
                AdvertisesAsBaldwin = true,
                BatteryLevel = true,
                HasCleverCase = true,
                SupportsVoiceAssistant = false
            });
        
        /// <summary>
        /// Remaining battery time starts at 5.2.1 and reads the version through
        /// info.ProductSoftwareVersion(). Wind-noise reduction and one-earbud operation start at
        /// 5.5.0 and take the version directly. ANC presets are on for every firmware. Worked
        /// example for 5.3.0: remaining time is on, wind-noise reduction and one-earbud operation
        /// are off. The name limit is 18, below the 22 of DE9 and DE14. The case can be swapped and
        /// updated, and the earbuds can be swapped.
        /// </summary>
        public static Capabilities DE10 => new Capabilities(
            new SoundCapabilities
            {
                SupportsTransparencyMode = true,
                SupportsTransparencyModeSettings = true,
                SupportsToneTouchPinch = false,
                PauseOnMaxTransparency = false,
                SupportsAnc = false,
                HasAncInSurroundings = false,
                SupportsCallSettings = true,
                HasAdaptiveAnc = true
            },
            new SetupCapabilities
            {
                SupportsCast = false,
                SupportsSoftwareUpdateFromApp = false,
                SupportsColorPicker = true,
                AllowBleSetup = true,
                HasTableDailyUseContent = true,
                SupportsTutorial = true,
                SupportsExtendedWarranty = true,
            },
            new TypeCapabilities { ProductNotReleased = true, FastpairDisconnectBaldwin = true },
            new BnrCapabilities
            {
                SupportsBnr = false,
                SupportsMute = false,
                SupportsStandby = false,
                SupportsStandbyAll = false,
                BnrSupportsAssigningRegion = false,
                ShouldAssignServiceCredentials = false,
                SupportsWebSettings = false,
                HasScrollableConfigurationWeb = false,
                ShouldUpdateTermsAndConditions = false
            },
            new DranoLorCapabilities
            {
                SupportsDeezer = false,
                SupportsTuneIn = false,
                SupportsSpotifyConnect = false
            },
            new PortableAudioCapabilities
            {
                BothSidesMustBeTurnedOnToUpdate = true,
                SupportsAutomaticStandby = true,
                SupportsLeftRightBatteryStatus = true,
                SupportsToneTouchV2 = true,
                SupportsInAppPairing = InAppPairingType.Supported,
                MultiLevelTransparency = true,
                DoNotResumeOnOtaFromBackground = false,
                HasRandomUuid = true,
                UseNewOtaService = true,
                PlayType = PlayProductTypesEnum.DE10,
                AdvertisesAsBaldwin = true,
                BatteryLevel = true,
                HasCleverCase = true,
                CanSwapCase = true,
                CanSwapEarbuds = true,
                CanUpdateCase = true,
                ShowCaseUpdateWarning = true,
                SupportsVoiceAssistant = false,
                SupportsAncPresets = pi => true,
                SupportsBatteryRemainingTime = info => info.ProductSoftwareVersion() >= new Version(5, 2, 1),
                ShouldHideFullyChargedTextWhenCharging = true,
                SupportsWindNoiseReduction = v => v >= new Version(5, 5, 0),
                SupportsOneEarbudOperation = v => v >= new Version(5, 5, 0),
                MaxNameLength = 18
            });

        /// <summary>
        /// Remaining battery time is gated at 1.0.0. The two-part 1.0 compares below it and gets no
        /// remaining time, while 1.0.0 and 1.1 pass. Wind-noise reduction is false for every
        /// firmware and one-earbud operation is not set. Case swapping, earbud swapping and case
        /// updates are off. Color picker, tutorial and extended warranty are off as well, unlike
        /// DE10.
        /// </summary>
        public static Capabilities DE10_WFH_UC => new Capabilities(
            new SoundCapabilities
            {
                SupportsTransparencyMode = true,
                SupportsTransparencyModeSettings = true,
                SupportsToneTouchPinch = false,
                PauseOnMaxTransparency = false,
                SupportsAnc = false,
                HasAncInSurroundings = false,
                SupportsCallSettings = true,
                HasAdaptiveAnc = true
            },
            new SetupCapabilities
            {
                SupportsCast = false,
                SupportsSoftwareUpdateFromApp = false,
                SupportsColorPicker = false,
                AllowBleSetup = true,
                HasTableDailyUseContent = true,
                SupportsTutorial = false,
                SupportsExtendedWarranty = false,
            },
            new TypeCapabilities { ProductNotReleased = true, FastpairDisconnectBaldwin = true },
            new BnrCapabilities
            {
                SupportsBnr = false,
                SupportsMute = false,
                SupportsStandby = false,
                SupportsStandbyAll = false,
                BnrSupportsAssigningRegion = false,
                ShouldAssignServiceCredentials = false,
                SupportsWebSettings = false,
                HasScrollableConfigurationWeb = false,
                ShouldUpdateTermsAndConditions = false
            },
            new DranoLorCapabilities
            {
                SupportsDeezer = false,
                SupportsTuneIn = false,
                SupportsSpotifyConnect = false
            },
            new PortableAudioCapabilities
            {
                BothSidesMustBeTurnedOnToUpdate = true,
                SupportsAutomaticStandby = true,
                SupportsLeftRightBatteryStatus = true,
                SupportsToneTouchV2 = true,
                SupportsInAppPairing = InAppPairingType.Supported,
                MultiLevelTransparency = true,
                DoNotResumeOnOtaFromBackground = false,
                HasRandomUuid = true,
                UseNewOtaService = true,
                PlayType = PlayProductTypesEnum.DE10_WFH_UC,
                AdvertisesAsBaldwin = true,
                BatteryLevel = true,
                HasCleverCase = true,
                CanSwapCase = false,
                CanSwapEarbuds = false,
                CanUpdateCase = false,
                ShowCaseUpdateWarning = true,
                SupportsVoiceAssistant = false,
                SupportsAncPresets = pi => true,
                SupportsBatteryRemainingTime = info => info.ProductSoftwareVersion() >= new Version(1, 0, 0),
                ShouldHideFullyChargedTextWhenCharging = true,
                SupportsWindNoiseReduction = v => false,
                MaxNameLength = 18
            });

        /// <summary>
        /// Same as DE10_WFH_UC apart from PlayType.
        /// </summary>
        public static Capabilities DE10_WFH_MS => new Capabilities(
            new SoundCapabilities
            {
                SupportsTransparencyMode = true,
                SupportsTransparencyModeSettings = true,
                SupportsToneTouchPinch = false,
                PauseOnMaxTransparency = false,
                SupportsAnc = false,
                HasAncInSurroundings = false,
                SupportsCallSettings = true,
                HasAdaptiveAnc = true
            },
            new SetupCapabilities
            {
                SupportsCast = false,
                SupportsSoftwareUpdateFromApp = false,
                SupportsColorPicker = false,
                AllowBleSetup = true,
                HasTableDailyUseContent = true,
                SupportsTutorial = false,
                SupportsExtendedWarranty = false,
            },
            new TypeCapabilities { ProductNotReleased = true , FastpairDisconnectBaldwin = true},
            new BnrCapabilities
            {
                SupportsBnr = false,
                SupportsMute = false,
                SupportsStandby = false,
                SupportsStandbyAll = false,
                BnrSupportsAssigningRegion = false,
                ShouldAssignServiceCredentials = false,
                SupportsWebSettings = false,
                HasScrollableConfigurationWeb = false,
                ShouldUpdateTermsAndConditions = false
            },
            new DranoLorCapabilities
            {
                SupportsDeezer = false,
                SupportsTuneIn = false,
                SupportsSpotifyConnect = false
            },
            new PortableAudioCapabilities
            {
                BothSidesMustBeTurnedOnToUpdate = true,
                SupportsAutomaticStandby = true,
                SupportsLeftRightBatteryStatus = true,
                SupportsToneTouchV2 = true,
                SupportsInAppPairing = InAppPairingType.Supported,
                MultiLevelTransparency = true,
                DoNotResumeOnOtaFromBackground = false,
                HasRandomUuid = true,
                UseNewOtaService = true,
                PlayType = PlayProductTypesEnum.DE10_WFH_MS,
                AdvertisesAsBaldwin = true,
                BatteryLevel = true,
                HasCleverCase = true,
                CanSwapCase = false,
                CanSwapEarbuds = false,
                CanUpdateCase = false,
                ShowCaseUpdateWarning = true,
                SupportsVoiceAssistant = false,
                SupportsAncPresets = pi => true,
                SupportsBatteryRemainingTime = info => info.ProductSoftwareVersion() >= new Version(1, 0, 0), 
                ShouldHideFullyChargedTextWhenCharging = true,
                SupportsWindNoiseReduction = v => false,
                MaxNameLength = 18
            });

        /// <summary>
        /// The sound section does not set call settings, unlike DE10. The firmware gates are
        /// wind-noise reduction at 5.1.5, voice language at 5.2.3, peripherals history at 1.1.0 and
        /// remaining time at 1.0.0. Worked example for 5.2.0: wind-noise reduction, peripherals
        /// history and remaining time are on, voice language is off. The case can be updated but
        /// not swapped. DE10_Calranex_950_MS differs only in PlayType and in a name limit of 28
        /// instead of 26.
        /// </summary>
        public static Capabilities DE10_Calranex_950 => new Capabilities(
            new SoundCapabilities
            {
                SupportsTransparencyMode = true,
                SupportsTransparencyModeSettings = true,
                SupportsToneTouchPinch = false,
                PauseOnMaxTransparency = false,
                SupportsAnc = false,
                HasAncInSurroundings = false,
                HasAdaptiveAnc = true
            },
            new SetupCapabilities
            {
                SupportsCast = false,
                SupportsSoftwareUpdateFromApp = false,
                SupportsColorPicker = false,
                AllowBleSetup = true,
                HasTableDailyUseContent = true,
                SupportsTutorial = false,
                SupportsExtendedWarranty = false,
            },
            new TypeCapabilities { ProductNotReleased = true, FastpairDisconnectBaldwin = true },
            new BnrCapabilities
            {
                SupportsBnr = false,
                SupportsMute = false,
                SupportsStandby = false,
                SupportsStandbyAll = false,
                BnrSupportsAssigningRegion = false,
                ShouldAssignServiceCredentials = false,
                SupportsWebSettings = false,
                HasScrollableConfigurationWeb = false,
                ShouldUpdateTermsAndConditions = false
            },
            new DranoLorCapabilities
            {
                SupportsDeezer = false,
                SupportsTuneIn = false,
                SupportsSpotifyConnect = false
            },
            new PortableAudioCapabilities
            {
                SupportsPlayProofOfOwnership = true,
                SupportsPlayPromptsConfiguration = true,
                SupportsGestureCustomisation = true,
                BothSidesMustBeTurnedOnToUpdate = true,
                SupportsAutomaticStandby = true,
                SupportsLeftRightBatteryStatus = true,
                SupportsToneTouchV2 = true,
                SupportsInAppPairing = InAppPairingType.Supported,
                MultiLevelTransparency = true,
                DoNotResumeOnOtaFromBackground = false,
                HasRandomUuid = true,
                UseNewOtaService = true,
                PlayType = PlayProductTypesEnum.CALRANEX950,
                AdvertisesAsBaldwin = true,
                BatteryLevel = true,
                HasCleverCase = true,
                CanSwapCase = false,
                CanSwapEarbuds = false,
                CanUpdateCase = true,
                ShowCaseUpdateWarning = true,
                SupportsVoiceAssistant = false,
                SupportsAncPresets = pi => true,
                SupportsBatteryRemainingTime = info => info.ProductSoftwareVersion() >= new Version(1, 0, 0), 
                ShouldHideFullyChargedTextWhenCharging = true,
                SupportsWindNoiseReduction = v => v >= new Version(5, 1, 5),
                SupportsPlayPanicLogs = true,
                MaxNameLength = 26,
                SupportsDevicePeripheralsHistory = v => v >= new Version(1, 1, 0),
                SupportsAudioSourceInfo = true,
                SupportsVoiceLanguage = v => v >= new Version(5, 2, 3)
            });

        /// <summary>
        /// Same as DE10_Calranex_950 apart from PlayType and a MaxNameLength of 28.
        /// </summary>
        public static Capabilities DE10_Calranex_950_MS => new Capabilities(
            new SoundCapabilities
            {
                SupportsTransparencyMode = true,
                SupportsTransparencyModeSettings = true,
                SupportsToneTouchPinch = false,
                PauseOnMaxTransparency = false,
                SupportsAnc = false,
                HasAncInSurroundings = false,
                HasAdaptiveAnc = true
            },
            new SetupCapabilities
            {
                SupportsCast = false,
                SupportsSoftwareUpdateFromApp = false,
                SupportsColorPicker = false,
                AllowBleSetup = true,
                HasTableDailyUseContent = true,
                SupportsTutorial = false,
                SupportsExtendedWarranty = false,
            },
            new TypeCapabilities { ProductNotReleased = true, FastpairDisconnectBaldwin = true },
            new BnrCapabilities
            {
                SupportsBnr = false,
                SupportsMute = false,
                SupportsStandby = false,
                SupportsStandbyAll = false,
                BnrSupportsAssigningRegion = false,
                ShouldAssignServiceCredentials = false,
                SupportsWebSettings = false,
                HasScrollableConfigurationWeb = false,
                ShouldUpdateTermsAndConditions = false
            },
            new DranoLorCapabilities
            {
                SupportsDeezer = false,
                SupportsTuneIn = false,
                SupportsSpotifyConnect = false
            },
            new PortableAudioCapabilities
            {
                SupportsPlayProofOfOwnership = true,
                SupportsPlayPromptsConfiguration = true,
                SupportsGestureCustomisation = true,
                BothSidesMustBeTurnedOnToUpdate = true,
                SupportsAutomaticStandby = true,
                SupportsLeftRightBatteryStatus = true,
                SupportsToneTouchV2 = true,
                SupportsInAppPairing = InAppPairingType.Supported,
                MultiLevelTransparency = true,
                DoNotResumeOnOtaFromBackground = false,
                HasRandomUuid = true,
                UseNewOtaService = true,
                PlayType = PlayProductTypesEnum.CALRANEX950_MS,
                AdvertisesAsBaldwin = true,
                BatteryLevel = true,
                HasCleverCase = true,
                CanSwapCase = false,
                CanSwapEarbuds = false,
                CanUpdateCase = true,
                ShowCaseUpdateWarning = true,
                SupportsVoiceAssistant = false,
                SupportsAncPresets = pi => true,
                SupportsBatteryRemainingTime = info => info.ProductSoftwareVersion() >= new Version(1, 0, 0), 
                ShouldHideFullyChargedTextWhenCharging = true,
                SupportsWindNoiseReduction = v => v >= new Version(5, 1, 5),
                SupportsPlayPanicLogs = true,
                MaxNameLength = 28,
                SupportsDevicePeripheralsHistory = v => v >= new Version(1, 1, 0),
                SupportsAudioSourceInfo = true,
                SupportsVoiceLanguage = v => v >= new Version(5, 2, 3)
            });

        /// <summary>
        /// Every version gate here sits at 1.0.0. A version passes once it compares at or above
        /// that, so 1.0.0, 1.0.1 and the two-part 1.5 pass. The two-part 1.0 fails, because its
        /// build of -1 is below 0. Adaptive ANC is explicitly off and ProductNotReleased is
        /// explicitly false. The DE10-family profiles above set these to true instead. Case and
        /// earbud swapping and case updates are all on.
        /// </summary>
        public static Capabilities DE11 => new Capabilities(
            new SoundCapabilities
            {
                SupportsTransparencyMode = true,
                SupportsTransparencyModeSettings = true,
                SupportsToneTouchPinch = false,
                PauseOnMaxTransparency = false,
                SupportsAnc = false,
                HasAncInSurroundings = false,
                SupportsCallSettings = true,
                HasAdaptiveAnc = false
            },
            new SetupCapabilities
            {
                SupportsCast = false,
                SupportsSoftwareUpdateFromApp = false,
                SupportsColorPicker = false,
                AllowBleSetup = true,
                HasTableDailyUseContent = true,
                SupportsTutorial = false,
                SupportsExtendedWarranty = true,
            },
            new TypeCapabilities { ProductNotReleased = false, FastpairDisconnectBaldwin = true },
            new BnrCapabilities
            {
                SupportsBnr = false,
                SupportsMute = false,
                SupportsStandby = false,
                SupportsStandbyAll = false,
                BnrSupportsAssigningRegion = false,
                ShouldAssignServiceCredentials = false,
                SupportsWebSettings = false,
                HasScrollableConfigurationWeb = false,
                ShouldUpdateTermsAndConditions = false
            },
            new DranoLorCapabilities
            {
                SupportsDeezer = false,
                SupportsTuneIn = false,
                SupportsSpotifyConnect = false
            },
            new PortableAudioCapabilities
            {
                BothSidesMustBeTurnedOnToUpdate = true,
                SupportsAutomaticStandby = true,
                SupportsLeftRightBatteryStatus = true,
                SupportsToneTouchV2 = true,
                SupportsInAppPairing = InAppPairingType.Supported,
                MultiLevelTransparency = true,
                DoNotResumeOnOtaFromBackground = false,
                HasRandomUuid = true,
                UseNewOtaService = true,
                PlayType = PlayProductTypesEnum.DE11,
                AdvertisesAsBaldwin = true,
                BatteryLevel = true,
                HasCleverCase = true,
                CanSwapCase = true,
                CanSwapEarbuds = true,
                CanUpdateCase = true,
                ShowCaseUpdateWarning = true,
                SupportsVoiceAssistant = false,
                SupportsAncPresets = pi => true,
                SupportsBatteryRemainingTime = info => info.ProductSoftwareVersion() >= new Version(1, 0, 0),
                ShouldHideFullyChargedTextWhenCharging = true,
                SupportsWindNoiseReduction = v => v >= new Version(1, 0, 0),
                SupportsOneEarbudOperation = v => v >= new Version(1, 0, 0),
                MaxNameLength = 28,
                SupportsDevicePeripheralsHistory = v => v >= new Version(1, 0, 0)
            });

        /// <summary>
        /// Same shape as TelveRoE8Mk2 without multi-level transparency, and with its own
        /// PlayType.
        /// </summary>
        public static Capabilities TelveRoE8Mk2Motion => new Capabilities(
            new SoundCapabilities{ SupportsTransparencyMode = true, SupportsTransparencyModeSettings = true, SupportsToneTouchPinch = false},
            new SetupCapabilities
            {
                SupportsCast = false,
                SupportsSoftwareUpdateFromApp = false,
                SupportsColorPicker = true,
                AllowBleSetup = true,
                HasTableDailyUseContent = true,
            },
            new TypeCapabilities(),
            new BnrCapabilities
            {
                SupportsBnr = false,
                SupportsMute = false,
                SupportsStandby = false,
                SupportsStandbyAll = false,
                BnrSupportsAssigningRegion = false,
                ShouldAssignServiceCredentials = false,
                SupportsWebSettings = false,
                HasScrollableConfigurationWeb = false,
                ShouldUpdateTermsAndConditions = false
            },
            new DranoLorCapabilities
            {
                SupportsDeezer = false,
                SupportsTuneIn = false,
                SupportsSpotifyConnect = false
            },
            new PortableAudioCapabilities
            {
                BatteryLevel = true,
                DoNotResumeOnOtaFromBackground = false,
                PlayType = PlayProductTypesEnum.DE4
            });

        /// <summary>
        /// ANC is the only sound flag set. TelveRoH8i adds transparency and gated proximity
        /// sensors.
        /// </summary>
        public static Capabilities TelveRoH8 => new Capabilities(
            new SoundCapabilities { SupportsAnc = true},
            new SetupCapabilities
            {
                SupportsCast = false,
                SupportsSoftwareUpdateFromApp = false,
                SupportsColorPicker = true,
                AllowBleSetup = true
            },
            new TypeCapabilities(),
            new BnrCapabilities
            {
                SupportsBnr = false,
                SupportsMute = false,
                SupportsStandby = false,
                SupportsStandbyAll = false,
                BnrSupportsAssigningRegion = false,
                ShouldAssignServiceCredentials = false,
                SupportsWebSettings = false,
                HasScrollableConfigurationWeb = false,
                ShouldUpdateTermsAndConditions = false
            },
            new DranoLorCapabilities
            {
                SupportsDeezer = false,
                SupportsTuneIn = false,
                SupportsSpotifyConnect = false
            },
            new PortableAudioCapabilities
            {
                BatteryLevel = true,
                DoNotResumeOnOtaFromBackground = false,
                PlayType = PlayProductTypesEnum.HP2
            });

        /// <summary>
        /// Proximity sensors compare the raw version with 5.0.7. 5.0.7 and 5.1 pass, while 5.0.6
        /// and the two-part 5.0 fail. The sound section adds transparency to the ANC that H8 has.
        /// </summary>
        public static Capabilities TelveRoH8i => new Capabilities(
            new SoundCapabilities { SupportsTransparencyMode = true, SupportsAnc = true},
            new SetupCapabilities
            {
                SupportsCast = false,
                SupportsSoftwareUpdateFromApp = false,
                SupportsColorPicker = true,
                AllowBleSetup = true
            },
            new TypeCapabilities(),
            new BnrCapabilities
            {
                SupportsBnr = false,
                SupportsMute = false,
                SupportsStandby = false,
                SupportsStandbyAll = false,
                BnrSupportsAssigningRegion = false,
                ShouldAssignServiceCredentials = false,
                SupportsWebSettings = false,
                HasScrollableConfigurationWeb = false,
                ShouldUpdateTermsAndConditions = false
            },
            new DranoLorCapabilities
            {
                SupportsDeezer = false,
                SupportsTuneIn = false,
                SupportsSpotifyConnect = false
            },
            new PortableAudioCapabilities
            {
                BatteryLevel = true,
                DoNotResumeOnOtaFromBackground = false,
                PlayType = PlayProductTypesEnum.HP14,
                SupportsProximitySensors = s => s >= new Version(5, 0, 7)
            });

        /// <summary>
        /// Same shape as TelveRoH8 with its own PlayType.
        /// </summary>
        public static Capabilities TelveRoH9 => new Capabilities(
            new SoundCapabilities { SupportsAnc = true},
            new SetupCapabilities
            {
                SupportsCast = false,
                SupportsSoftwareUpdateFromApp = false,
                SupportsColorPicker = true,
                AllowBleSetup = true
            },
            new TypeCapabilities(),
            new BnrCapabilities
            {
                SupportsBnr = false,
                SupportsMute = false,
                SupportsStandby = false,
                SupportsStandbyAll = false,
                BnrSupportsAssigningRegion = false,
                ShouldAssignServiceCredentials = false,
                SupportsWebSettings = false,
                HasScrollableConfigurationWeb = false,
                ShouldUpdateTermsAndConditions = false
            },
            new DranoLorCapabilities
            {
                SupportsDeezer = false,
                SupportsTuneIn = false,
                SupportsSpotifyConnect = false
            },
            new PortableAudioCapabilities
            {
                BatteryLevel = true,
                DoNotResumeOnOtaFromBackground = false,
                PlayType = PlayProductTypesEnum.HP15
            });

        /// <summary>
        /// Proximity sensors are on for every firmware. Content awareness starts at 5.0 and reads
        /// through info.ProductSoftwareVersion(), so 4.9.x fails and 5.0 or later passes. This is
        /// the only H-series profile in this file that sets IsContentAware.
        /// </summary>
        public static Capabilities TelveRoH9i => new Capabilities(
            new SoundCapabilities { SupportsAnc = true, SupportsTransparencyMode = true},
            new SetupCapabilities
            {
                SupportsCast = false,
                SupportsSoftwareUpdateFromApp = false,
                SupportsColorPicker = true,
                AllowBleSetup = true
            },
            new TypeCapabilities(),
            new BnrCapabilities
            {
                SupportsBnr = false,
                SupportsMute = false,
                SupportsStandby = false,
                SupportsStandbyAll = false,
                BnrSupportsAssigningRegion = false,
                ShouldAssignServiceCredentials = false,
                SupportsWebSettings = false,
                HasScrollableConfigurationWeb = false,
                ShouldUpdateTermsAndConditions = false
            },
            new DranoLorCapabilities
            {
                SupportsDeezer = false,
                SupportsTuneIn = false,
                SupportsSpotifyConnect = false,
                IsContentAware = info => info.ProductSoftwareVersion() >= new Version(5, 0)
            },
            new PortableAudioCapabilities
            {
                BatteryLevel = true,
                DoNotResumeOnOtaFromBackground = false,
                PlayType = PlayProductTypesEnum.HP12,
                SupportsProximitySensors = pSver => true
            });

        /// <summary>
        /// Unlike the earlier H-series profiles, DoNotResumeOnOtaFromBackground is true and
        /// automatic standby is on. A pre-update warning page is flagged as well. The non-GVA
        /// variant drops the voice assistant, the pre-update page and the
        /// ready-for-Google-Assistant flag.
        /// </summary>
        public static Capabilities TelveRoH9Gen3 => new Capabilities(
            new SoundCapabilities { SupportsTransparencyMode = true, SupportsAnc = true},
            new SetupCapabilities
            {
                SupportsCast = false,
                SupportsSoftwareUpdateFromApp = false,
                SupportsColorPicker = true,
                AllowBleSetup = true
            },
            new TypeCapabilities(),
            new BnrCapabilities
            {
                SupportsBnr = false,
                SupportsMute = false,
                SupportsStandby = false,
                SupportsStandbyAll = false,
                BnrSupportsAssigningRegion = false,
                ShouldAssignServiceCredentials = false,
                SupportsWebSettings = false,
                HasScrollableConfigurationWeb = false,
                ShouldUpdateTermsAndConditions = false
            },
            new DranoLorCapabilities
            {
                SupportsDeezer = false,
                SupportsTuneIn = false,
                SupportsSpotifyConnect = false
            },
            new PortableAudioCapabilities
            {
                SupportsVoiceAssistant = true,
                SupportsAutomaticStandby = true,
                BatteryLevel = true,
                DoNotResumeOnOtaFromBackground = true,
                PlayType = PlayProductTypesEnum.DH8,
                HasPreUpdateWarningPage = true,
                SupportsReadyForGoogleAssistant = true
            });

        /// <summary>
        /// TelveRoH9Gen3 without the voice-assistant, pre-update-page and
        /// ready-for-Google-Assistant flags.
        /// </summary>
        public static Capabilities TelveRoH9Gen3NonGva => new Capabilities(
            new SoundCapabilities { SupportsTransparencyMode = true, SupportsAnc = true},
            new SetupCapabilities
            {
                SupportsCast = false,
                SupportsSoftwareUpdateFromApp = false,
                SupportsColorPicker = true,
                AllowBleSetup = true
            },
            new TypeCapabilities(),
            new BnrCapabilities
            {
                SupportsBnr = false,
                SupportsMute = false,
                SupportsStandby = false,
                SupportsStandbyAll = false,
                BnrSupportsAssigningRegion = false,
                ShouldAssignServiceCredentials = false,
                SupportsWebSettings = false,
                HasScrollableConfigurationWeb = false,
                ShouldUpdateTermsAndConditions = false
            },
            new DranoLorCapabilities
            {
                SupportsDeezer = false,
                SupportsTuneIn = false,
                SupportsSpotifyConnect = false
            },
            new PortableAudioCapabilities
            {
                SupportsAutomaticStandby = true,
                BatteryLevel = true,
                DoNotResumeOnOtaFromBackground = true,
                PlayType = PlayProductTypesEnum.DH8NonGva
            });

        /// <summary>
        /// DH3, DH2, DH2PS, DH5, Calranex980 and the two TortaniaPortal profiles all set
        /// SupportsBaldwin, FastpairDisconnectBaldwin and HasRandomUuid. They also set
        /// WaitForLostConnectionAfterSoftwareUpdate to false and DoNotResumeOnOtaFromBackground to
        /// true. In this profile, battery health and temperature read-out return false for every
        /// firmware, and wind-noise reduction starts at 6.0.0.
        /// </summary>
        public static Capabilities TelveRoDH3 => new Capabilities(
            new SoundCapabilities { SupportsTransparencyMode = false, SupportsAnc = false, SupportsToneTouchPinch = false, HasAdaptiveAnc = false},
            new SetupCapabilities
            {
                SupportsCast = false,
                SupportsSoftwareUpdateFromApp = false,
                SupportsColorPicker = true,
                AllowBleSetup = true
            },
            new TypeCapabilities { SupportsBaldwin = true, FastpairDisconnectBaldwin = true, HasBatteryHealth = info => false, HasTemperatureReadOut = info => false},
            new BnrCapabilities
            {
                SupportsBnr = false,
                SupportsMute = false,
                SupportsStandby = false,
                SupportsStandbyAll = false,
                BnrSupportsAssigningRegion = false,
                ShouldAssignServiceCredentials = false,
                SupportsWebSettings = false,
                HasScrollableConfigurationWeb = false,
                ShouldUpdateTermsAndConditions = false
            },
            new DranoLorCapabilities
            {
                SupportsDeezer = false,
                SupportsTuneIn = false,
                SupportsSpotifyConnect = false
            },
            new PortableAudioCapabilities
            {
                SupportsAutomaticStandby = true,
                BatteryLevel = true,
                HasRandomUuid = true,
                DoNotResumeOnOtaFromBackground = true,
                BaldwinType = BaldwinProductTypesEnum.DH3,
                WaitForLostConnectionAfterSoftwareUpdate = false,
                SupportsInAppPairing = InAppPairingType.Supported,
                SupportsWindNoiseReduction = v => v >= new Version(6, 0, 0),
                SupportsAudioSourceInfo = true
            });
        
        /// <summary>
        /// Single owner is required from 1.5.3 and content awareness starts at 1.1. Battery health
        /// compares with the two-part 2.0, while wind-noise reduction compares with the three-part
        /// 2.0.0. A firmware reported as 2.0 therefore passes the battery-health gate but fails the
        /// wind-noise gate, and 2.0.0 passes both. Worked example for 1.6.0: single owner and
        /// content awareness are on, battery health and wind-noise reduction are off. Xbox is
        /// flagged in both the setup and the portable sections.
        /// </summary>
        public static Capabilities TelveRoDH2 => new Capabilities(
            new SoundCapabilities { SupportsTransparencyMode = false, SupportsAnc = false, HasAdaptiveAnc = false, HasEqualizer = true},
            new SetupCapabilities
            {
                SupportsCast = false,
                SupportsSoftwareUpdateFromApp = false,
                SupportsColorPicker = true,
                AllowBleSetup = true,
                SupportsXboxPairing = true,
                RequiresSingleOwner = v => v >= new Version(1, 5, 3),
                SupportsTutorial = true
            },
            new TypeCapabilities
            {
                SupportsBaldwin = true,
                SupportsTroubleShooting = true,
                FastpairDisconnectBaldwin = true,
                HasBatteryHealth = info => info.ProductSoftwareVersion() >= new Version(2, 0),
                HasTemperatureReadOut = info => false,
                ReloadControl = true
            },
            new BnrCapabilities
            {
                SupportsBnr = false,
                SupportsMute = false,
                SupportsStandby = false,
                SupportsStandbyAll = false,
                BnrSupportsAssigningRegion = false,
                ShouldAssignServiceCredentials = false,
                SupportsWebSettings = false,
                HasScrollableConfigurationWeb = false,
                ShouldUpdateTermsAndConditions = false
            },
            new DranoLorCapabilities
            {
                SupportsDeezer = false,
                SupportsTuneIn = false,
                SupportsSpotifyConnect = false,
                IsContentAware = info => info.ProductSoftwareVersion() >= new Version(1, 1)
            },
            new PortableAudioCapabilities
            {
                SupportsAutomaticStandby = true,
                BatteryLevel = true,
                HasRandomUuid = true,
                DoNotResumeOnOtaFromBackground = true,
                BaldwinType = BaldwinProductTypesEnum.DH2,
                SupportsXbox = true,
                WaitForLostConnectionAfterSoftwareUpdate = false,
                SupportsInAppPairing = InAppPairingType.Supported,
                SupportsAudioSourceInfo = true,
                SupportsWindNoiseReduction = v => v >= new Version(2, 0, 0)
            });
        
        /// <summary>
        /// Single owner is required on every firmware, and in-app pairing is Late instead of
        /// Supported. The tutorial is off. Battery health, temperature read-out and wind-noise
        /// reduction share the 1.1.4 gate, so 1.1.3 has none of them and 1.1.4 has all three. Xbox
        /// flags are not set, and equalizer presets are held on the product.
        /// </summary>
        public static Capabilities TelveRoDH2PS => new Capabilities(
            new SoundCapabilities { SupportsTransparencyMode = false, SupportsAnc = false, HasAdaptiveAnc = false,HasEqualizer = true },
            new SetupCapabilities
            {
                SupportsCast = false,
                SupportsSoftwareUpdateFromApp = false,
                SupportsColorPicker = true,
                AllowBleSetup = true,
                RequiresSingleOwner = v => true,
                SupportsTutorial = false
            },
            new TypeCapabilities
            {
                SupportsBaldwin = true,
                SupportsTroubleShooting = true,
                FastpairDisconnectBaldwin = true,
                HasBatteryHealth = info => info.ProductSoftwareVersion() >= new Version(1, 1, 4), 
                HasTemperatureReadOut = info => info.ProductSoftwareVersion() >= new Version(1, 1, 4), 
                ReloadControl = true
            },
            new BnrCapabilities
            {
                SupportsBnr = false,
                SupportsMute = false,
                SupportsStandby = false,
                SupportsStandbyAll = false,
                BnrSupportsAssigningRegion = false,
                ShouldAssignServiceCredentials = false,
                SupportsWebSettings = false,
                HasScrollableConfigurationWeb = false,
                ShouldUpdateTermsAndConditions = false
            },
            new DranoLorCapabilities
            {
                SupportsDeezer = false,
                SupportsTuneIn = false,
                SupportsSpotifyConnect = false,
                IsContentAware = info => info.ProductSoftwareVersion() >= new Version(1, 1)
            },
            new PortableAudioCapabilities
            {
                SupportsAutomaticStandby = true,
                BatteryLevel = true,
                HasRandomUuid = true,
                DoNotResumeOnOtaFromBackground = true,
                BaldwinType = BaldwinProductTypesEnum.DH2PS,
                WaitForLostConnectionAfterSoftwareUpdate = false,
                SupportsInAppPairing = InAppPairingType.Late,
                SupportsAudioSourceInfo = true,
                SupportsWindNoiseReduction = v => v >= new Version(1, 1, 4),
                HasEqualizerPresetsOnProduct = true
            });
        
        /// <summary>
        /// On top of a single-owner requirement for every firmware, this profile sets
        /// AlwaysRequireSingleOwnerVerification. The portable gates step through 3.3.x: voice
        /// language at 3.3.3, peripherals history at 3.3.11, gesture lock at 3.3.12 and
        /// voice-prompt amount at 3.3.16. Build parts compare as integers, so 3.3.3 is below
        /// 3.3.11. Worked example for 3.3.12: the first three are on and voice-prompt amount is
        /// off. The type gates are battery health at 2.0, temperature read-out at 3.0.60 and
        /// renaming at 3.1.86.
        /// </summary>
        public static Capabilities TelveRoCalranex980 => new Capabilities(
            new SoundCapabilities { SupportsTransparencyMode = false, SupportsAnc = false, HasAdaptiveAnc = true, HasEqualizer = false },
            new SetupCapabilities
            {
                SupportsCast = false,
                SupportsSoftwareUpdateFromApp = false,
                SupportsColorPicker = true,
                AllowBleSetup = true,
                RequiresSingleOwner = v => true,
                AlwaysRequireSingleOwnerVerification = true,
                SupportsTutorial = true
            },
            new TypeCapabilities
            {
                SupportsBaldwin = true,
                SupportsTroubleShooting = true,
                FastpairDisconnectBaldwin = true,
                HasBatteryHealth = info => info.ProductSoftwareVersion() >= new Version(2, 0), 
                HasTemperatureReadOut = info => info.ProductSoftwareVersion() >= new Version(3, 0, 60),
                EnableRenaming = info => info.ProductSoftwareVersion() >= new Version(3, 1, 86)
            },
            new BnrCapabilities
            {
                SupportsBnr = false,
                SupportsMute = false,
                SupportsStandby = false,
                SupportsStandbyAll = false,
                BnrSupportsAssigningRegion = false,
                ShouldAssignServiceCredentials = false,
                SupportsWebSettings = false,
                HasScrollableConfigurationWeb = false,
                ShouldUpdateTermsAndConditions = false
            },
            new DranoLorCapabilities
            {
                SupportsDeezer = false,
                SupportsTuneIn = false,
                SupportsSpotifyConnect = false
            },
            new PortableAudioCapabilities
            {
                SupportsAutomaticStandby = true,
                BatteryLevel = true,
                HasRandomUuid = true,
                DoNotResumeOnOtaFromBackground = true,
                BaldwinType = BaldwinProductTypesEnum.Calranex980,
                WaitForLostConnectionAfterSoftwareUpdate = false,
                SupportsInAppPairing = InAppPairingType.Supported,
                SupportsAudioSourceInfo = true,
                HasMicrophoneButtonJustForShow = true,
                SupportsVoiceLanguage = v => v >= new Version(3, 3, 3),
                SupportsAmountOfVoicePrompt = v => v >= new Version(3, 3, 16),
                CanLockGestures = v => v >= new Version(3, 3, 12),
                SupportsDevicePeripheralsHistory = v => v >= new Version(3, 3, 11)
            });

        /// <summary>
        /// Wear detection is on here and explicitly off in the TortaniaPortal profiles. Temperature
        /// read-out starts at 2.0 and wind-noise reduction at 2.0.0. A firmware reported as the
        /// two-part 2.0 gets the first but not the second.
        /// </summary>
        public static Capabilities TelveRoDH5 => new Capabilities(
            new SoundCapabilities { SupportsTransparencyMode = false, SupportsAnc = false, HasAdaptiveAnc = false},
            new SetupCapabilities
            {
                SupportsCast = false,
                SupportsSoftwareUpdateFromApp = false,
                SupportsColorPicker = true,
                AllowBleSetup = true,
                SupportsTutorial = true
            },
            new TypeCapabilities
            {
                SupportsBaldwin = true,
                FastpairDisconnectBaldwin = true,
                HasTemperatureReadOut = info => info.ProductSoftwareVersion() >= new Version(2, 0)
            },
            new BnrCapabilities
            {
                SupportsBnr = false,
                SupportsMute = false,
                SupportsStandby = false,
                SupportsStandbyAll = false,
                BnrSupportsAssigningRegion = false,
                ShouldAssignServiceCredentials = false,
                SupportsWebSettings = false,
                HasScrollableConfigurationWeb = false,
                ShouldUpdateTermsAndConditions = false
            },
            new DranoLorCapabilities
            {
                SupportsDeezer = false,
                SupportsTuneIn = false,
                SupportsSpotifyConnect = false
            },
            new PortableAudioCapabilities
            {
                SupportsAutomaticStandby = true,
                BatteryLevel = true,
                HasRandomUuid = true,
                DoNotResumeOnOtaFromBackground = true,
                BaldwinType = BaldwinProductTypesEnum.DH5,
                WaitForLostConnectionAfterSoftwareUpdate = false,
                SupportsInAppPairing = InAppPairingType.Supported,
                SupportsWearDetection = true,
                SupportsWindNoiseReduction = v => v >= new Version(2, 0, 0),
                SupportsAudioSourceInfo = true
            });
        
        
        /// <summary>
        /// The MS and UC TortaniaPortal profiles differ only in BaldwinType. Battery health and
        /// wind-noise reduction both start at 1.0.5, and the color picker is off.
        /// </summary>
        public static Capabilities TortaniaPortalMS => new Capabilities(
            new SoundCapabilities
            {
                SupportsTransparencyMode = false, SupportsAnc = false, HasAdaptiveAnc = false
            },
            new SetupCapabilities
            {
                SupportsCast = false,
                SupportsSoftwareUpdateFromApp = false,
                SupportsColorPicker = false,
                AllowBleSetup = true,
                SupportsTutorial = true
            },
            new TypeCapabilities
            {
                SupportsBaldwin = true,
                FastpairDisconnectBaldwin = true,
                HasBatteryHealth = info => info.ProductSoftwareVersion() >= new Version(1, 0, 5)
            },
            new BnrCapabilities
            {
                SupportsBnr = false,
                SupportsMute = false,
                SupportsStandby = false,
                SupportsStandbyAll = false,
                BnrSupportsAssigningRegion = false,
                ShouldAssignServiceCredentials = false,
                SupportsWebSettings = false,
                HasScrollableConfigurationWeb = false,
                ShouldUpdateTermsAndConditions = false
            },
            new DranoLorCapabilities
            {
                SupportsDeezer = false,
                SupportsTuneIn = false,
                SupportsSpotifyConnect = false
            },
            new PortableAudioCapabilities
            {
                SupportsAutomaticStandby = true,
                BatteryLevel = true,
                HasRandomUuid = true,
                DoNotResumeOnOtaFromBackground = true,
                BaldwinType = BaldwinProductTypesEnum.TelveRo500MS,
                WaitForLostConnectionAfterSoftwareUpdate = false,
                SupportsInAppPairing = InAppPairingType.Supported,
                SupportsWearDetection = false,
                SupportsAudioSourceInfo = true,
                SupportsWindNoiseReduction = v => v >= new Version(1, 0, 5)
            });

        /// <summary>
        /// Same as TortaniaPortalMS apart from BaldwinType.
        /// </summary>
        public static Capabilities TortaniaPortalUC => new Capabilities(
            new SoundCapabilities
            {
                SupportsTransparencyMode = false, SupportsAnc = false, HasAdaptiveAnc = false
            },
            new SetupCapabilities
            {
                SupportsCast = false,
                SupportsSoftwareUpdateFromApp = false,
                SupportsColorPicker = false,
                AllowBleSetup = true,
                SupportsTutorial = true
            },
            new TypeCapabilities
            {
                SupportsBaldwin = true,
                FastpairDisconnectBaldwin = true,
                HasBatteryHealth = info => info.ProductSoftwareVersion() >= new Version(1, 0, 5)
            },
            new BnrCapabilities
            {
                SupportsBnr = false,
                SupportsMute = false,
                SupportsStandby = false,
                SupportsStandbyAll = false,
                BnrSupportsAssigningRegion = false,
                ShouldAssignServiceCredentials = false,
                SupportsWebSettings = false,
                HasScrollableConfigurationWeb = false,
                ShouldUpdateTermsAndConditions = false
            },
            new DranoLorCapabilities
            {
                SupportsDeezer = false,
                SupportsTuneIn = false,
                SupportsSpotifyConnect = false
            },
            new PortableAudioCapabilities
            {
                SupportsAutomaticStandby = true,
                BatteryLevel = true,
                HasRandomUuid = true,
                DoNotResumeOnOtaFromBackground = true,
                BaldwinType = BaldwinProductTypesEnum.TelveRo500UC,
                WaitForLostConnectionAfterSoftwareUpdate = false,
                SupportsInAppPairing = InAppPairingType.Supported,
                SupportsWearDetection = false,
                SupportsAudioSourceInfo = true,
                SupportsWindNoiseReduction = v => v >= new Version(1, 0, 5)
            });
        
        /// <summary>
        /// Built by ProductCapabilities.Dh14Capabilities rather than inline. Each read still calls
        /// new, so callers get a fresh instance as with the other profiles.
        /// </summary>
        public static Capabilities DH14 => new ProductCapabilities.Dh14Capabilities();

        /// <summary>
        /// Built by ProductCapabilities.De16Capabilities rather than inline. Each read creates a
        /// new instance.
        /// </summary>
        public static Capabilities DE16 => new ProductCapabilities.De16Capabilities();

        /// <summary>
        /// Battery level and PlayType only. Content awareness is false for every firmware.
        /// </summary>
        public static Capabilities TelveRoEarset => new Capabilities(
            new SoundCapabilities(),
            new SetupCapabilities
            {
                SupportsCast = false,
                SupportsSoftwareUpdateFromApp = false,
                SupportsColorPicker = true,
                AllowBleSetup = true
            },
            new TypeCapabilities(),
            new BnrCapabilities
            {
                SupportsBnr = false,
                SupportsMute = false,
                SupportsStandby = false,
                SupportsStandbyAll = false,
                BnrSupportsAssigningRegion = false,
                ShouldAssignServiceCredentials = false,
                SupportsWebSettings = false,
                HasScrollableConfigurationWeb = false,
                ShouldUpdateTermsAndConditions = false
            },
            new DranoLorCapabilities
            {
                SupportsDeezer = false,
                SupportsTuneIn = false,
                SupportsSpotifyConnect = false,
                IsContentAware = _ => false
            },
            new PortableAudioCapabilities {BatteryLevel = true, PlayType = PlayProductTypesEnum.DB1});

        /// <summary>
        /// DP8 and DP9 share most settings. DP8 adds Alexa setup and voice-assistant locale. DP9
        /// turns both of those off and adds Ixneren. DP8, DP9 and DP3 are the portable profiles
        /// here with fullscreen update and software update from the app.
        /// </summary>
        public static Capabilities DP8 => new Capabilities(
            new SoundCapabilities
            {
                SupportsToneTouchPinch = false
            },
            new SetupCapabilities
            {
                SupportsCast = false,
                SupportsAlexaSetup = true,
                SupportsSoftwareUpdateFromApp = true,
                SupportsColorPicker = true,
                AllowBleSetup = true,
                SupportsFullscreenUpdate = true
            },
            new TypeCapabilities
            {
                ProductNotReleased = false,
                SupportsBaldwin = true
            },
            new BnrCapabilities
            {
                SupportsBnr = false,
                SupportsMute = false,
                SupportsStandby = false,
                SupportsStandbyAll = false,
                BnrSupportsAssigningRegion = false,
                ShouldAssignServiceCredentials = false,
                SupportsWebSettings = false,
                HasScrollableConfigurationWeb = false,
                ShouldUpdateTermsAndConditions = false
            },
            new DranoLorCapabilities
            {
                SupportsDeezer = false,
                SupportsTuneIn = false,
                SupportsSpotifyConnect = false
            },
            new PortableAudioCapabilities
            {
                SupportsVoiceControl = true,
                SupportsConnectFeatures = true,
                SupportsOneTouch = true,
                BatteryLevel = true,
                HasRandomUuid = true,
                SupportsStereoPairingAkaTrueWireless = true,
                SupportsVoiceAssistant = true,
                SupportsInAppPairing = InAppPairingType.Supported,
                UseNewOtaService = true,
                BaldwinType = BaldwinProductTypesEnum.DP8,
                FeaturesActiveFrom = new FeaturesActiveFrom(),
                WaitForLostConnectionAfterSoftwareUpdate = false,
                SupportsVoiceAssistantLocale = true,
                MustPollBatteryLevel = true,
                MaxNameLength = 23,
                SupportsAudioSourceInfo = true
            });

        /// <summary>
        /// Has no voice control, one-touch or voice assistant. Automatic standby and the tutorial
        /// are on, and ProductNotReleased is true.
        /// </summary>
        public static Capabilities DP3 => new Capabilities(
            new SoundCapabilities
            {
                SupportsToneTouchPinch = false
            },
            new SetupCapabilities
            {
                SupportsCast = false,
                SupportsSoftwareUpdateFromApp = true,
                SupportsColorPicker = true,
                AllowBleSetup = true,
                SupportsFullscreenUpdate = true,
                SupportsTutorial = true
            },
            new TypeCapabilities
            {
                ProductNotReleased = true,
                SupportsBaldwin = true
            },
            new BnrCapabilities
            {
                SupportsBnr = false,
                SupportsMute = false,
                SupportsStandby = false,
                SupportsStandbyAll = false,
                BnrSupportsAssigningRegion = false,
                ShouldAssignServiceCredentials = false,
                SupportsWebSettings = false,
                HasScrollableConfigurationWeb = false,
                ShouldUpdateTermsAndConditions = false
            },
            new DranoLorCapabilities
            {
                SupportsDeezer = false,
                SupportsTuneIn = false,
                SupportsSpotifyConnect = false
            },
            new PortableAudioCapabilities
            {
                SupportsConnectFeatures = true,
                BatteryLevel = true,
                HasRandomUuid = true,
                SupportsStereoPairingAkaTrueWireless = true,
                SupportsInAppPairing = InAppPairingType.Supported,
                UseNewOtaService = true,
                BaldwinType = BaldwinProductTypesEnum.DP3,
                FeaturesActiveFrom = new FeaturesActiveFrom(),
                WaitForLostConnectionAfterSoftwareUpdate = false,
                SupportsVoiceAssistantLocale = false,
                SupportsAutomaticStandby = true,
                MaxNameLength = 23,
                SupportsAudioSourceInfo = true
            });

        /// <summary>
        /// In-app pairing and a random UUID are set, with no OTA service or name-length setting.
        /// </summary>
        public static Capabilities TelveRoDE8 => new Capabilities(
            new SoundCapabilities(),
            new SetupCapabilities
            {
                SupportsCast = false,
                SupportsSoftwareUpdateFromApp = false,
                SupportsColorPicker = true,
                AllowBleSetup = true
            },
            new TypeCapabilities
            {
                ProductNotReleased = true,
                SupportsBaldwin = true
            },
            new BnrCapabilities
            {
                SupportsBnr = false,
                SupportsMute = false,
                SupportsStandby = false,
                SupportsStandbyAll = false,
                BnrSupportsAssigningRegion = false,
                ShouldAssignServiceCredentials = false,
                SupportsWebSettings = false,
                HasScrollableConfigurationWeb = false,
                ShouldUpdateTermsAndConditions = false
            },
            new DranoLorCapabilities
            {
                SupportsDeezer = false,
                SupportsTuneIn = false,
                SupportsSpotifyConnect = false
            },
            new PortableAudioCapabilities
            {
                BatteryLevel = true,
                BaldwinType = BaldwinProductTypesEnum.DE8,
                SupportsInAppPairing = InAppPairingType.Supported,
                WaitForLostConnectionAfterSoftwareUpdate = false, 
                HasRandomUuid = true
            });

        /// <summary>
        /// Alexa setup and voice-assistant locale are off and Ixneren is on. The name limit is 23,
        /// as in DP8.
        /// </summary>
        public static Capabilities DP9 => new Capabilities(
            new SoundCapabilities
            {
                SupportsToneTouchPinch = false
            },
            new SetupCapabilities
            {
                SupportsCast = false,
                SupportsAlexaSetup = false,
                SupportsSoftwareUpdateFromApp = true,
                SupportsColorPicker = true,
                AllowBleSetup = true,
                SupportsFullscreenUpdate = true
            },
            new TypeCapabilities
            {
                ProductNotReleased = false,
                SupportsBaldwin = true,
                SupportsIxneren = true
            },
            new BnrCapabilities
            {
                SupportsBnr = false,
                SupportsMute = false,
                SupportsStandby = false,
                SupportsStandbyAll = false,
                BnrSupportsAssigningRegion = false,
                ShouldAssignServiceCredentials = false,
                SupportsWebSettings = false,
                HasScrollableConfigurationWeb = false,
                ShouldUpdateTermsAndConditions = false
            },
            new DranoLorCapabilities
            {
                SupportsDeezer = false,
                SupportsTuneIn = false,
                SupportsSpotifyConnect = false
            },
            new PortableAudioCapabilities
            {
                SupportsVoiceControl = true,
                SupportsConnectFeatures = true,
                SupportsOneTouch = true,
                BatteryLevel = true,
                HasRandomUuid = true,
                SupportsStereoPairingAkaTrueWireless = true,
                SupportsVoiceAssistant = true,
                SupportsInAppPairing = InAppPairingType.Supported,
                UseNewOtaService = true,
                BaldwinType = BaldwinProductTypesEnum.DP9,
                FeaturesActiveFrom = new FeaturesActiveFrom(),
                WaitForLostConnectionAfterSoftwareUpdate = false,
                SupportsVoiceAssistantLocale = false,
                MustPollBatteryLevel = true,
                SupportsAudioSourceInfo = true,
                MaxNameLength = 23
            });

        /// <summary>
        /// Setup, cast, BLE setup, Bnr, mute, standby, web settings and terms updates are all off.
        /// Content awareness is false for every firmware.
        /// </summary>
        public static Capabilities Unknown => new Capabilities(new SoundCapabilities(),
            new SetupCapabilities
            {
                SupportsCast = false,
                SupportsSoftwareUpdateFromApp = false,
                AllowBleSetup = false
            },
            new TypeCapabilities(),
            new BnrCapabilities
            {
                SupportsStandby = false,
                SupportsStandbyAll = false,
                BnrSupportsAssigningRegion = false,
                ShouldAssignServiceCredentials = false,
                SupportsWebSettings = false,
                HasScrollableConfigurationWeb = false,
                SupportsBnr = false,
                SupportsMute = false,
                ShouldUpdateTermsAndConditions = false
            },
            new DranoLorCapabilities { SupportsTuneIn = false, SupportsSpotifyConnect = false, IsContentAware = info => false },
            new PortableAudioCapabilities());

        /// <summary>
        /// These six properties are get-only and are assigned only by the constructor. They hold
        /// whatever was passed, including null, because the constructor does not check its
        /// arguments.
        /// </summary>
        public DranoLorCapabilities DranoLorCapabilities { get; }

        /// <summary>
        /// Many profiles turn SupportsBnr off in this section yet still set other flags in it. The
        /// Mozart profiles, for example, set SupportsRemoteControls and
        /// ShouldUpdateTermsAndConditions to true with SupportsBnr false. These are separate
        /// properties, so reading one of them does not show whether SupportsBnr is on.
        /// </summary>
        public BnrCapabilities BnrCapabilities { get; }

        /// <summary>
        /// The gates in this section, such as SupportsLRBalance, HasMozartListeningModesOnProduct,
        /// SupportsMozartAlarmTonePreview and SupportsLowLatencyLineIn, take a Version directly,
        /// not an info object. HasMozartListeningModesOnProduct is on for every firmware in CA44,
        /// CA33, Harmony2ndGen, DP5, S58, EZ4 and Seoul, and starts at 3.4.0 in the other Mozart
        /// profiles.
        /// </summary>
        public SoundCapabilities SoundCapabilities { get; }

        /// <summary>
        /// Holds two predicates with different input types. RequiresSingleOwner takes a Version,
        /// while TVsDoNotSupportSoftwareUpdateFromTheApp takes a ProductSoftware value.
        /// RequiresSingleOwner is set by DH2 from 1.5.3, and for every firmware by DH2PS and
        /// Calranex980.
        /// </summary>
        public SetupCapabilities SetupCapabilities { get; }

        /// <summary>
        /// Most gates in this section, such as HasLatencyOption, HasBatteryHealth,
        /// HasTemperatureReadOut, EnableRenaming and SupportsLogoLight, take an info object and
        /// compare its ProductSoftwareVersion(). ShouldConvertDse13 is the one here that takes a
        /// Version instead.
        /// </summary>
        public TypeCapabilities TypeCapabilities { get; }

        /// <summary>
        /// FeaturesActiveFrom thresholds are strings, not Version gates. DP8, DP3, DP9, TelveRoP6
        /// and TelveRoA2Mk2 pass an instance with no threshold set. The MaxNameLength values used
        /// here are 18, 22, 23, 26 and 28, and profiles that leave it unset take the class default.
        /// </summary>
        public PortableAudioCapabilities PortableAudioCapabilities { get; }
    }
}
