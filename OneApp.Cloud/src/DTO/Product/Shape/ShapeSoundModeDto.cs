/*
 * One named sound mode with separate left and right gain and delay values.
 */
namespace OneApp.Cloud.DTO.Product.Shape;

internal class ShapeSoundModeDto
{
    public string Name { get; set; }

    public double LeftGain { get; set; }
    public double RightGain { get; set; }

    public double LeftDelay { get; set; }
    public double RightDelay { get; set; }
}
