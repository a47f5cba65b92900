/*
 * Exponentially smooths UWB readings. Each update passes the previous value, alpha (0.2 by
 * default) and the new reading to a caller-supplied function, then hands the result to the base
 * Update. A reading equal to the default clears HasValue and is passed on as is. The first reading
 * after a default value is also passed on unsmoothed.
 */
using System;
using System.Collections.Generic;
using OneApp.Utilities.Extensions;

namespace OneApp.Application.Models.Uwb
{
    public class UwbValueSmoothing<TValue> : UwbValueProcessor<TValue>
    {
        private const float Alpha = 0.2f;
        private readonly TValue _defaultValue;
        private readonly float _alpha;
        private readonly Func<TValue, float, TValue, TValue> _smoothing;

        public UwbValueSmoothing(Func<TValue, float, TValue, TValue> smoothing) : this(default, Alpha, smoothing) { }
        public UwbValueSmoothing(TValue defaultValue, Func<TValue, float, TValue, TValue> smoothing) : this(defaultValue, Alpha, smoothing) { }
        public UwbValueSmoothing(TValue defaultValue, float alpha, Func<TValue, float, TValue, TValue> smoothing)
        {
            _alpha = alpha;
            _smoothing = smoothing.ThrowIfParameterIsNull();
            _value = _defaultValue = defaultValue;
        }

        public override IUwbValueProcessor<TValue> Update(TValue value)
        {
            if (EqualityComparer<TValue>.Default.Equals(value, _defaultValue))
            {
                HasValue = false;
                return base.Update(value);
            }
            // With no previous reading, nothing can be blended, so the first real reading is taken
            // unchanged.
            if (EqualityComparer<TValue>.Default.Equals(_value, _defaultValue))
            {
                HasValue = true;
                return base.Update(value);
            }
            HasValue = true;
            // Example: with a function such as previous + alpha × (reading − previous), a previous
            // value of 10 and a reading of 15 give 11.
            return base.Update(_smoothing(_value, _alpha, value));
        }
    }
}
