/*
 * Stored shape configuration with a tile array and its counts, ear height, image, an EQ filter
 * from ShapeEqFilterDto, timestamps and two access tokens.
 */
using System;

namespace OneApp.Cloud.DTO.Product.Shape;

internal class ShapeConfigurationDto
{
    public string Id { get; set; }
    public string Name { get; set; }

    public DateTime Created { get; set; }
    public DateTime Updated { get; set; }

    /// <summary>
    /// This is nullable, unlike the other timestamps.
    /// </summary>
    public DateTime? Locked { get; set; }
    public DateTime SettingsUpdated { get; set; }

    /// <summary>
    /// Starts empty rather than null when no tiles are supplied.
    /// </summary>
    public ShapeTileDto[] Tiles { get; set; } = [];

    public int CountTiles { get; set; }
    public int CountMasterTiles { get; set; }
    public int CountSpeakerTiles { get; set; }
    public double EarHeight { get; set; }
    public string ShapeImage { get; set; }
    public ShapeEqFilterDto EqFilter { get; set; }
    public string ReadOnlyToken { get; set; }
    public string ReadWriteToken { get; set; }
}
