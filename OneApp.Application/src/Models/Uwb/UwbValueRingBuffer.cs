/*
 * Smooths UWB readings by averaging the last readings held in a ring buffer (7 by default) with a
 * caller-supplied function. Update stores a reading and marks Value stale; Value recomputes only
 * when read after a change. The average is reported only once the buffer is full, and the default
 * value before that. A reading equal to the default clears the buffer, so averaging starts over.
 */
using System;
using System.Collections.Generic;
using OneApp.Core.Models.Collections;
using OneApp.Utilities.Extensions;

namespace OneApp.Application.Models.Uwb
{
    public class UwbValueRingBuffer<TValue> : UwbValueProcessor<TValue>
    {
        private const int DefaultSize = 7;
        private readonly TValue _defaultValue;
        private readonly RingBuffer<TValue> _buffer;
        private readonly Func<IEnumerable<TValue>, TValue> _average;
        private bool _valueChanged;

        public UwbValueRingBuffer(Func<IEnumerable<TValue>, TValue> average) : this(default, DefaultSize, average) { }
        public UwbValueRingBuffer(TValue defaultValue, Func<IEnumerable<TValue>, TValue> average) : this(defaultValue, DefaultSize, average) { }
        public UwbValueRingBuffer(TValue defaultValue, int size, Func<IEnumerable<TValue>, TValue> average)
        {
            _buffer = new RingBuffer<TValue>(size);
            _average = average.ThrowIfParameterIsNull();
            _value = _defaultValue = defaultValue;
        }

        public override TValue Value
        {
            get
            {
                if (_valueChanged)
                {
                    _valueChanged = false;
                    // Example with size 7: after six readings, Value is still the default and
                    // HasValue is false; the seventh reading makes both change.
                    _value = _buffer.IsFull ? _average(_buffer) : _defaultValue;
                }
                return _value;
            }
        }

        public override IUwbValueProcessor<TValue> Update(TValue value)
        {
            _valueChanged = true;
            if (EqualityComparer<TValue>.Default.Equals(value, _defaultValue))
            {
                _buffer.Clear();
                HasValue = false;
            }
            else
            {
                _buffer.Add(value);
                HasValue = _buffer.IsFull;
            }
            // Raised on every update, even if the computed value ends up the same.
            OnPropertyChanged(nameof(Value));
            return this;
        }
    }
}
