using OneApp.Core.Models.Product.ANC;

namespace OneApp.Play.Managers.Anc;

#nullable enable
/// <summary>
/// AncTransparency contains a variety of transparency-value conversions to make implementation in
/// Android, iPhone and Headset easier.
/// </summary>
/// <remarks>
/// The numerical value that represents ANC/Transparency in the headset (0-255) is different from that in the App
/// API (-100..+100), so we have convert back and forth.
/// </remarks>
public static class AncTransparencyConverter
{
    /// <summary>
    /// Convert 0-255 (headset) to -100 to +100 (app) representation for ANC/Transparency
    /// </summary>
    /// <param name="v">Unsigned byte (0-255) from the HEADSET API</param>
    /// <returns>Value (-100..+100) for ANC/Transparency, 0 for the midpoint</returns>
    public static int AppValue(byte v)
    {
        // Below 128 maps to +100..+1 and above 128 to -1..-100, with 128 as the midpoint. For
        // example, 0 gives 100, 127 gives 1 and 255 gives -100.
        return v switch
               {
                   < 128 => (int) Math.Round(Convert(v, 0, 127, 100, 1)),

                   128 => 0,

                   > 128 => (int) Math.Round(Convert(v, 129, 255, -1, -100)),
               };
    }

    /// <summary>
    /// Convert a -100..+100 api value to 0..255 value used in the headset
    /// </summary>
    /// <param name="v">Value from the app with a range [-100..100]</param>
    /// <returns>A 0..255 value suitable for sending to the headset</returns>
    public static byte HeadsetValue(int v)
    {
        // Inverse of AppValue: -100 gives 255, 100 gives 0 and 50 gives 64 (63.6 rounded). An
        // input outside -100..100 falls outside 0..255 before the byte cast.
        return v switch
               {
                   < 0 => (byte) Math.Round(Convert(v, -100, -1, 255, 129)),

                   0 => 128,

                   > 0 => (byte) Math.Round(Convert(v, 1, 100, 127, 0)),
               };
    }

    /// <summary>
    /// Convert a zero-based preset index (int) to a possible HEADSET_TRANSPARENCY constant.
    /// </summary>
    /// <param name="presetIndex">A zero-based index that is used to index the current presets.</param>
    /// <returns>Preset value in headset representation</returns>
    public static AncTransparencyValue ConvertPresetIndexToHeadsetValue(int presetIndex)
    {
        // Index 0 maps to -100, index 1 to +100, and any other index to 0.
        var value = presetIndex switch
                   {
                       0 => -100,
                       1 => 100,

                       _ => 0,
                   };

        return new AncTransparencyValue(value, isSplitEnabled: true);
    }

    /// <summary>
    /// This weird calculation comes from PlayUI code.
    /// </summary>
    public static int ConvertToSideTone(int v)
    {
        // Integer division truncates toward zero, so for example 100 gives 0, -100 gives 100 and 3
        // gives 49.
        return 50 - (v / 2);
    }

    /// <summary>
    /// Same weird calculation as in ConvertToSideTone. I don't know why the inverse operation doesn't just divide by
    /// two, but this is what PlayUI for Android does and we just want too look alike.
    /// </summary>
    public static int ConvertSideToneToAppValue(int v)
    {
        // Not an exact inverse of ConvertToSideTone: 49 gives 2, not 3, because odd values lose
        // their half.
        return 2 * (50 - v);
    }

    private static double Convert(double value, double srcMin, double srcMax, double trgMin, double trgMax)
    {
        // Formula example: convert 12 in 0..100 to 0..10.
        // Relative value 12 in the source scale is:
        //      12/ (100.0 - 0.0) -> 0.12
        //
        // The relative value in the target min-max range is:
        //      0.0 + (0.12 * (10 - 0))
        //      -> 0.0 + 1.2
        //      ->  1.2
        //
        // So something like this:
        //      targetMin + (((value - srcMin) / (srcMax - srcMin)) * (trgMax - trgMin))
        var relativeValue = (value - srcMin) / (srcMax - srcMin);
        // srcMin must differ from srcMax, otherwise the division gives NaN or infinity.
        return (trgMin) + relativeValue * (trgMax - trgMin);
    }
}
