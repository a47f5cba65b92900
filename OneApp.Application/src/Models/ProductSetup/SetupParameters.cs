/*
 * Holds the state of one product setup run: the products being set up, their discovery and BLE
 * handles, network and speaker details, user choices, and flags that setup steps read and write as
 * the run goes on. Most members are plain properties. The one with behaviour is SetupCategory: its
 * setter stores the category and then replaces ProductSetupFlowDefinition with the definition that
 * ServiceHelper resolves for that category. The flow definition therefore follows the latest
 * category assignment, unless code writes ProductSetupFlowDefinition directly afterwards.
 * StartType and UniqueID are fixed when the object is built.
 */
using OneApp.Application.Helper;
using OneApp.Application.Interfaces.ProductSetup;
using OneApp.Application.Models.ProductSetup.SetupCategories;
using OneApp.Application.Models.ProductSetup.SpeakerPosition;
using OneApp.Application.Services;
using OneApp.Application.ViewModels.Products;
using OneApp.Core.Interfaces;
using OneApp.Core.Interfaces.Networking.Bonjour;
using OneApp.Core.Interfaces.Setup;
using OneApp.Core.Models.ChromeCast;
using OneApp.Core.Models.Content.Color;
using OneApp.Core.Models.Enums;
using OneApp.Core.Models.Networking;
using OneApp.Core.Models.Product;
using OneApp.Core.Models.Product.Configurations;
using OneApp.Core.Models.Product.Definitions.Mozart;
using OneApp.Core.Models.Product.ListeningPosition;
using OneApp.Core.Models.Product.PUC;
using OneApp.Core.Models.Product.RoomCompensation;
using OneApp.Core.Models.Product.Software;
using OneApp.Core.Models.Product.Sound.Edge;
using OneApp.Core.Models.Product.SoundMode;
using OneApp.Core.Models.Product.SpeakerLink;
using OneApp.Core.Models.Product.TVStand;
using OneApp.Core.Models.Product.VoiceAssistant;
using OneApp.Core.Models.ProductSetup;
using OneApp.Core.Models.ProductSetup.Modular;
using OneApp.Core.Models.Setup;
using static OneApp.Core.Models.Setup.TaskParams;
using OneApp.Core.Models.SetupParameters;
using OneApp.Logging;
using OneApp.SharedPlatforms.Interfaces.Ble;
using OneApp.SharedPlatforms.Interfaces.Product;
using OneApp.SharedPortableAudio.Interfaces;
using OneApp.SharedPortableAudio.Models;
using OneApp.Utilities.Extensions;
using System;
using System.Collections.Generic;

namespace OneApp.Application.Models.ProductSetup;

/// <summary>
/// Collects everything a setup run gathers or decides: the products involved, network and speaker
/// details, and user choices. Setting SetupCategory also picks the flow definition that drives the
/// run.
/// </summary>
public class SetupParameters : ISetupParameters
{
    /// <summary>
    /// One static logger is shared by every instance. In this class it is used only by the
    /// LegacyHotspot branch of the category switch.
    /// </summary>
    private static readonly ILogger _logger = LoggerFactory.CreateLogger(nameof(SetupParameters));

    /// <summary>
    /// Each instance gets a fresh UniqueID, so two runs are never equal by ID even with the same
    /// start type. The sound shape and GVA holders are created here, so they are never null.
    /// </summary>
    public SetupParameters(SetupStartType setupStartType)
    {
        JalnoRoShapeInfo = new JalnoRoShapeInformation();
        GVAInfo = new GVAInformation();
        // UniqueID has a private setter, and no other member here assigns it, so the value from
        // construction stays for the life of the object.
        UniqueID = Guid.NewGuid();
        // StartType is get-only, so this constructor is the only place that can set it.
        StartType = setupStartType;
    }

