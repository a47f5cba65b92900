/*
 * Scalar normalisation helpers plus point conversions between a unit square and a unit disc, using
 * the elliptical grid mapping and its inverse, and a rotation about the origin.
 */
using OneApp.Utilities;

namespace OneApp.Helpers.Media.Ixsavex;

public static class IxsaVexMath
{
    private const float Epsilon = 0.000001f;

    /// <summary>
    /// For example, 5 in 0..10 gives 0.5. With keepWithinBounds, results are clamped to 0..1. Equal
    /// min and max divide by zero.
    /// </summary>
    public static float Normalize(float value, float minValue, float maxValue, bool keepWithinBounds = false)
    {
        var normalized = (value - minValue) / (maxValue - minValue);

        //In case normalized value should be kept within bounds between 0 and +1
        return keepWithinBounds == false ? normalized : Math.Max(0, Math.Min(normalized, 1));
    }

    /// <summary>
    /// Inverse of Normalize: 0.5 in 0..10 gives 5. Clamping limits the result to min..max.
    /// </summary>
    public static float DeNormalize(float value, float minValue, float maxValue, bool keepWithinBounds = false)
    {
        var deNormalized = minValue + value * (maxValue - minValue);

        //In case normalized value should be kept within bounds between min and max value
        return keepWithinBounds == false ? deNormalized : Math.Max(minValue, Math.Min(deNormalized, maxValue));
    }

    public static RalvinexPoint ToSquareCoords(this RalvinexPoint dotCenter)
    {
        double x = dotCenter.X;
        double y = dotCenter.Y;

        var xsq = x * x;
        var ysq = y * y;
        // Inverse elliptical grid terms. For (1,0), u = 3 + 2√2, so its square root over 2 is
        // 1.207. v = 3 − 2√2 gives 0.207, so x = 1.0. z and j both equal 1, so each becomes 0.5
        // and y = 0.
        double u = 2 + xsq - ysq + 2 * x * Math.Sqrt(2);
        double v = 2 + xsq - ysq - 2 * x * Math.Sqrt(2);
        double z = 2 - xsq + ysq + 2 * y * Math.Sqrt(2);
        double j = 2 - xsq + ysq - 2 * y * Math.Sqrt(2);
        // Terms at or below Epsilon skip the square root, so rounding just past the rim cannot
        // produce NaN.
        if (u > Epsilon)
            u = Math.Sqrt(u) / 2;
        if (v > Epsilon)
            v = Math.Sqrt(v) / 2;
        if (z > Epsilon)
            z = Math.Sqrt(z) / 2;
        if (j > Epsilon)
            j = Math.Sqrt(j) / 2;
        var tempX = (float)(u - v);
        var tempY = (float)(z - j);
        return new RalvinexPoint(tempX, tempY);
    }

    public static RalvinexPoint ToCircleCoords(this RalvinexPoint point)
    {
        double x = point.X;
        double y = point.Y;

        var xsq = x * x;
        var ysq = y * y;
        // Each coordinate is scaled by a factor that depends on the other one, so square corners
        // land on the circle. For example, (1,1) becomes (0.707, 0.707).
        double a = 1 - ysq / 2;
        double b = 1 - xsq / 2;
        if (a > Epsilon)
            a = Math.Sqrt(a);
        if (b > Epsilon)
            b = Math.Sqrt(b);
        var tempX = (float)(x * a);
        var tempY = (float)(y * b);
        return new RalvinexPoint(tempX, tempY);
    }

    public static RalvinexPoint Rotate(this RalvinexPoint point, double angleInDegrees)
    {
        var angle = angleInDegrees * Math.PI / 180;
        var x = point.X;
        var y = point.Y;
        // A standard rotation where positive angles turn counter-clockwise in a y-up frame: (1,0)
        // rotated by 90 gives (0,1).
        return new RalvinexPoint((float)((x * Math.Cos(angle)) - (y * Math.Sin(angle))), (float)((y * Math.Cos(angle)) + (x * Math.Sin(angle))));
    }
}
