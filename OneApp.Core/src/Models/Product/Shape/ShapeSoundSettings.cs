namespace OneApp.Core.Models.Product.Shape;

/// <summary>
/// The sound settings of a tile: the amplifier and speaker it is, its calibrations and its sound
/// modes.
/// </summary>
public class ShapeSoundSettings
{
    public int? AmplifierTileIndex { get; set; }

    public int? SpeakerTileIndex { get; set; }

    public double WooferCalibration { get; set; }

    public double TwCalibration { get; set; }

    public ShapeSoundMode[] SoundModes { get; set; } = [];
}
