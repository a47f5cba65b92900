/*
 * Declares a three-button sound-mode tile that only passes its view model and the sound-mode title
 * resource to ProductControlThreeButtonTileBase.
 */
using OneApp.Strings;
using OneApp.ViewModels.ProductControl.Tiles;
using OneApp.Views.ProductControl.Tiles.Base;

namespace OneApp.Views.ProductControl.Tiles;

public class ProductControlShapeSoundModesTile : ProductControlThreeButtonTileBase
{
    public ProductControlShapeSoundModesTile(ProductControlShapeSoundModesTileViewModel viewModel) : base(viewModel, 
        FeatureResources.ProductControlSoundMode)
    {
    }
}
