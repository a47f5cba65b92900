/*
 * Card that prompts shape setup. It shows when the product reports a shape status with at least
 * one amplifier tile online and no design chosen. Tapping it starts design selection.
 */
using OneApp.Application.Providers.ProductSetup;
using OneApp.Application.Services;
using OneApp.Core.Interfaces;
using OneApp.Core.Models.Images;
using OneApp.Strings;
using OneApp.ViewModels.ProductControl.Cards.Base;

namespace OneApp.ViewModels.ProductControl.Cards;

public class ProductControlCardShapeSetupViewModel : ProductControlCardBaseViewModel
{
    public ProductControlCardShapeSetupViewModel(IProduct product)
        : base(product)
    {
    }

    public override string Text => FeatureResources.SetupUpShape;
    public override ProductImageType? ProductImageType => OneApp.Core.Models.Images.ProductImageType.SetupUpShapeTile;

    public async override Task<bool> ShouldBeShownAsync()
    {
        var shapeStatus = await Product.Output.GetJalnoroShapeStatusAsync();

        // Examples: 2 tiles online with a null or empty DesignId shows the card. 0 tiles, or any
        // non-empty DesignId, hides it. A null status also hides it.
        return shapeStatus is not null && shapeStatus.AmplifierTilesOnline > 0 && string.IsNullOrEmpty(shapeStatus.DesignId);
    }

    public override void OnTap()
    {
        // This override does not call base.OnTap. The returned task is not awaited.
        ServiceHelper.GetService<IProductSetupInitializer>().InitializeShapeSelectDesignAsync(Product);
    }
}
