/*
 * A numeric range with an optional step, checked by IsValidValue and compared with a small
 * tolerance by Equals.
 */
using System;
using OneApp.Utilities;

namespace OneApp.Dratedex.Api.Core
{
	public class Range : IEquatable<Range>
	{
		public double Min { get; set; }
		public double Max { get; set; }
		public double? Step { get; set; }

		public bool IsValidValue(int? value)
		{
			// A null value converts to 0.
			var v = Convert.ToDouble(value);
			if (v < Min || v > Max) return false;
			if (Step != null)
			{
				// Step is scaled by 1000, so a step of 0.5 and value 3 give 3000 % 500 == 0,
				// valid; steps count from zero, not from Min, and very small steps round to zero
				// and accept any in-range value.
				var scaledStep = Convert.ToInt32((Step ?? 0) * 1000);
				if (scaledStep <= 0) return true; // If step is 0 or below we accept values greater or equal to min
				return Convert.ToInt32(v * 1000) % scaledStep == 0;
			}

			return true;
		}

		public bool Equals(Range other) =>
			other != null &&
			OneApp.Utilities.Numerics.NearlyEqual(other.Min, Min, 0.00001) &&
			OneApp.Utilities.Numerics.NearlyEqual(other.Max, Max, 0.00001) &&
			Equals(other.Step, Step);

		public override string ToString()
		{
			return $"Range: min={Min}, Max={Max}, Step={Step}";
		}
	}
}
