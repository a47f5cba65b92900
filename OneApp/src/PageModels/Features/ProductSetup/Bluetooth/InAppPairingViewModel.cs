/*
 * Picks the title and waiting text for the in-app Bluetooth pairing screen from the product type
 * of the product being set up. The product type is looked up again from the setup parameters on
 * every read. The category chooses between speaker, headphone and earphone wording. Earbud-style
 * headphones get their own waiting text.
 */
using OneApp.Application.Factories;
using OneApp.Controls.ViewModels.Buttons.Base;
using OneApp.Core.Models.Enums;
using OneApp.Core.Models.Product;
using OneApp.Core.Models.Product.Configurations;
using OneApp.Layouts.Archetypes;
using OneApp.Strings;

namespace OneApp.PageModels.Features.ProductSetup.Bluetooth;

public class InAppPairingViewModel : FixedArchetypeModel
{
    public InAppPairingViewModel()
    {
        // Title is read here in the constructor, so the page title reflects the product info in
        // the setup parameters at construction time.
        PageTitle = Title;
        BigTitleVisible = false;
    }

    public ProductType ProductType => ProductTypeFactory.GetByProductInfo(SetupConductor.Parameters?.ProductInfo);

    public override BackButtonTypesEnum BackButtonType => BackButtonTypesEnum.Close;

    /// <summary>
    /// Headphones whose hardware setup is E8 get the earphones title and other headphones get the
    /// headphones title. Every other category, and a null product type, gets the speakers title.
    /// </summary>
    public string Title => ProductType?.ProductCategory switch
    {
        ProductCategory category when ProductCategory.Headphones == category =>
            (ProductType.HardwareSetup == ProductHardwareSetup.E8
                ? FeatureResources.InAppPairingTitleEarphones
                : FeatureResources.InAppPairingTitleHeadphones),
        _ => FeatureResources.InAppPairingTitleSpeakers,
    };

    public string PatienceText
    {
        get
        {
            // A null product type also lands here, so it gets the speaker text.
            if (ProductType?.ProductCategory != ProductCategory.Headphones)
            {
                return FeatureResources.InAppPairingPatienceSpeaker;
            }
            if (IsEarbuds())
            {
                PlayProductTypesEnum type = ProductType.Capabilities.PortableAudioCapabilities.PlayType;
                // These three play types use a separate earphone text; any other earbud play type
                // uses the generic earphone text.
                return (type is PlayProductTypesEnum.Calranex950 or PlayProductTypesEnum.StudioConnect or PlayProductTypesEnum.StudioConnect2)
                    ? FeatureResources.InAppPairingPatienceEarphonesCalranex950
                    : FeatureResources.InAppPairingPatienceEarphones;
            }

            return FeatureResources.InAppPairingPatienceHeadphones;
        }
    }

    /// <summary>
    /// Counts as earbuds when the hardware setup is E8 or the capabilities report left/right
    /// battery status, even if the setup is not E8.
    /// </summary>
    private bool IsEarbuds() => ProductType?.HardwareSetup == ProductHardwareSetup.E8
                                || ProductType?.Capabilities.PortableAudioCapabilities.SupportsLeftRightBatteryStatus == true;
}
