/*
 * Opens the in-app remote page for the product's JabberId when pressed; a null product or info
 * passes a null id.
 */
using OneApp.Core.Interfaces;
using OneApp.Core.Interfaces.Product;
using OneApp.Core.Models.FontImage;
using OneApp.Strings;
using Microsoft.Maui.Graphics;

namespace OneApp.ViewModels.ProductControl.Tiles;

public class ProductControlRemoteTileViewModel : ProductControlTileViewModel
{
    public ProductControlRemoteTileViewModel(IProduct product, int columns) : base(product, columns)
    {
        Title = FeatureResources.RemoteListOptionRemote;
        FontImage = FontImageEnum.RemoteControl;
    }

    public override void OnTilePressed(Rect? originBounds = null)
    {
        base.OnTilePressed();
        AppServices.Navigation.NavigateToInAppRemotePage(Product?.ProductInfo?.JabberId);
    }
}
