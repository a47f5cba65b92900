/*
 * Fixed SkiaSharp colours for drawing; the fourth constructor argument is alpha on a 0 to 255
 * scale.
 */
using SkiaSharp;

namespace OneApp.Helpers.Media.Ixsavex;

public static class IxsaVexColors
{
    public static SKColor TransparentWhite { get; } = new SKColor(255, 255, 255, 25);
    public static SKColor GrayCenter { get; } = new SKColor(53, 53, 53);
    public static SKColor GrayWall { get; } = new SKColor(68, 68, 68, 127);
    public static SKColor DotColor { get; } = new SKColor(255, 255, 255, 229);
    public static SKColor DotShadow { get; } = new SKColor(0, 0, 0, 63);
    /// <summary>
    /// Alpha is scaled from 0..1 to a byte and truncated, so 0.5 gives 127. Values outside 0..1 do
    /// not produce a meaningful byte.
    /// </summary>
    public static SKColor TextColor(float alpha = 1) => new SKColor(0, 0, 0, (byte)(255 * alpha));
    public static SKColor OriginalColor { get; } = new SKColor(0, 0, 0, 102);
    public static SKColor OriginalLogoColor { get; } = new SKColor(255, 255, 255, 102);
    public static SKColor OutlineGrey { get; } = new SKColor(53, 53, 53);
    public static SKColor OutlineWhitePreset { get; } = new SKColor(255, 255, 255);
}