    /// <summary>
    /// A new instance leaves this field null, and ProductSetupFlowDefinition is also null, because
    /// the constructor sets neither. No flow definition exists until SetupCategory is first
    /// assigned or the definition is written directly.
    /// </summary>
    private SetupCategory? _setupCategory;
    /// <summary>
    /// The init accessor means this can only be given in an object initializer when the instance is
    /// created. Being nullable, it can tell "not recorded" apart from a stack level of 0.
    /// </summary>
    public int? NavigationStackLevelOnStart { get; init; }
    /// <summary>
    /// Also init-only, so whether a run is a secondary flow cannot change after creation.
    /// </summary>
    public bool IsSecondaryFlow { get; init; }
    /// <summary>
    /// This flag defaults to true, while every other bool in this class starts as false.
    /// </summary>
    public bool PreUpdateAutoOnOffState { get; set; } = true;
    public SetupStartType StartType { get; }
    /// <summary>
    /// Starts as a new SetupPair, so it is not null at first. The public setter still lets callers
    /// replace it, including with null.
    /// </summary>
    public SetupPair SetupPair { get; set; } = new SetupPair();
    public bool IsOnAP { get; set; }
    /// <summary>
    /// This reference is get-only and created with the object. Steps can change the hotspot data
    /// inside it but cannot swap the holder.
    /// </summary>
    public HotspotParameters Hotspot { get; } = new HotspotParameters();
    /// <summary>
    /// Get-only and assigned in the constructor, so this reference is fixed for the run.
    /// </summary>
    public JalnoRoShapeInformation JalnoRoShapeInfo { get; }
    public string SoftwareVersionTarget { get; set; }
    public bool ShouldSkipRename { get; set; }
    public bool ShouldSetAutoOnOffState { get; set; }
    public bool ShouldAttemptToAddSecondaries { get; set; }
    public bool ShouldHideGoogleContent { get; set; }
    public IProduct Product { get; set; }
    public IProduct SecondProduct { get; set; }
    public IProduct FirstUnitSpeaker { get; set; }
    /// <summary>
    /// This list and the other List properties below are not initialised here. They stay null until
    /// a step assigns them, so readers must handle null as well as empty.
    /// </summary>
    public List<SpeakerLinkPeer> PotentialPeers { get; set; }
    public SpeakerLinkPairGroupParameter SpeakerLinkPairGroup { get; set; }
    public bool UseDigitalPowerLinkProtocol { get; set; }
    public bool SetupExitedWhileSearchingForProduct { get; set; }
    public List<WirelessNetwork> WifiNetworks { get; set; }
    public List<ISpeakerPosition> SpeakerPositions { get; set; }
    public List<SoundDirectionItem> EnabledSpeakers { get; set; }
    public ProductInfo ProductInfo { get; set; }
    public ProductInfo SecondProductInfo { get; set; }
    public WifiNetworkInfo ProductWiFiNetworkInfo { get; set; }
    /// <summary>
    /// Only the constructor assigns this in the shown code, so the holder created there is the one
    /// every step sees.
    /// </summary>
    public GVAInformation GVAInfo { get; private set; }
    public Guid UniqueID { get; private set; }
    public List<ProductColorViewModel> Colors { get; set; }
    public IDiscoveredProduct DiscoveredProduct { get; set; }
    public IDiscoveredProduct DiscoveredSecondProduct { get; set; }
    public IBleConnectedAudioProduct BleConnectedAudioProduct { get; set; }
    public IBleConnectedAudioProduct SecondBleConncedAudioProduct { get; set; }
    public ISetupProduct SetupProduct { get; set; }
    public ISetupProductPair SetupProductPair { get; set; }
    public IBlePortableAudioProduct BlePortableAudioProduct { get; set; }
    /// <summary>
    /// An enum property, so it holds the enum's default value until a step sets it.
    /// </summary>
    public DiscoveryMethod DiscoveryMethod { get; set; }

