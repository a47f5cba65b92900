/*
 * Distance limits and a minimum left-to-right ratio that Validate applies to a SweetSpot. It has
 * value equality on the three numbers and an Error instance of (-1, -1, -1). The double
 * constructor narrows each value to float and forwards to the primary constructor.
 */
using System;
using OneApp.Core.Models.Common;

namespace OneApp.Core.Models.Product.SweetSpot
{
    public class SweetSpotLimits(float distanceMin, float distanceMax, float ratio) : Equatable<SweetSpotLimits>
    {
        public SweetSpotLimits(double distanceMin, double distanceMax, double ratio) : this((float)distanceMin, (float)distanceMax, (float)ratio)
        {
        }

        public float DistanceMin { get; } = distanceMin;

        public float DistanceMax { get; } = distanceMax;

        public float Ratio { get; } = ratio;

        /// <summary>
        /// Matching DBPluginSweetSpot
        /// </summary>
        public enum ValidationResult
        {
            /// <summary>
            /// The explicit numbers keep each result's integer value stable even if members are
            /// reordered.
            /// </summary>
            Valid = 0,
            TooClose = 1,
            TooFar = 2,
            RatioExceeded = 3
        }

        public static SweetSpotLimits Error { get; } = new(-1, -1, -1);

        /// <summary>
        /// Checks run in a fixed order and the first failure wins: too close, then too far, then
        /// ratio. The ratio is the smaller side divided by the larger. With limits 1 to 5 and Ratio
        /// 0.5, a spot of (2, 3) gives about 0.67 and is Valid, while (1.5, 4) gives 0.375 and is
        /// RatioExceeded.
        /// </summary>
        public ValidationResult Validate(SweetSpot sweetSpot)
        {
            if (sweetSpot.Left < DistanceMin || sweetSpot.Right < DistanceMin)
            {
                return ValidationResult.TooClose;
            }
            if (sweetSpot.Left > DistanceMax || sweetSpot.Right > DistanceMax)
            {
                return ValidationResult.TooFar;
            }
            if (Math.Min(sweetSpot.Left, sweetSpot.Right) / Math.Max(sweetSpot.Left, sweetSpot.Right) < Ratio)
            {
                return ValidationResult.RatioExceeded;
            }
            return ValidationResult.Valid;
        }

        public override bool Equals(SweetSpotLimits other) =>
            Equals(other, o => Equals(DistanceMin, o.DistanceMin) &&
                               Equals(DistanceMax, o.DistanceMax) &&
                               Equals(Ratio, o.Ratio));

        /// <summary>
        /// Hashes the three limits of the given instance, the same fields Equals compares.
        /// </summary>
        public override int GetHashCode(SweetSpotLimits obj) => GetHashCode(obj.DistanceMin, obj.DistanceMax, obj.Ratio);

        public override string ToString() => $"{nameof(SweetSpotLimits)} - Min: {DistanceMin}, Max: {DistanceMax}, Ratio: {Ratio}";
    }
}
