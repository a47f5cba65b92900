/*
 * Blends old and new values for smoothing, and averages vectors per component.
 */
using System.Numerics;

namespace OneApp.Core.Extensions;

public static class LinearInterpolationExtensions
{
    /// <summary>
    /// Linear interpolation / smoothing
    /// </summary>
    /// <param name="alpha">The fraction how much the new value influences the result</param>
    public static float Smooth(this float oldValue, float alpha, float newValue)
    {
        // alpha weights the new value: alpha 0.25, old 10 and new 20 give 5 + 7.5 = 12.5; alpha 1
        // returns newValue and alpha 0 returns oldValue.
        return alpha * newValue + (1 - alpha) * oldValue;
    }

    public static double Smooth(this double oldValue, double alpha, double newValue)
    {
        return alpha * newValue + (1 - alpha) * oldValue;
    }

    public static Vector3 Smooth(this Vector3 oldValue, float alpha, Vector3 newValue)
    {
        return alpha * newValue + (1 - alpha) * oldValue;
    }


    public static Vector3 Average(this IEnumerable<Vector3> source)
    {
        // Enumerates source once per axis; an empty source makes Average throw.
        return new Vector3(
            source.Average(x => x.X),
            source.Average(x => x.Y),
            source.Average(x => x.Z)
        );
    }
}
