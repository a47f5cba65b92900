namespace OneApp.Core.Models.Product.Shape;

/// <summary>
/// The gains and delays of a tile's left and right speakers in one sound mode.
/// </summary>
public class ShapeSoundMode
{
    public string? Name { get; set; }

    public double LeftGain { get; set; }

    public double RightGain { get; set; }

    public double LeftDelay { get; set; }

    public double RightDelay { get; set; }
}
