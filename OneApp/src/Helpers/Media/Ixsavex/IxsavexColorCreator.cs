/*
 * Maps a 2D dot position to a colour by turning its angle around the origin into a 0 to 360
 * position and blending linearly between six anchor colours across five angle segments. Points
 * within 0.001 of the origin get a fixed colour instead. Angles above 120 use an anchor table read
 * as HSV, and lower angles use one read as RGB, so every result carries a flag saying which. Both
 * GetIxsavexSharedColor and the equalizer extension feed into GetIxsavexColor. The equalizer path
 * first reduces five band values to a bass/mid/treble balance point, maps it into a circle and
 * rotates it.
 */
using OneApp.Common;
using OneApp.Utilities;

using System;
using System.Collections.Generic;
using System.Linq;

namespace OneApp.Helpers.Media.Ixsavex;

public static class IxsavexColorCreator
{
    /// <summary>
    /// RGB triple returned for a dot at the centre when the caller is not building a preset.
    /// </summary>
    public static (int r, int g, int b) OptimalBackgroundColor { get; } = (241, 241, 241);

    public static SharedColor GetIxsavexSharedColor(RalvinexPoint dotCenter, bool forPreset = false)
    {
        var color = GetIxsavexColor(dotCenter, forPreset);
        // The flag picks the conversion: HSV elements go through SharedColor.FromHsv, while RGB
        // elements are truncated to int channels.
        return color.isHSV ? SharedColor.FromHsv(color.Item1.x, color.Item1.y, color.Item1.z) : new SharedColor((int)color.Item1.x, (int)color.Item1.y, (int)color.Item1.z);
    }

    /// <summary>
    /// Takes the dot coordinates and returns a RGB color, or whether it's HSV or not. This method does not uses any platform specific implementation.
    /// </summary>
    public static ((float x, float y, float z) color, bool isHSV) GetIxsavexColor(RalvinexPoint dotCenter, bool forPreset = false)
    {
        // if on center, return optimal bg color
        if (Math.Sqrt(Math.Pow(dotCenter.X, 2) + Math.Pow(dotCenter.Y, 2)) < 0.001f)
        {
            // At the centre, presets get black and other callers get OptimalBackgroundColor.
            var optimalColor = forPreset == true ? (0, 0, 0) : OptimalBackgroundColor;
            return (rgb: (optimalColor.Item1, optimalColor.Item2, optimalColor.Item3), isHSV: false);
        }

        // Transfer dot coords into angle
        var rangel = (float)Math.Atan2(dotCenter.Y, dotCenter.X);
        // Atan2 returns -π to π, so adding π and dividing by 2π gives 0 to 1. The next steps
        // reverse the direction and shift by half a turn. Traced examples: (1,0) gives 0, (0,-1)
        // gives 90, (-1,0) gives 180 and (0,1) gives 270.
        rangel = (float)((Math.PI + rangel) / (Math.PI * 2));
        rangel = 1 - rangel; // to clockwise
        rangel = (rangel + 0.5f) % 1f; // offset with 180 degree
        rangel *= 360;

        // An angle of exactly 120 still uses the RGB table, landing on its third anchor through
        // the 120 to 240 segment.
        var useHsv = rangel > 120;

        // Pair the color info
        var lowPoints = new (float x, float y, float z)[6];

        // In the HSV table, x is hue in degrees and y and z are the other two HSV components. The
        // first and last rows hold the same saturation and value, so hue 0 and 360 join
        // seamlessly.
        if (useHsv)
        {
            lowPoints[0].x = 0;
            lowPoints[1].x = 51;
            lowPoints[2].x = 145;
            lowPoints[3].x = 198;
            lowPoints[4].x = 283;
            lowPoints[5].x = 360;

            lowPoints[0].y = 57;
            lowPoints[1].y = 87;
            lowPoints[2].y = 42;
            lowPoints[3].y = 84;
            lowPoints[4].y = 29;
            lowPoints[5].y = 57;

            lowPoints[0].z = 88;
            lowPoints[1].z = 87;
            lowPoints[2].z = 69;
            lowPoints[3].z = 72;
            lowPoints[4].z = 58;
            lowPoints[5].z = 88;
        }
        else
        {
            // The first and last RGB rows are identical, so the colour is continuous where the
            // angle wraps from 360 back to 0.
            lowPoints[0].x = 225;
            lowPoints[1].x = 222;
            lowPoints[2].x = 103;
            lowPoints[3].x = 29;
            lowPoints[4].x = 135;
            lowPoints[5].x = 225;

            lowPoints[0].y = 96;
            lowPoints[1].y = 192;
            lowPoints[2].y = 178;
            lowPoints[3].y = 136;
            lowPoints[4].y = 104;
            lowPoints[5].y = 96;

            lowPoints[0].z = 96;
            lowPoints[1].z = 28;
            lowPoints[2].z = 135;
            lowPoints[3].z = 183;
            lowPoints[4].z = 147;
            lowPoints[5].z = 96;
        }

        var resultColor = (x: 0f, y: 0f, z: 0f);

        // Each segment blends the anchors at its two ends. For example, angle 60 in the RGB table
        // gives Convert(60, 0, 90, ...), so normalized is 0.667 and x = 225 + 0.667 × (222 − 225)
        // = 223.
        var midAngle = rangel;

        // Convert angle to color
        if (midAngle >= 0 && midAngle < 90)
        {
            // 0->90
            resultColor = Convert(midAngle, 0, 90, lowPoints[0], lowPoints[1]);
        }
        else if (midAngle >= 90 && midAngle < 120)
        {
            // 90->120
            resultColor = Convert(midAngle, 90, 120, lowPoints[1], lowPoints[2]);
        }
        else if (midAngle >= 120 && midAngle < 240)
        {
            // 120->240
            resultColor = Convert(midAngle, 120, 240, lowPoints[2], lowPoints[3]);
        }
        else if (midAngle >= 240 && midAngle < 300)
        {
            // 240->300
            resultColor = Convert(midAngle, 240, 300, lowPoints[3], lowPoints[4]);
        }
        else if (midAngle >= 300 && midAngle <= 360)
        {
            // 300->360
            resultColor = Convert(midAngle, 300, 360, lowPoints[4], lowPoints[5]);
        }

        return (rgb: resultColor, isHSV: useHsv);
    }

