/*
 * Starts product setup and settings flows from a found product, a product, a stored setup or
 * product info. These cover first, pair and re-setup, software updates and downgrades, power link
 * speakers, listening positions, stand calibration, remote and TV screen setup, and more.
 * RunFlowAsync lets a caller wrap any of these starts in a delegate.
 */
using OneApp.Core.Interfaces;
using OneApp.Core.Models.Content.Color;
using OneApp.Core.Models.Enums;
using OneApp.Core.Models.Product;
using OneApp.Core.Models.Product.PUC;
using OneApp.Core.Models.Product.Software;
using OneApp.Core.Models.SetupParameters;
using OneApp.SharedPlatforms.Interfaces.Product;

namespace OneApp.Application.Providers.ProductSetup;

public interface IProductSetupInitializer
{
    /// <summary>
    /// ProductSetup is fully qualified because, inside the
    /// OneApp.Application.Providers.ProductSetup namespace, the bare name resolves to that
    /// namespace rather than the Core model. color and setup default to null.
    /// </summary>
    Task InitializeProductSetupAsync(IFoundProduct product, SetupStartType setupStartType, ColorMetadata? color = null, OneApp.Core.Models.Product.ProductSetup? setup = null);

    /// <summary>
    /// Starts one setup for two found products together; unlike the single-product overload it
    /// takes no existing setup.
    /// </summary>
    Task InitializeProductPairSetupAsync(IFoundProduct firstProduct, IFoundProduct secondproduct, SetupStartType setupStartType, ColorMetadata? color = null);

    Task InitializeProductSetupAsync(OneApp.Core.Models.Product.ProductSetup product);

    /// <summary>
    /// Restarts setup from stored ProductInfo rather than from a live product.
    /// </summary>
    Task InitializeProductReSetupAsync(ProductInfo productInfo);

    Task InitializeCastSetupAsync(IProduct product);

    Task InitializePostGoogleHomeAsync(string ipAddress);

    Task InitializeShapeSelectDesignAsync(IProduct product);

    Task InitializeShapeDiagnosticsAsync(IProduct product);

    Task InitializeSoftwareUpdateFromSettingsAsync(IProduct product, string specificVersion);

    /// <summary>
    /// Takes the product, the case product and the target accessories version. The flag says
    /// whether the case may update with a single earbud.
    /// </summary>
    Task InitializeCaseFirmwareUpdateAsync(IProduct product, AccessoriesSoftwareUpdateInfo version, IRalvinexCaseBleProduct caseProduct, bool allowsCaseUpdateWithSingleEarbud);

    Task InitializeSoftwareDowngradeAsync(IProduct product, string version);

    Task InitializeColorPickerAsync(IProduct product);

    Task InitializeSpeakerPositionAsync(IProduct product);

    Task InitializeRoomCompensationAsync(IProduct product);

    Task InitializeChooseLanguageAsync(IProduct product);

    Task InitializeSetupRemoteProductAsync(IProduct product);

    Task InitializeProductOrientationAsync(IProduct product);

    Task InitializeProductWirelessPowerLinkAsync(IProduct product);

    Task InitializeProductStereoPairAsync(IProduct product);

    Task InitializeXboxPairingAsync(IProduct product);

    Task InitializeOwnershipAsync(IProduct product);

    /// <summary>
    /// The delegate receives this same initializer, so a caller can pass any start call, for
    /// example i =&gt; i.InitializeColorPickerAsync(product). The flow's outcome comes back as a
    /// bool.
    /// </summary>
    Task<bool> RunFlowAsync(Func<IProductSetupInitializer, Task> flowInitialiser);

    Task InitializeWisaPowerLinkSpeakerIdentificationFromSettingsAsync(IProduct product, SetupStartType setupStartType);

    /// <summary>
    /// The Wisa, digital and third-party power link searches and speaker identification all take
    /// the same ConnectedSpeakersParameters type alongside the start type.
    /// </summary>
    Task InitializeSearchForWisaPowerLinkSpeakerAsync(IProduct product, SetupStartType setupStartType, ConnectedSpeakersParameters wisaPowerLinkSetupParameters);

    Task InitializeSearchForDigitalPowerlinkAsync(IProduct product, SetupStartType setupStartType, ConnectedSpeakersParameters wisaPowerLinkSetupParameters);

    Task InitializeThirdPartyPowerLinkSpeakerAsync(IProduct product, SetupStartType setupStartType, ConnectedSpeakersParameters wisaPowerLinkSetupParameters);

    Task InitializePowerLinkSpeakerIdentificationAsync(IProduct product, SetupStartType setupStartType, ConnectedSpeakersParameters wisaPowerLinkSetupParameters);

    Task InitializeExternalSpeakerSetupFromModularAsync(IProduct product);

    /// <summary>
    /// SetupStartType defaults to Initial here and in the manual variant, so callers wanting
    /// another start type must pass it.
    /// </summary>
    Task InitializeListeningPositionSetupAsync(IProduct product, SetupStartType setupStartType = SetupStartType.Initial);

    Task InitializeManualListeningPositionSetupAsync(IProduct product, SetupStartType setupStartType = SetupStartType.Initial);

    /// <summary>
    /// Both listening-position reruns target one position by its speaker group id and listening
    /// position id.
    /// </summary>
    Task InitializeListeningPositionRerunRoomSenseAsync(IProduct product, string speakerGroupId, string listeningPositionId);

    Task InitializeListeningPositionRoomCompensationAsync(IProduct product, string speakerGroupId, string listeningPositionId);

    Task InitializeStandCalibrationSetupFromSettingsAsync(IProduct product);

    Task InitializeStandRotationCalibrationSetupFromSettingsAsync(IProduct product);

    Task InitializeStandCalibrationSetupFromModularAsync(IProduct product);

    Task InitializeRemoteControlSetupAsync(IProduct product);

    Task InitializeRemoteControlSetupFromSettingsAsync(IProduct product);

    Task InitializeTvScreenSetupFromModularAsync(IProduct product);

    Task InitializeTvScreenSetupFromSettingsAsync(IProduct product);

    Task InitializePUCIntroAsync(IProduct product);

    Task InitializePUCSetupAsync(IProduct product, PUCSourceSetting setting);

    Task InitializeProductTutorialAsync(IProduct product);
}
