using OneApp.Application.Models.ProductSetup.SpeakerPosition;
using OneApp.Application.ViewModels.Products;
using OneApp.Core.Interfaces;
using OneApp.Core.Interfaces.Networking.Bonjour;
using OneApp.Core.Interfaces.Setup;
using OneApp.Core.Models.ChromeCast;
using OneApp.Core.Models.Content.Color;
using OneApp.Core.Models.Enums;
using OneApp.Core.Models.Product;
using OneApp.Core.Models.Product.ListeningPosition;
using OneApp.Core.Models.Product.PUC;
using OneApp.Core.Models.Product.RemoteControl;
using OneApp.Core.Models.Product.RoomCompensation;
using OneApp.Core.Models.Product.SpeakerLink;
using OneApp.Core.Models.Product.Sound.Edge;
using OneApp.Core.Models.Product.TVStand;
using OneApp.Core.Models.Product.VoiceAssistant;
using OneApp.Core.Models.ProductSetup;
using OneApp.Core.Models.ProductSetup.Modular;
using OneApp.Core.Models.Setup;
using static OneApp.Core.Models.Setup.TaskParams;
using OneApp.Core.Models.SetupParameters;
using OneApp.SharedPlatforms.Interfaces.Ble;
using OneApp.SharedPlatforms.Interfaces.Product;
using OneApp.SharedPortableAudio.Interfaces;

namespace OneApp.Application.Interfaces.ProductSetup;