    public SetupUpdateCheckState UpdateStateCheck { get; set; }
    /// <summary>
    /// The type is fully qualified because, inside this namespace, the bare name ProductSetup would
    /// bind to the enclosing namespace rather than to the type.
    /// </summary>
    public Core.Models.Product.ProductSetup ProductSetup { get; set; }
    public List<ChooseLanguage> AvailableVoiceAssistantLanguages { get; set; }
    public string SelectedVoiceAssistantLanguage { get; set; }
    public bool ListeningPositionSetupSuccessfully { get; set; }
    /// <summary>
    /// Nullable, so null can mean that no room compensation error state has been recorded.
    /// </summary>
    public AdvancedRoomCompensationState? RoomCompensationErrorState { get; set; }
    public List<SpeakerGroupSimpleItem> SpeakersToIncludeInAdvancedRoomCompensation { get; set; }
    /// <summary>
    /// Holds the enum's default value until assigned.
    /// </summary>
    public StandType StandType { get; set; }
    /// <summary>
    /// Setting this property is not a plain store. It resolves a new flow definition from the
    /// service container, so assigning null or an unmapped category throws.
    /// </summary>
    public SetupCategory? SetupCategory
    {
        // The getter only returns the stored field. Reading it never triggers a lookup.
        get => _setupCategory;
        set
        {
            // The field is written before the lookup, so if the lookup throws, the getter still
            // returns the rejected value.
            _setupCategory = value;
            // This runs on every assignment, even when the same category is assigned again, so
            // each set resolves ProductSetupFlowDefinition again from the service container.
            UpdateCurrentFlowDefinition(_setupCategory);
        }
    }

    public PUCSourceSetting PUCSourceSetting { get; set; }
    public SetupStandMove StandMoveToPosition { get; set; }
    /// <summary>
    /// The type is written out in full here, unlike the other property types, which come from the
    /// using directives.
    /// </summary>
    public Core.Models.Product.RemoteControl.RemoteControlPairingItem RemoteControlPairingItem { get; set; }
    public bool HasSpeakerWithDirectivity { get; set; }
    public bool HasIncludedZaldelio50OrZaldelio90 { get; set; }
    public bool HasIncludedZaldelio28 { get; set; }
    public bool HasIncludedZaldelio8 { get; set; }
    /// <summary>
    /// Nullable, so null can mean that no preset number has been chosen, as opposed to a preset
    /// numbered 0.
    /// </summary>
    public int? PresetNumberToUse { get; set; }
    public bool ShouldUseLowLatency { get; set; }
    public bool AllowsCaseUpdateWithSingleEarbud { get; set; }
    public IRalvinexCaseBleProduct CaseProduct { get; set; }
    /// <summary>
    /// The public setter allows direct writes. A direct write lasts only until the next
    /// SetupCategory assignment overwrites it. A direct write made after a category is set leaves
    /// the two out of step.
    /// </summary>
    public ProductSetupFlowDefinition ProductSetupFlowDefinition { get; set; }
    public bool ShowWebViewInSetup { get; set; }
    public bool IsFromSettings { get; set; }
    /// <summary>
    /// Holds DateTime.MinValue until a step sets it. Any duration measured from it is meaningful
    /// only after assignment.
    /// </summary>
    public DateTime StartedLoadingTime { get; set; }
    public bool IsOwnerSetupFlow { get; set; }
    public List<string> RemoteAttachedProducts { get; set; }
    public ColorMetadata? Color { get; set; }
    public ConnectedSpeakersParameters ConnectedSpeakersParameters { get; set; }
    /// <summary>
    /// PowerLinkLeft and PowerLinkRight are separate slots, one for each side. Both are null until
    /// assigned.
    /// </summary>
    public SpeakerItem PowerLinkLeft { get; set; }
    public SpeakerItem PowerLinkRight { get; set; }
    public string SpeakerGroupId { get; set; }

    /// <summary>
    /// The cast to IFoundProduct will throw if a non-null product does not implement it. With no
    /// product, this returns an empty string instead of null.
    /// </summary>
    public string BleFriendlyName => ((IFoundProduct)BlePortableAudioProduct)?.FriendlyName ?? string.Empty;

