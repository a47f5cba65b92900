// Stand-in for SkiaSharp.Views.Maui (not served): a MAUI colour as a SkiaSharp colour.
using Microsoft.Maui.Graphics;
using SkiaSharp;

namespace SkiaSharp.Views.Maui;

public static class Extensions
{
    public static SKColor ToSKColor(this Color color) =>
        new(ToByte(color.Red), ToByte(color.Green), ToByte(color.Blue), ToByte(color.Alpha));

    private static byte ToByte(float channel) => (byte)Math.Round(Math.Clamp(channel, 0f, 1f) * 255f);
}
