/*
 * Publishes an analytics message for a product guide request, then opens the support page that
 * matches its guide type. Each group of types maps to one navigation-service extension: image,
 * video, Bluetooth pairing, text, table, light indicator, stand, factory-reset button or controls.
 * Only the video path takes the aspect ratio argument.
 */
using OneApp.Application.Backbeats.Navigation.Product;
using OneApp.Application.Services;
using OneApp.Core.Extensions;
using OneApp.Core.Interfaces;
using OneApp.Core.Interfaces.Services;
using OneApp.Core.Models.Enums;
using OneApp.Core.Models.Product;
using OneApp.Core.Models.Product.Guide;
using OneApp.Core.Models.Product.Logging;
using OneApp.UI.Services;
using OneApp.Utilities.Messaging.Analytics;

namespace OneApp.Extensions;

/// <summary>
/// Helper class to handle different types or action requests.
/// </summary>
public static class ProductGuideNavigationExtensions
{
    /// <summary>
    /// Navigate to the specific Product Guide depeding on the Type
    /// </summary>
    /// <param name="navigationService">Navigation service.</param>
    /// <param name="productInfo">Product information.</param>
    /// <param name="type">Product Guide type</param>
    /// <param name="navigatingFrom">From where we are nagivating to</param>
    /// <param name="videoRatio">Ratio for the video</param>
    public static void NavigateToSpecificProductGuide(this INavigationService navigationService, ProductInfo productInfo, ProductGuideType type, string navigatingFrom, ArchetypeContentTypes videoRatio = ArchetypeContentTypes.Fourbythree)
    {
        // The hub is resolved on every call. If it cannot be resolved, the null-conditional
        // publish skips analytics, but navigation still goes ahead.
        var analyticsHub = ServiceHelper.GetService<ITinyMessengerHub>();

        // Publishing comes before the switch, so every type is reported, including the types at
        // the end that navigate nowhere. The type is sent as its enum member name through
        // ToString.
        analyticsHub?.Publish(new ProductGuideAnalyticsMessageBase(productInfo, type.ToString(), navigatingFrom));

        switch (type)
        {
            // ImageWithText shares its branch with default, so any type that is not listed below
            // opens the image page.
            case ProductGuideType.ImageWithText:
            default:
                navigationService.NavigateToProductSupportImage(productInfo, type);
                break;
            //videos
            case ProductGuideType.ConnectionAsteriaGen2_Bluetooth:
                navigationService.NavigateToProductSupportVideoBluetoothPairing(productInfo, type);
                break;
            case ProductGuideType.PairingToRemoteGenericWithOutNumbers:
                navigationService.NavigateToProductSupportBluetoothPairing(productInfo, type);
                break;
            // Only this group passes videoRatio on, and it is Fourbythree when the caller omits
            // it.
            case ProductGuideType.Muteing:
            case ProductGuideType.ConnectCaptureWithATv:
            case ProductGuideType.ConnectCaptureWithAudioOut:
            case ProductGuideType.ConnectCaptureWithoutAudioOut:
            case ProductGuideType.ConnectCaptureWithATvAudioOut:
            case ProductGuideType.ConnectSatalite:
            case ProductGuideType.ConnectSecondaryDisplay:
            case ProductGuideType.ResetRipTell:
            case ProductGuideType.ResetTheIxsaVex:
            case ProductGuideType.TransferOfPairing:
            case ProductGuideType.RipTellVoice:
            case ProductGuideType.PlayMusicWidescreen:
            case ProductGuideType.ChannelSelection:
            case ProductGuideType.ConnectUsbDrive:
            case ProductGuideType.AudioControlsAleThreePSoundbar:
                navigationService.NavigateToProductSupportVideo(productInfo, type, videoRatio);
                break;
            // These guides open the text-only support page with the product and the type.
            case ProductGuideType.PcSetupRetromini:
            case ProductGuideType.ChromecastRetromini:
            case ProductGuideType.TvRetromini:
            case ProductGuideType.Chromecast:
            case ProductGuideType.GenericMasterControlText:
            case ProductGuideType.MusicStandText:
                navigationService.NavigateToProductSupportText(productInfo, type);
                break;
            // These factory reset guides call the table page with an extra true argument that the
            // table group below leaves out.
            case ProductGuideType.FactoryResetWithTable:
            case ProductGuideType.FactoryResetBackbone:
            case ProductGuideType.FactoryResetBackboneWithLogo:
                navigationService.NavigateToProductSupportTable(productInfo, type, true);
                break;
            case ProductGuideType.EcoModeOnOff:
            case ProductGuideType.EcoModeOnOffXLRRCA:
            case ProductGuideType.EcoModeOnOffTablet:
            case ProductGuideType.EcoModeOnOffLDT:
            case ProductGuideType.EcoModeOnOffXLRRCALDT:
            case ProductGuideType.AutoOnSetup:
            case ProductGuideType.CaptureAppUpdateInformation:
            case ProductGuideType.StartUpVolumeSetup:
            case ProductGuideType.StandardizedEqualization:
            case ProductGuideType.PlayMusicEtna:
            case ProductGuideType.PlayMusicDoubleEtna:
            case ProductGuideType.ConnectCompatibleRtpDevice:
            case ProductGuideType.ConnectFollowMeDevice:
            case ProductGuideType.FactoryResetOneApp:
                navigationService.NavigateToProductSupportTable(productInfo, type);
                break;
            // The light indicator page receives only the product info, not the guide type.
            case ProductGuideType.SupportLightIndicator:
                navigationService.NavigateToSupportLightIndicator(productInfo);
                break;
            // Both stand types open the same view, and this call passes no type, so the view gets
            // identical arguments for either.
            case ProductGuideType.SupportMotorizedStand:
            case ProductGuideType.SupportMotorizedZero:
                navigationService.NavigateToProductSupportSpotifyView(productInfo);
                break;
            case ProductGuideType.FactoryReset_WithButtonPress:
                navigationService.NavigateToProductSupportFactoryResetWithButton(productInfo, type);
                break;
            // The controls guide is opened with the product's JabberId alone, not with the full
            // product info.
            case ProductGuideType.ControlsAndSoftwareUpdate:
                navigationService.NavigateToProductGuideControls(productInfo.JabberId);
                break;
            // These types reach break without navigating, although the analytics message above has
            // already been published.
            case ProductGuideType.AsteriaGen2FactoryResetWithXLR:
            case ProductGuideType.AsteriaGen2FactoryResetWithRCA_Version1:
            case ProductGuideType.AsteriaGen2FactoryResetWithRCA_Version2:
            case ProductGuideType.TvRemoteHighlightedInstructionToActivateGateway:
            case ProductGuideType.EnableKeycodesAleZone:
            case ProductGuideType.InternetRadio:
                break;
        }
    }
}
