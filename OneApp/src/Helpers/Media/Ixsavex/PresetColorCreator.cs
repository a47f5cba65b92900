using System;
using OneApp.Common;
using OneApp.Core.Models.Product.Sound.ToneTouch;
using OneApp.Utilities;

namespace OneApp.Helpers.Media.Ixsavex;

/// <summary>
/// Maps a point in a square tuning field to a colour by bilinear blending of four fixed corner
/// colours.
/// </summary>
public static class PresetColorCreator
{
    private static readonly SharedColor TopLeft = new SharedColor(9, 35, 34);
    private static readonly SharedColor TopRight = new SharedColor(24, 86, 73);
    private static readonly SharedColor BottomLeft = new SharedColor(24, 81, 86);
    private static readonly SharedColor BottomRight = new SharedColor(38, 137, 131);

    public static RalvinexPoint ConvertToCircleCoords(RalvinexPoint point)
    {
        // Convert the coordinate from square to circle coords first
        // Rotate the circle coordinate such that the view angle is pointing to the positive x axis
        // because the rotation has the opposite sense as the view, rotate by -PI/2
        return IxsaVexMath.Rotate(IxsaVexMath.ToCircleCoords(point), -90);
    }

    public static SharedColor GetToneTouchColor(RalvinexPoint coordinate, float minX = -1, float maxX = 1, float minY = -1, float maxY = 1)
    {
        // Rotate to make sure the blue is in the top left corner, because IxsaVex has opposite rotation vs. the view
        var config = new ToneTouchConfiguration();
        // The rotation is by -PI/4 radians here, unlike the -90 passed to Rotate above.
        var rotated = config.NormalizedRotatedPoint(((float)coordinate.X, (float)coordinate.Y), -(float)(Math.PI / 4));
        
        return GetPresetColor(new Microsoft.Maui.Graphics.Point(rotated.Item1, rotated.Item2), minX, maxX, minY, maxY);
    }
    
    /// <summary>
    /// Linear remap, e.g. 0.5 in [-1, 1] gives 0.75 in [0, 1]. Equal min and max divide by zero;
    /// out-of-range input maps outside the new range.
    /// </summary>
    public static float Normalize(float coordinate, float originalMin, float originalMax, float newMin = 0, float newMax = 1)
    {
        return(coordinate - originalMin) / (originalMax - originalMin) * (newMax - newMin) + newMin;
    }

    public static SharedColor GetPresetColor(Microsoft.Maui.Graphics.Point coordinate, float minX = -1, float maxX = 1, float minY = -1, float maxY = 1)
    {
        // Normalize the x and y coordinates to [0 1] from [-1 1] to use them as gradient offsets
        var x = (float)Normalize((float)coordinate.X, minX, maxX);
        var y = (float)Normalize((float)coordinate.Y, minY, maxY);

        // Interpolate the colors along the x axis at the linear gradient offset = x to get 2 colors
        // Each gradient stop has a color and an offset, for each top stop offset == x, and for each bottom stop offset == 1 - x
        var topColor = GetGradientStop(TopLeft, TopRight, 1-x);
        var bottomColor = GetGradientStop(BottomLeft, BottomRight, 1-x);
        // Interpolate the 2 colors above along the y axis to get the final color
        return GetGradientStop(topColor, bottomColor, y);
    }

    /// <summary>
    /// Offset is the weight of oneColor: 1 returns oneColor, 0 returns otherColor, 0.5 averages
    /// them, e.g. red 9 and 24 give 16.5.
    /// </summary>
    private static SharedColor GetGradientStop(SharedColor oneColor, SharedColor otherColor, float offset)
    {
        // Make sure the offset is in the correct range [0 1]
        offset = Math.Min(Math.Max(0, offset), 1);
        return new SharedColor(
            oneColor.Red * offset + otherColor.Red * (1 - offset),
            oneColor.Green * offset + otherColor.Green * (1 - offset),
            oneColor.Blue * offset + otherColor.Blue * (1 - offset));
    }
}
