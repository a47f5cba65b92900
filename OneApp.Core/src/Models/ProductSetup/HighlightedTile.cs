/*
 * Pairs a shape tile with its test confirmation state. Both values are set once by the
 * constructor.
 */
using OneApp.Core.Enums.JalnoRoShape;
using OneApp.Core.Models.Product.Shape;

namespace OneApp.Core.Models.ProductSetup
{
    public class HighlightedTile
    {
        public HighlightedTile(ShapeTile tile, TestConfirmationState state)
        {
            Tile = tile;
            State = state;
        }

        public ShapeTile Tile { get; private set; }

        public TestConfirmationState State { get; private set; }
    }
}
