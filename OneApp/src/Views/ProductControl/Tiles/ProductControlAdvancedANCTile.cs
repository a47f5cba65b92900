using OneApp.Strings;
using OneApp.ViewModels.ProductControl.Tiles;
using OneApp.Views.ProductControl.Tiles.Base;

namespace OneApp.Views.ProductControl.Tiles;

/// <summary>
/// The noise cancellation choices (cancel, neutral, transparency) as the three-choice tile.
/// </summary>
public class ProductControlAdvancedANCTile : ProductControlThreeButtonTileBase
{
    public ProductControlAdvancedANCTile(ProductControlAdvancedANCTileViewModel viewModel) : base(viewModel, FeatureResources.ProductControlAdvancedAncTitle)
    {
    }
}
