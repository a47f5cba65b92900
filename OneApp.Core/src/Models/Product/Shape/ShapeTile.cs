namespace OneApp.Core.Models.Product.Shape
{
    /// <summary>
    /// One tile of a shape design: its kind, its place on the wall, its color and sound settings.
    /// </summary>
    public class ShapeTile
    {
        public string? FriendlyName { get; set; }

        public ShapeTileType Type { get; set; }

        public int CoordinateX { get; set; }

        public int CoordinateY { get; set; }

        public string? Color { get; set; }

        public ShapeSoundSettings? SoundSettings { get; set; }
    }
}
