/*
 * Immutable event carrying an equalizer index and its band values.
 */
using System.Collections.Generic;

namespace OneApp.Core.Models.Product.Equalizer;

public class EqualizerChangedEvent
{
    public EqualizerChangedEvent(int index, List<int> bands)
    {
        Index = index;
        // Stores the caller's list itself, not a copy.
        Bands = bands;
    }

    public int Index { get; }

    public List<int> Bands { get; }
}
