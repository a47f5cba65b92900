/*
 * Holds an integer together with inclusive lower and upper limits, and clamps it into them once
 * when constructed. Equality and hashing compare all three numbers.
 */
namespace OneApp.Core.Models.Product.Sound
{
    using System;

    public class RangeValue : IEquatable<RangeValue>
    {
        public RangeValue(int current, int min, int max)
        {
            // Clamping happens only here. Min and Max are stored as passed, and later writes to
            // any property are not checked.
            current = RangeValue.EnsureWithinLimits(current, min, max);
            Current = current;
            Min = min;
            Max = max;
        }

        public int Current { get; set; }

        public int Min { get; set; }

        public int Max { get; set; }

        public int RangeSpan => Max - Min;

        public static int EnsureWithinLimits(int current, int min, int max)
        {
            if (current <= min)
            {
                current = min;
            }

            // The maximum is applied last, so if min exceeds max the result is always max: current
            // 5, min 10, max 0 gives 0.
            if (current >= max)
            {
                current = max;
            }

            return current;
        }

        public bool Equals(RangeValue other)
        {
            return other != null && (Current == other.Current &&
                                     Min == other.Min &&
                                     Max == other.Max);
        }

        public override bool Equals(object obj)
        {
            return this.Equals(obj as RangeValue);
        }

        public override int GetHashCode()
        {
            return HashCode.Combine(this.Current, this.Min, this.Max);
        }

        public override string ToString()
        {
            return $"{Current} [{Min}; {Max}]";
        }
    }
}
