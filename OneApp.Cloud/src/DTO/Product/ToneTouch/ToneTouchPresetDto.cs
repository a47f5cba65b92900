using System.Collections.Generic;

namespace OneApp.Cloud.DTO.Product.ToneTouch;

/// <summary>
/// One saved ToneTouch preset. Direction is the directivity state's number.
/// </summary>
internal class ToneTouchPresetDto
{
    public string Name { get; set; }

    public string DefaultPresetName { get; set; }

    public int Index { get; set; }

    public int Direction { get; set; }

    public List<int> Equalizer { get; set; }

    public double X { get; set; }

    public double Y { get; set; }

    public double Z { get; set; }
}
