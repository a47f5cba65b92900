/*
 * Converts colour-wheel results into SharedColor and SKColor values. It also scales ring radii for
 * drawing as fractions of an outer radius divided into eight steps.
 */
using OneApp.Common;
using OneApp.Utilities;

using SkiaSharp;


namespace OneApp.Helpers.Media.Ixsavex;

public static class PaintUtil
{
    public const float MinDotSize = 1.2f;
    public const float MaxDotSize = 3.5f;
    public const float MarginalizedSize = 0.8f;

    /// <summary>
    /// Ring constants are counts of these steps. With a radius of 100, Circle1Radius gives 75,
    /// Circle2Radius 50, and a Stroke of 0.4 gives a thickness of 5.
    /// </summary>
    internal const float Steps = 8f;
    internal const float Outer = 8f;
    internal const float Circle1 = 6f;
    internal const float Circle2 = 4f;
    internal const float Circle3 = 2f;
    internal const float Center = 2f;
    internal const float Stroke = 0.4f;
    internal const float ThickStroke = 0.6f;

    public static SharedColor GetPresetColor(RalvinexPoint point, bool forPreset = true)
    {
        // forPreset defaults to true here, so a point at the centre comes out black rather than
        // the background colour.
        var circlePoint = PresetColorCreator.ConvertToCircleCoords(point);
        return GetIxsavexColor(circlePoint, forPreset);
    }

    /// <summary>
    /// Each channel is scaled by 255 before the byte cast, so SharedColor channels are read as
    /// fractions from 0 to 1.
    /// </summary>
    public static SKColor ToSKColor(this SharedColor color) => new SKColor((byte)(color.Red * 255f), (byte)(color.Green * 255f), (byte)(color.Blue * 255f));
    public static SharedColor ToSharedColor(this SKColor color) => new SharedColor(color.Red, color.Green, color.Blue);

    public static SharedColor GetIxsavexColor(RalvinexPoint dotCenter, bool forPreset = false)
    {
        var colorElements = IxsavexColorCreator.GetIxsavexColor(dotCenter, forPreset);

        return GetColorFromElements(colorElements.color, colorElements.isHSV);
    }

    public static SharedColor GetColorFromElements((float x, float y, float z) elements, bool useHSV)
    {
        // HSV elements are converted through SkiaSharp at full opacity, and RGB elements are
        // truncated to int channels.
        return useHSV ? SKColor.FromHsv(elements.x, elements.y, elements.z, 255).ToSharedColor() : new SharedColor((int)elements.x, (int)elements.y, (int)elements.z);
    }

    internal static float OuterRadius(float radius) => radius * Outer / Steps;

    internal static float Circle1Radius(float radius) => radius * Circle1 / Steps;


    internal static float Circle2Radius(float radius) => radius * Circle2 / Steps;

    internal static float Circle3Radius(float radius) => radius * Circle3 / Steps;

    internal static float CenterRadius(float radius) => radius * Center / Steps;

    internal static float StrokeThickness(float radius, float stroke) => radius * stroke / Steps;
}
