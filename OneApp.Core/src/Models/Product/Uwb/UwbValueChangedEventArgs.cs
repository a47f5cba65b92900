/*
 * Event arguments that carry a single changed value of any type.
 */
using System;

namespace OneApp.Core.Models.Product.Uwb
{
    public class UwbValueChangedEventArgs<TValue>(TValue value) : EventArgs
    {
        public TValue Value { get; } = value;
    }
}
