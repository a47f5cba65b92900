namespace OneApp.Core.Models.Product.Shape;

/// <summary>
/// A shape design as the cloud holds it: its tiles and their counts, the listening height, its
/// image, its room equalization and the tokens that share it.
/// </summary>
public class ShapeConfiguration
{
    public ShapeConfiguration()
    {
    }

    /// <summary>
    /// A copy of another design; the tile array is copied, the tiles themselves are shared.
    /// </summary>
    public ShapeConfiguration(ShapeConfiguration other)
    {
        Id = other.Id;
        Name = other.Name;
        Created = other.Created;
        Updated = other.Updated;
        Locked = other.Locked;
        SettingsUpdated = other.SettingsUpdated;
        CountTiles = other.CountTiles;
        CountAmplifierTiles = other.CountAmplifierTiles;
        CountSpeakerTiles = other.CountSpeakerTiles;
        EarHeight = other.EarHeight;
        ShapeImage = other.ShapeImage;
        Tiles = [.. other.Tiles];
        EqFilter = other.EqFilter;
        ReadOnlyToken = other.ReadOnlyToken;
        ReadWriteToken = other.ReadWriteToken;
    }

    public string? Id { get; set; }

    public string? Name { get; set; }

    public DateTime Created { get; set; }

    public DateTime Updated { get; set; }

    public DateTime? Locked { get; set; }

    public DateTime SettingsUpdated { get; set; }

    public int CountTiles { get; set; }

    public int CountAmplifierTiles { get; set; }

    public int CountSpeakerTiles { get; set; }

    public double EarHeight { get; set; }

    public string? ShapeImage { get; set; }

    public ShapeTile[] Tiles { get; set; } = [];

    public ShapeEqFilter? EqFilter { get; set; }

    public string? ReadOnlyToken { get; set; }

    public string? ReadWriteToken { get; set; }
}
