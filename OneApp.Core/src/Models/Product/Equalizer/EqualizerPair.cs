/*
 * Immutable value pairing one equalizer band with its gain.
 */
namespace OneApp.Core.Models.Product.Equalizer;
public struct EqualizerPair
{
    public EqualizerPair(EqualizerBand band, int gain)
    {
        Band = band;
        Gain = gain;
    }

    public EqualizerBand Band { get; }

    public int Gain { get; }
}
