namespace OneApp.Utilities;

/// <summary>
/// Comparisons of floating-point values.
/// </summary>
public static class Numerics
{
    /// <summary>
    /// Whether the two values differ by no more than epsilon; equal infinities count as equal.
    /// </summary>
    public static bool NearlyEqual(double a, double b, double epsilon)
    {
        return a == b || Math.Abs(a - b) <= epsilon;
    }
}