    /// <summary>
    /// Takes the equalizer list and returns a RGB color or the default value, or whether it's HSV or not. This method does not uses any platform specific implementation.
    /// </summary>
    public static ((float x, float y, float z) color, bool isHSV) GetEqualizerColorElements(this List<int> equalizer, bool forPreset = false)
    {
        // A null or empty list returns default, meaning (0, 0, 0) with isHSV false, which callers
        // treat as RGB black.
        if (equalizer != null && equalizer.Any())
        {
            var eqlist = equalizer;
            // Indices 0 to 4 are read, so the list needs at least five entries. Bands 1 and 3 are
            // split in half between neighbouring groups, and each sum is divided by its total
            // weight (1.5, 2, 1.5). For example, [6,0,0,0,0] gives a bass of 4 and, after the
            // division by 6, about 0.667.
            var bass = (eqlist[0] + (eqlist[1] / 2f)) / 1.5f;
            var mid = ((eqlist[1] / 2f) + eqlist[2] + (eqlist[3] / 2f)) / 2f;
            var treble = ((eqlist[3] / 2f) + eqlist[4]) / 1.5f;
            bass = bass / 6;
            mid = mid / 6;
            treble = treble / 6;
            var hsRange = (bass + treble) / 2;
            var vertiRange = (mid - hsRange) / 2;
            var horiRange = (bass - treble) / 2;

            // Only the vertical component is clamped to -1..1. Continuing the example, vertiRange
            // = (0 − 0.333) / 2 = -0.167, which doubles to -0.333, while horiRange is 0.333.
            vertiRange = Math.Max(-1, Math.Min(1, vertiRange * 2));

            // The negated point (-0.333, 0.333) maps to (-0.324, 0.324) on the circle. Rotating it
            // by -90 gives (0.324, 0.324), which GetIxsavexColor turns into angle 315, an HSV
            // colour.
            var directions = IxsaVexMath.Rotate(IxsaVexMath.ToCircleCoords(new RalvinexPoint(-horiRange, -vertiRange)), -90);
            return GetIxsavexColor(directions, forPreset);
        }
        return default;
    }

    private static (float x, float y, float z) Convert(float angle, float angleMin,
            float angleMax, (float x, float y, float z) toMin, (float x, float y, float z) toMax)
    {
        var x = Convert(angle, angleMin, angleMax, toMin.x, toMax.x);
        var y = Convert(angle, angleMin, angleMax, toMin.y, toMax.y);
        var z = Convert(angle, angleMin, angleMax, toMin.z, toMax.z);
        return (x, y, z);
    }

    /// <summary>
    /// A linear remap without clamping. Every segment used above has a non-zero width, so the
    /// division is never by zero.
    /// </summary>
    private static float Convert(float value, float fromMin, float fromMax, float toMin, float toMax)
    {
        var normalized = (value - fromMin) / (fromMax - fromMin);
        return toMin + normalized * (toMax - toMin);
    }
}
