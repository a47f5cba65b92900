namespace OneApp.Core.Models.Product.Shape;

/// <summary>
/// The room equalization of a shape design; the bass gain is NaN when none was given.
/// </summary>
public class ShapeEqFilter
{
    public double BassGain { get; set; }

    public double[]? RoomEqFilter { get; set; }
}
