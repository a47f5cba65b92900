/*
 * Tile view model that forwards right, left and stop requests to the TV stand of the product held
 * by its base class.
 */
using System.Threading.Tasks;
using OneApp.Core.Interfaces;
using OneApp.ViewModels.ProductControl.Tiles.Base;

namespace OneApp.ViewModels.ProductControl.Tiles
{
    public class ProductControlTVStandTileViewModel: ProductControlTileBaseViewModel
    {
        
        public ProductControlTVStandTileViewModel(IProduct product, int columns)
            : base(product, columns)
        {
        }

        public async Task MoveRightAsync(bool continous = false)
        {
            // Only the first argument separates the two directions: false here for right, true in
            // MoveLeftAsync.
            await Product.TvStand.MoveAsync(false, continous, true, false);
        }

        public async Task MoveLeftAsync(bool continous = false)
        {
            await Product.TvStand.MoveAsync(true, continous, true, false);
        }

        public async Task StopMoveAsync()
        {
            await Product.TvStand.StopAsync();
        }
    }
}
