/*
 * Sound modes, optional amplifier and speaker tile indices, and two calibration values, with
 * SoundModes starting empty.
 */
namespace OneApp.Cloud.DTO.Product.Shape;

internal class ShapeSoundSettingsDto
{
    public ShapeSoundModeDto[] SoundModes { get; set; } = [];

    public int? AmplifierTileIndex { get; set; }
    public int? SpeakerTileIndex { get; set; }

    public double WooferCalibration { get; set; }
    public double TwCalibration { get; set; }
}
