/*
 * Immutable description of one control tile: its type, the number of columns it spans, and an ANC
 * step count that defaults to zero.
 */
namespace OneApp.Core.Models.ProductControl.Configuration
{
    public class ProductControlTileConfiguration
    {
        public ProductControlTileConfiguration(ProductControlTileTypes tileType, int columns, int numberOfSteps = 0)
        {
            TileType = tileType;
            Columns = columns;
            NumberOfANCSteps = numberOfSteps;
        }

        public ProductControlTileTypes TileType { get; }

        public int Columns { get; }

        public int NumberOfANCSteps{ get; }
    }
}
