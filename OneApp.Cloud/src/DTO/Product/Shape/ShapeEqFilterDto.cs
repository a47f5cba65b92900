/*
 * Holds a bass gain and an array of room EQ filter values.
 */
namespace OneApp.Cloud.DTO.Product.Shape;

internal class ShapeEqFilterDto
{
    public double BassGain { get; set; }
    public double[] RoomEqFilter { get; set; }
}