    /// <summary>
    /// Null until assigned, like the other lists here.
    /// </summary>
    public List<ModularSetupItem> ModularSetupItems { get; set; }
    /// <summary>
    /// Both possible IP addresses are plain strings with no format check in this class. Each
    /// product in a pair has its own slot.
    /// </summary>
    public string PossibleIpAddress { get; set; }
    public string PossibleIpAddressForSecondProduct { get; set; }
    public string SoftwareUri { get; set; }
    public string ListeningPositionSpeakerGroupId { get; set; }
    public string ListeningPositionId { get; set; }
    /// <summary>
    /// The internal setter lets only code in this assembly change the flag. Code outside the
    /// assembly can only read it.
    /// </summary>
    public bool ShowBrandProtection { get; internal set; }
    /// <summary>
    /// Starts at 0 until a step records a count.
    /// </summary>
    public int NumberOfTotalExternalSpeakers { get; set; }
    
    public List<ListeningMode> MozartListeningModes { get; set; }
    /// <summary>
    /// A plain flag with no logic attached here. Whoever shows or hides the loading state must keep
    /// it in step.
    /// </summary>
    public bool IsLoadingShown { get; set; }
    
    /// <summary>
    /// Builds a new context object on every call. Only the portable BLE product is carried over.
    /// </summary>
    public CreateProductContext GetProductCreationContext() => new()
    {
        BlePortableAudioProduct = BlePortableAudioProduct,
    };
    
