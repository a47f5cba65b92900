/*
 * Reported state of a shape: configured and online amplifier tiles, configured speaker tiles,
 * design, sound profile and overall state.
 */
namespace OneApp.Core.Models.Product.Output;

public class ShapeStatus
{
    public int AmplifierTilesConfigured { get; set; }

    public int AmplifierTilesOnline { get; set; }

    public string DesignId { get; set; }

    public string DesignName { get; set; }

    public SoundProfile SoundProfile { get; set; }

    public int SpeakerTilesConfigured { get; set; }

    public ShapeState State { get; set; }
}
