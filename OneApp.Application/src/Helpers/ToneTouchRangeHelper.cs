/*
 * Scales sound-feature values to and from a control scale. Positive values are divided by the
 * range's maximum and negative values by the negated minimum, so with a range of -12..12 a value
 * of 6 becomes 0.5 and -6 becomes -0.5. An empty range passes values through unchanged.
 */
using System;
using System.Linq;
using OneApp.Core.Models.Product.Configurations;
using OneApp.Core.Models.Product.Sound.ListeningMode;

namespace OneApp.Application.Helpers
{
    public static class ToneTouchRangeHelper
    {
        /// <summary>
        /// Mutates the preset in place, replacing X and Y with their scaled values narrowed to
        /// float.
        /// </summary>
        public static void ConvertValues(this ToneTouchPresets preset, ListeningModeFeatureSettings<double> x, ListeningModeFeatureSettings<double> y)
        {
            preset.X = (float)ConvertToIxsavexControlValue(x, preset.X);
            preset.Y = (float)ConvertToIxsavexControlValue(y, preset.Y);
        }

        /// <summary>
        /// Zero takes the positive branch and stays 0.
        /// </summary>
        public static double ConvertToIxsavexControlValue(ListeningModeSoundFeature<double> feature)
        {
            if (feature.Value < 0)
            {
                return !feature.Range.Any() ? feature.Value : -(feature.Value / feature.Range.Min());
            }

            return !feature.Range.Any() ? feature.Value : feature.Value / feature.Range.Max();
        }

        /// <summary>
        /// Inverse of ConvertToIxsavexControlValue. For example, -0.5 with min -12 gives -6,
        /// because -(-0.5 × -12) = -6.
        /// </summary>
        public static double ConvertFromIxsavexControlValue(ListeningModeSoundFeature<double> feature, double value)
        {
            if (value < 0)
            {
                return !feature.Range.Any() ? value : -(value * feature.Range.Min());
            }

            return !feature.Range.Any() ? value : value * feature.Range.Max();
        }

        /// <summary>
        /// Applies the same scaling as the overload above, but to a supplied value instead of the
        /// feature's own value.
        /// </summary>
        public static double ConvertToIxsavexControlValue(ListeningModeFeatureSettings<double> feature, double value)
        {
            if (value < 0)
            {
                return !feature.Range.Any() ? value : -(value / feature.Range.Min());
            }

            return !feature.Range.Any() ? value : value / feature.Range.Max();
        }
    }
}