    /// <summary>
    /// Maps each category to the flow definition registered in the service container. Every flow
    /// taken from there replaces ProductSetupFlowDefinition.
    /// </summary>
    private void UpdateCurrentFlowDefinition(SetupCategory? category)
    {
        // The switch runs on the nullable category. Each case group assigns exactly one definition
        // and breaks, so at most one lookup happens per assignment, and the order of the constant
        // case labels does not change the result.
        switch (category)
        {
            // Each branch asks ServiceHelper for a concrete definition type. The result is stored
            // through the ProductSetupFlowDefinition property, so every one of these types must be
            // assignable to ProductSetupFlowDefinition.
            case Core.Models.Product.SetupCategory.HeroPortable:
                ProductSetupFlowDefinition = ServiceHelper.GetService<HeroPortableSetupFlowDefinition>();
                break;
            case Core.Models.Product.SetupCategory.MozartSoundSystem:
                ProductSetupFlowDefinition = ServiceHelper.GetService<MozartSoundSystemSetupFlowDefinition>();
                break;
            // This label has no body of its own, so DratedexSoundSystem falls through to share the
            // Core body and gets the same definition type.
            case Core.Models.Product.SetupCategory.DratedexSoundSystem:
            // The Dratedex factory's Wi-Fi speaker groups (Jalnoro 1, Jalnoro 2, TelveRo A9) set up as this flow.
            case Core.Models.Product.SetupCategory.Core:
                ProductSetupFlowDefinition = ServiceHelper.GetService<DratedexSoundSystemFlowDefinition>();
                break;
            // Note that Chromecast maps to the generic non-Chromecast definition.
            // SettingsChromecast has its own definition.
            case Core.Models.Product.SetupCategory.Chromecast:
                ProductSetupFlowDefinition = ServiceHelper.GetService<GenericNonChromecastSetupFlowDefinition>();
                break;
            // SettingsChromecast has its own definition type, so these two Chromecast-related
            // categories lead to different flows.
            case Core.Models.Product.SetupCategory.SettingsChromecast:
                ProductSetupFlowDefinition = ServiceHelper.GetService<SettingsChromecastSetupFlowDefinition>();
                break;
            // Categories shaped like ZaldelioSpeaker and JalnoroShapeSoundSystem each map
            // one-to-one to a definition whose type name matches the category.
            case Core.Models.Product.SetupCategory.ZaldelioSpeaker:
                ProductSetupFlowDefinition = ServiceHelper.GetService<ZaldelioSpeakerSetupFlowDefinition>();
                break;
            case Core.Models.Product.SetupCategory.JalnoroShapeSoundSystem:
                ProductSetupFlowDefinition = ServiceHelper.GetService<JalnoroShapeSoundSystemSetupFlowDefinition>();
                break;
            case Core.Models.Product.SetupCategory.SettingsSelectShapeDesign:
                ProductSetupFlowDefinition = ServiceHelper.GetService<SettingsSelectShapeDesignSetupFlowDefinition>();
                break;
            case Core.Models.Product.SetupCategory.SettingsShapeDiagnostics:
                ProductSetupFlowDefinition = ServiceHelper.GetService<SettingsShapeDiagnosticsSetupFlowDefinition>();
                break;
            case Core.Models.Product.SetupCategory.SettingsSoftwareUpdate:
            // These two categories share a body. For example, assigning UpdateSoftware stores
            // UpdateSoftware in the field, reaches this shared body, and sets the
            // SettingsSoftwareUpdateSetupFlowDefinition. Code that needs to tell the two apart
            // must read SetupCategory, not the definition.
            case Core.Models.Product.SetupCategory.UpdateSoftware:
                ProductSetupFlowDefinition = ServiceHelper.GetService<SettingsSoftwareUpdateSetupFlowDefinition>();
                break;
            case Core.Models.Product.SetupCategory.SettingsColorPicker:
                ProductSetupFlowDefinition = ServiceHelper.GetService<SettingsColorPickerSetupFlowDefinition>();
                break;
            case Core.Models.Product.SetupCategory.SettingsSpeakerPosition:
                ProductSetupFlowDefinition = ServiceHelper.GetService<SettingsSpeakerPositionSetupFlowDefinition>();
                break;
            case Core.Models.Product.SetupCategory.ProductHealthDiagnostics:
            // These three categories share one definition and differ only in the category value
            // kept in _setupCategory.
            case Core.Models.Product.SetupCategory.ProductRename:
            case Core.Models.Product.SetupCategory.V22Streaming:
                // Diagnostics, rename and V22 streaming all start by determining the product type.
                ProductSetupFlowDefinition = ServiceHelper.GetService<DetermineProductTypeSetupFlowDefinition>();
                break;
            case Core.Models.Product.SetupCategory.PortableAudioUpdateSoftware:
            // PortableAudioUpdateSoftware and SettingsBluetoothUpdate share the Bluetooth update
            // definition. SettingsBluetoothDowngrade below has a separate one.
            case Core.Models.Product.SetupCategory.SettingsBluetoothUpdate:
                ProductSetupFlowDefinition = ServiceHelper.GetService<SettingsBluetoothUpdateSetupFlowDefinition>();
                break;
            case Core.Models.Product.SetupCategory.SettingsBluetoothDowngrade:
                ProductSetupFlowDefinition = ServiceHelper.GetService<SettingsBluetoothDowngradeSetupFlowDefinition>();
                break;
            // From here on, most categories map to a definition with a matching name, with a few
            // exceptions noted below.
            case Core.Models.Product.SetupCategory.PostGoogleHome:
                ProductSetupFlowDefinition = ServiceHelper.GetService<PostGoogleHomeSetupFlowDefinition>();
                break;
            case Core.Models.Product.SetupCategory.RemoteSystem:
                ProductSetupFlowDefinition = ServiceHelper.GetService<RemoteSystemSetupFlowDefinition>();
                break;
            case Core.Models.Product.SetupCategory.SettingsRoomCompensation:
                ProductSetupFlowDefinition = ServiceHelper.GetService<SettingsRoomCompensationSetupFlowDefinition>();
                break;
            case Core.Models.Product.SetupCategory.StageSoundBar:
                ProductSetupFlowDefinition = ServiceHelper.GetService<StageSoundBarFlowDefinition>();
                break;
            case Core.Models.Product.SetupCategory.V22:
                ProductSetupFlowDefinition = ServiceHelper.GetService<V22FlowDefinition>();
                break;
            case Core.Models.Product.SetupCategory.SettingsChooseLanguage:
                ProductSetupFlowDefinition = ServiceHelper.GetService<SettingsChooseLanguageSetupFlowDefinition>();
                break;
            case Core.Models.Product.SetupCategory.SettingsRemoteSystem:
                // The definition type here is SettingsSetupRemoteProductSetupFlowDefinition, which
                // is not named after the SettingsRemoteSystem category. Keep this in mind when
                // searching by name.
                ProductSetupFlowDefinition = ServiceHelper.GetService<SettingsSetupRemoteProductSetupFlowDefinition>();
                break;
            case Core.Models.Product.SetupCategory.SettingsProductOrientation:
                ProductSetupFlowDefinition = ServiceHelper.GetService<SettingsProductOrientationSetupFlowDefinition>();
                break;
            // SettingsWirelessPowerLink and PowerlinkSpeakers resolve to different definition
            // types, even though both names refer to power link.
            case Core.Models.Product.SetupCategory.SettingsWirelessPowerLink:
                ProductSetupFlowDefinition = ServiceHelper.GetService<SettingsWirelessPowerLinkSetupFlowDefinition>();
                break;
            case Core.Models.Product.SetupCategory.PowerlinkSpeakers:
                ProductSetupFlowDefinition = ServiceHelper.GetService<PowerLinkSpeakersFlowDefinition>();
                break;
            case Core.Models.Product.SetupCategory.SettingsStereoPair:
                ProductSetupFlowDefinition = ServiceHelper.GetService<SettingsStereoPairSetupFlowDefinition>();
                break;
            case Core.Models.Product.SetupCategory.SettingsXboxPairing:
                ProductSetupFlowDefinition = ServiceHelper.GetService<SettingsXboxPairingSetupFlowDefinition>();
                break;
            case Core.Models.Product.SetupCategory.SettingsConnectedSpeakers:
                ProductSetupFlowDefinition = ServiceHelper.GetService<SettingsConnectedSpeakersFlowDefinition>();
                break;
            case Core.Models.Product.SetupCategory.WisaSpeakers:
                ProductSetupFlowDefinition = ServiceHelper.GetService<WisaSpeakersFlowDefinition>();
                break;
            case Core.Models.Product.SetupCategory.DigitalPowerlinkIdentification:
                ProductSetupFlowDefinition = ServiceHelper.GetService<DigitalPowerlinkIdentificationFlowDefinition>();
                break;
            case Core.Models.Product.SetupCategory.ThirdPartySpeakers:
                ProductSetupFlowDefinition = ServiceHelper.GetService<ThirdPartySpeakersFlowDefinition>();
                break;
            case Core.Models.Product.SetupCategory.SettingsOwnership:
                ProductSetupFlowDefinition = ServiceHelper.GetService<SettingsOwnershipSetupFlowDefinition>();
                break;
            case Core.Models.Product.SetupCategory.ModularExternalSpeaker:
                ProductSetupFlowDefinition = ServiceHelper.GetService<ModularExternalSpeakerSetupFlowDefinition>();
                break;
            // The four listening position categories, from here through
            // ListeningPositionRerunRoomCompensation, each resolve to a distinct definition.
            case Core.Models.Product.SetupCategory.ListeningPositionRoomSense:
                ProductSetupFlowDefinition = ServiceHelper.GetService<ListeningPositionSetupFlowDefinition>();
                break;
            case Core.Models.Product.SetupCategory.ManualListeningPosition:
                ProductSetupFlowDefinition = ServiceHelper.GetService<ManualListeningPositionSetupFlowDefinition>();
                break;
            case Core.Models.Product.SetupCategory.ListeningPositionRerunRoomSense:
                ProductSetupFlowDefinition = ServiceHelper.GetService<ListeningPositionRerunRoomSenseSetupFlowDefinition>();
                break;
            // The Rerun category resolves to ListeningPositionRoomCompensationSetupFlowDefinition,
            // whose name leaves out "Rerun".
            case Core.Models.Product.SetupCategory.ListeningPositionRerunRoomCompensation:
                ProductSetupFlowDefinition = ServiceHelper.GetService<ListeningPositionRoomCompensationSetupFlowDefinition>();
                break;
            // The stand calibration categories split into settings and modular variants, and each
            // variant has its own definition type.
            case Core.Models.Product.SetupCategory.SettingsStandCalibration:
                ProductSetupFlowDefinition = ServiceHelper.GetService<SettingsStandCalibrationSetupFlowDefinition>();
                break;
            case Core.Models.Product.SetupCategory.SettingsStandRotationCalibration:
                ProductSetupFlowDefinition = ServiceHelper.GetService<SettingsStandRotationCalibrationSetupFlowDefinition>();
                break;
            case Core.Models.Product.SetupCategory.ModularStandCalibration:
                ProductSetupFlowDefinition = ServiceHelper.GetService<ModularStandCalibrationSetupFlowDefinition>();
                break;
            case Core.Models.Product.SetupCategory.SettingsCaseAppFirmware:
            // SettingsCaseAppFirmware and UpdateCase share one case firmware definition, just as
            // the software update categories share one above.
            case Core.Models.Product.SetupCategory.UpdateCase:
                ProductSetupFlowDefinition = ServiceHelper.GetService<SettingsCaseAppFirmwareSetupDefinition>();
                break;
            // Remote control and TV screen setup each come in a Modular and a Settings category,
            // and each of the four has its own definition.
            case Core.Models.Product.SetupCategory.ModularRemoteControlSetup:
                ProductSetupFlowDefinition = ServiceHelper.GetService<ModularRemoteControlSetupFlowDefinition>();
                break;
            case Core.Models.Product.SetupCategory.SettingsRemoteControlSetup:
                ProductSetupFlowDefinition = ServiceHelper.GetService<SettingsRemoteControlSetupFlowDefinition>();
                break;
            case Core.Models.Product.SetupCategory.ModularTvScreenSetup:
                ProductSetupFlowDefinition = ServiceHelper.GetService<ModularTvScreenSetupFlowDefinition>();
                break;
            case Core.Models.Product.SetupCategory.SettingsTvScreenSetup:
                ProductSetupFlowDefinition = ServiceHelper.GetService<SettingsTvScreenSetupFlowDefinition>();
                break;
            // PUCIntro and PUCSetup are separate categories with separate definitions.
            case Core.Models.Product.SetupCategory.PUCIntro:
                ProductSetupFlowDefinition = ServiceHelper.GetService<PUCIntroFlowDefinition>();
                break;
            case Core.Models.Product.SetupCategory.PUCSetup:
                ProductSetupFlowDefinition = ServiceHelper.GetService<PUCSetupFlowDefinition>();
                break;
            case Core.Models.Product.SetupCategory.ProductTutorial:
                ProductSetupFlowDefinition = ServiceHelper.GetService<ProductTutorialFlowDefinition>();
                break;
            // The PortableSyrotec category resolves to SyrotecPortableAudioSetupFlowDefinition.
            case Core.Models.Product.SetupCategory.PortableSyrotec:
                ProductSetupFlowDefinition = ServiceHelper.GetService<SyrotecPortableAudioSetupFlowDefinition>();
                break;
            case Core.Models.Product.SetupCategory.LegacyHotspot:
                // LegacyHotspot is accepted but only logged. The previous flow definition stays in
                // place, while the category field already holds LegacyHotspot.
                _logger.Info($"Attempted to change category to LegacyHotspot {ProductInfo?.ProductType}");
                break;
            //This is here so that we throw an exception when we accidentally declare new enum items that we forget to add them to the switch statement.
            case null:
            default:
                // The exception carries the parameter name "category" and the rejected value, with
                // the default message. It propagates out of the SetupCategory setter to whoever
                // assigned it. ProductSetupFlowDefinition keeps whatever it held before the
                // assignment.
                throw new ArgumentOutOfRangeException(nameof(category), category, null);
        }
    }
}