/// <summary> Defines all important and interesting parameters and values that can be collected during product setup. </summary>
public interface ISetupParameters
{
    SetupStartType StartType { get; }             ///< The start type of the setup.
    bool IsOnAP { get; }                          ///< A flag indicating whether the setup is running on an access point.
    JalnoRoShapeInformation JalnoRoShapeInfo { get; }         ///< Stores and manages information about the JalnoRoShape configuration and status.
    IBleConnectedAudioProduct BleConnectedAudioProduct { get; }          ///< The BLE connected audio product.  Values: [JalnoRo A1](@ref OneApp.SharedPlatforms.Interfaces.Ble.IBleConnectedAudioProduct).
    IBlePortableAudioProduct BlePortableAudioProduct { get; }          ///< The BLE portable audio product.  Values: [JalnoRo A1](@ref OneApp.SharedPortableAudio.Interfaces.IBlePortableAudioProduct).
    IDiscoveredProduct DiscoveredProduct { get; }              ///< The discovered product.
    /// <summary>
    /// Marked obsolete with no message, so callers get a generic compiler warning. Implementations
    /// must still provide the member while it stays in the interface.
    /// </summary>
    [Obsolete]
    DiscoveryMethod DiscoveryMethod { get; }            ///< The method used to discover the product in Syrotec.
    bool ShowWebViewInSetup { get; set; }         ///< A flag indicating whether the WebView should be shown during setup.
    bool IsFromSettings { get; set; }             ///< A flag indicating whether the setup is initiated from settings.
    /// <summary>
    /// Exposed without a setter, so callers change the list's contents in place rather than
    /// replacing the list.
    /// </summary>
    List<WirelessNetwork> WifiNetworks { get; }             ///< The list of available Wi-Fi networks.
    List<ISpeakerPosition> SpeakerPositions { get; }       ///< The list of speaker positions.
    List<SoundDirectionItem> EnabledSpeakers { get; } ///< The list of enabled speakers.
    IProduct Product { get; }          ///< The product in context. Is not set before discovery.
    IProduct SecondProduct { get; }       ///< The second product in context, used for portable audio. Is not set before discovery.
    [Obsolete]
    ISetupProduct SetupProduct { get; set; }       ///< The setup product. Is not set before discovery. Use `Product`.
    [Obsolete]
    ISetupProductPair SetupProductPair { get; set; }   ///< The setup product pair. Is not set before discovery. Use `SecondProduct`.
    ProductInfo ProductInfo { get; }        ///< Product information. Is not available before the discovery step is completed.
    OneApp.Core.Models.Product.ProductSetup ProductSetup { get; }       ///< Product setup data. Is not available before the discovery step is completed.
    string SoftwareVersionTarget { get; set; }   ///< The target software version.
    bool ShouldHideGoogleContent { get; }     ///< A flag indicating whether Google content should be hidden.  Is not available before the discovery step is completed.
    SetupPair SetupPair { get; set; }         ///< The setup pair. Is not set before discovery. Use `Product`.
    /// <summary>
    /// Available before discovery, unlike Product and ProductInfo. That makes it usable as a key
    /// for the whole setup from the start.
    /// </summary>
    Guid UniqueID { get; }       ///< The unique identifier assigned to this setup before the discovery step is initiated.
    List<ProductColorViewModel> Colors { get; }         ///< The list of product colors.
    DateTime StartedLoadingTime { get; set; }  ///< The time when loading started.
    GVAInformation GVAInfo { get; }        ///< Google Virtual Assistant information.
    HotspotParameters Hotspot { get; }       ///< Parameters if the Hotspot is to be used. These are the username and password used to access the products own network.
    List<ChooseLanguage> AvailableVoiceAssistantLanguages { get; }  ///< The list of available voice assistant languages. These are set after Google is set up on a product.
    string SelectedVoiceAssistantLanguage { get; }         ///< The selected voice assistant language.
    /// <summary>
    /// Settable, so a caller may replace the whole list as well as add to it.
    /// </summary>
    List<string> RemoteAttachedProducts { get; set; } ///< The pairing codes of Remote Control devices that must be paired with the setup product.
    /// <summary>
    /// Nullable and only filled in once metadata has been read during setup execution, so earlier
    /// steps see null.
    /// </summary>
    ColorMetadata? Color { get; set; }           ///< The color of a product. Is set after getting the metadata during setup execution.
    bool ShouldAttemptToAddSecondaries { get; set; }  ///< Whether it should attempt to add secondaries to a speaker link setup
    IProduct FirstUnitSpeaker { get; set; }                 ///< First unit speaker in a speaker link setup.
    List<SpeakerLinkPeer> PotentialPeers { get; set; }      ///< Interesting for the Product Setup Automator only: the list of potential peers to be used in pairing a speaker link in portable or home mode.
    SpeakerLinkPairGroupParameter SpeakerLinkPairGroup { get; set; } ///< The speaker group and the speakers to pair together
    bool SetupExitedWhileSearchingForProduct { get; set; }       ///< Whether the setup was exited while searching for the product.
    ConnectedSpeakersParameters ConnectedSpeakersParameters { get; set; }   ///< The speakers to include after the main speakers setup.
    List<ModularSetupItem> ModularSetupItems { get; set; }        ///< The items to include after the main speakers setup.
    bool ListeningPositionSetupSuccessfully { get; set; } ///< Whether the listening position setup was done without errors
    List<SpeakerGroupSimpleItem> SpeakersToIncludeInAdvancedRoomCompensation { get; set; } ///< Speakers to include in advanced room compensation
    string ListeningPositionSpeakerGroupId { get; set; }  ///< Speaker group id of the listening position
    string ListeningPositionId { get; set; }              ///< Listening position id
    /// <summary>
    /// Nullable so that null can mean no error state was recorded. A non-null value must not be
    /// read as success.
    /// </summary>
    AdvancedRoomCompensationState? RoomCompensationErrorState { get; set; } ///< Advanced room compensation error state from the wizard
    /// <summary>
    /// Nullable, so code that branches on the category needs a path for the unset case.
    /// </summary>
    SetupCategory? SetupCategory { get; set; } ///< The setup category
    [Obsolete("This will be replaced by VoiceAssistant") ]
    PUCSourceSetting PUCSourceSetting { get; set; } ///< The PUC source setting
    SetupStandMove StandMoveToPosition { get; set; }      ///< The position to move the stand when setting it up
    /// <summary>
    /// Unlike the list-valued members, this is a plain count. It is zero until something sets it.
    /// </summary>
    int NumberOfTotalExternalSpeakers { get; set; }       ///< Number of total external speakers. It will be used to determine if a powerlink is needed
    RemoteControlPairingItem RemoteControlPairingItem { get; set; } ///< The response from pairing a remote control
    bool HasSpeakerWithDirectivity { get; set; }          // Flag that includes speakers with Directivity for setting up protection filters
    bool HasIncludedZaldelio50OrZaldelio90 { get; set; }          // Specifies if the setup includes Zaldelio 50 for setting up protection filters
    bool HasIncludedZaldelio28 { get; set; }                 // Specifies if the setup includes Zaldelio 28 for setting up protection filters
    bool HasIncludedZaldelio8 { get; set; }                  // Specifies if the setup includes Zaldelio 8 for setting up protection filters
    /// <summary>
    /// Nullable so that "no preset chosen" stays distinct from a real preset number. Readers should
    /// check for null before using the value.
    /// </summary>
    int? PresetNumberToUse { get; set; }                    ///< Tracks the preset that should be stored to during setup
    /// <summary>
    /// This uses a triple-slash comment without the member marker, unlike its neighbours.
    /// </summary>
    bool ShouldUseLowLatency { get; set; } /// Whether low latency is needed on this Merlin setup
    bool AllowsCaseUpdateWithSingleEarbud { get; set; } ///< Whether device case updates should be allowed with only one active device
    IRalvinexCaseBleProduct CaseProduct { get; set; } ///< The ralvinex case product to update
    SpeakerItem PowerLinkLeft { get; set; }        ///< The left speaker of a powerlink setup.
    SpeakerItem PowerLinkRight { get; set; }       ///< The right speaker of a powerlink setup.
    string SpeakerGroupId { get; set; } ///< The id of the speaker group that is set up.
    /// <summary>
    /// Null when neither BLE product is set, or when the set product has no friendly name. The
    /// connected product is checked first, so when both are set its name wins. A null connected
    /// product falls through to the portable one without throwing.
    /// </summary>
    string BleFriendlyName => BleConnectedAudioProduct?.FriendlyName ?? BlePortableAudioProduct?.FriendlyName;
    /// <summary>
    /// Obsolete with a message, so any use produces a compiler warning carrying that message.
    /// Removing the member breaks every implementation and caller that still refers to it.
    /// </summary>
    [Obsolete("This will be replaced post MVP") ] bool IsLoadingShown { get; set; }
}
