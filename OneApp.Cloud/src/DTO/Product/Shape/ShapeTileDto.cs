namespace OneApp.Cloud.DTO.Product.Shape;

/// <summary>
/// One tile of a shape layout. Type is the tile type's name; the mapper reads it ignoring case.
/// </summary>
internal class ShapeTileDto
{
    public string Type { get; set; }

    public string FriendlyName { get; set; }

    public int CoordinateX { get; set; }

    public int CoordinateY { get; set; }

    public string Color { get; set; }

    public ShapeSoundSettingsDto SoundSettings { get; set; }
}
