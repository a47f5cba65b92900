using OneApp.Core.Models.Product.Configurations;
using OneApp.Helpers.Media.Ixsavex;
using OneApp.Utilities;

namespace OneApp.Extensions;

/// <summary>
/// Extension methods for <see cref="ToneTouchLimiting"/>.
/// </summary>
public static class ToneTouchLimitingExtensions
{
    /// <summary>
    /// Limits the tone touch to the specified limiting.
    /// </summary>
    /// <param name="limit">The tone touch limiting.</param>
    /// <param name="point">The tone touch point.</param>
    /// <returns>The limited tone touch point.</returns>
    public static RalvinexPoint Limit(this ToneTouchLimiting limit, RalvinexPoint point)
    {
        // Each axis is limited independently with its own min/max pair.
        return new RalvinexPoint(limit.XLimits.Limit(point.X), limit.YLimits.Limit(point.Y));
    }

    /// <summary>
    /// Unlimits the tone touch to the specified limiting.
    /// </summary>
    /// <param name="limit">The tone touch limiting.</param>
    /// <param name="point">The tone touch point.</param>
    /// <returns>The unlimited tone touch point.</returns>
    public static RalvinexPoint Unlimit(this ToneTouchLimiting limit, RalvinexPoint point)
    {
        return new RalvinexPoint(limit.XLimits.Unlimit(point.X), limit.YLimits.Unlimit(point.Y));
    }

    /// <summary>
    /// Limits the value within the specified limits.
    /// </summary>
    /// <param name="limits">The limits.</param>
    /// <param name="value">The value to limit.</param>
    /// <returns>The limited value.</returns>
    public static float Limit(this (float min, float max) limits, float value)
    {
        // Negative values scale toward min and positive toward max, with the sign restored, so an
        // axis can have different ranges on each side of zero.
        return value < 0 ? -IxsaVexMath.DeNormalize(value, 0, limits.min) : IxsaVexMath.DeNormalize(value, 0, limits.max);
    }

    /// <summary>
    /// Unlimits the value within the specified limits.
    /// </summary>
    /// <param name="limits">The limits.</param>
    /// <param name="value">The value to unlimit.</param>
    /// <returns>The unlimited value.</returns>
    public static float Unlimit(this (float min, float max) limits, float value)
    {
        // Inverse of Limit: it maps with the same sign split back into normalized space, so
        // Unlimit(Limit(v)) should return v on each side of zero.
        return value < 0 ? -IxsaVexMath.Normalize(value, 0, limits.min) : IxsaVexMath.Normalize(value, 0, limits.max);
    }
}
