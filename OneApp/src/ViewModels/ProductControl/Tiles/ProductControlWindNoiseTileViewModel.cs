/*
 * Tile for switching a product's wind noise reduction on and off. On load and whenever the product
 * comes online, it decides whether the feature is enabled, checking the software version only for
 * two specific product types. It then either reads the current setting or shows the unavailable
 * icon and text. A press asks the product to flip the setting, and it updates the on/off text and
 * icon only if the product reports success.
 */
using OneApp.Application.Factories;
using OneApp.Core.Interfaces;
using OneApp.Core.Models.Animation;
using OneApp.Core.Models.FontImage;
using OneApp.Strings;
using OneApp.ViewModels.ProductControl.Tiles.Base;

namespace OneApp.ViewModels.ProductControl.Tiles;

public class ProductControlWindNoiseTileViewModel : ProductControlTileViewModel
{
    /// <summary>
    /// Starts inactive with the default icon until the product's setting is read.
    /// </summary>
    public ProductControlWindNoiseTileViewModel(IProduct product, int columns = 2) : base(product, columns)
    {
        Title = FeatureResources.WindGuard;
        IsActive = false;
        FontImage = default(FontImageEnum);
    }

    /// <summary>
    /// Being async void, this returns to the caller before the setting is read, so the tile's text
    /// and icon change afterwards.
    /// </summary>
    public override async void OnProductChangedToOnline()
    {
        base.OnProductChangedToOnline();

        // Only the two Calranex 950 product types check the firmware version; for any other type
        // IsEnabled keeps whatever the base set, so online means enabled.
        if (Product.ProductType.Equals(ProductTypeFactory.AllProducts.TortaniaEX_Calranex_950) ||
            Product.ProductType.Equals(ProductTypeFactory.AllProducts.TortaniaEX_Calranex_950_MS))
        {
            IsEnabled = Product.ProductType.Capabilities.PortableAudioCapabilities
                .SupportsWindNoiseReduction(Product.ProductInfo.ProductSoftwareVersion());
        }

        if (IsEnabled)
        {
            await LoadWindNoiseAsync();
        }
        else
        {
            FontImage = FontImageEnum.RemoveMic;
            Value = FeatureResources.UpdatsolleDexStatusComingLater;
        }
    }

    /// <summary>
    /// base.OnLoad already invokes the reachability handler, so for a reachable product
    /// OnProductChangedToOnline runs its own check and read before this method does.
    /// </summary>
    public override async void OnLoad()
    {
        base.OnLoad();

        if (Product.ProductType.Equals(ProductTypeFactory.AllProducts.TortaniaEX_Calranex_950) ||
            Product.ProductType.Equals(ProductTypeFactory.AllProducts.TortaniaEX_Calranex_950_MS))
        {
            IsEnabled = Product.ProductType.Capabilities.PortableAudioCapabilities
                .SupportsWindNoiseReduction(Product.ProductInfo.ProductSoftwareVersion());
        }

        if (IsEnabled)
        {
            await LoadWindNoiseAsync();
        }
        else
        {
            FontImage = FontImageEnum.RemoveMic;
            Value = FeatureResources.UpdatsolleDexStatusComingLater;
        }
    }

    public override void OnTilePressed(Microsoft.Maui.Graphics.Rect? originBounds = null)
    {
        base.OnTilePressed();
        // Requests the opposite of the current state; IsActive stays unchanged if the product call
        // returns false.
        SetWindNoiseAsync(!IsActive);
    }

    private async void SetWindNoiseAsync(bool useWindNoiseGuard)
    {
        if (await Product.AncTransparency.SetWindNoiseReductionAsync(useWindNoiseGuard))
        {
            IsActive = useWindNoiseGuard;
            UpdateWindNoise();
        }
    }

    private async Task LoadWindNoiseAsync()
    {
        IsActive = await Product.AncTransparency.ReduceWindNoise;
        UpdateWindNoise();
    }

    /// <summary>
    /// Maps IsActive to the On or Off text and to the Waves icon when active or the RemoveMic icon
    /// when inactive.
    /// </summary>
    private void UpdateWindNoise()
    {
        Value = IsActive ? FeatureResources.GeneralOn : FeatureResources.GeneralOff;
        FontImage = IsActive ? FontImageEnum.Waves : FontImageEnum.RemoveMic;
    }
}
