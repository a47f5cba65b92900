/*
 * Pairs a value with its display text and records the type it was created with. Instances come
 * only from Create, which captures typeof(TValue). Equality and hashing use Value and Text but not
 * ValueType.
 */
using OneApp.Core.Interfaces.Product.SoundMode;
using OneApp.Core.Models.Common;
using System;

namespace OneApp.Core.Models.Product.Sound.ListeningMode
{
    public class ValueText : Equatable<ValueText>, IValueText
    {
        private ValueText(object value, Type valueType, string text)
        {
            Text = text;
            Value = value;
            ValueType = valueType;
        }
        public string Text { get; private set; }
        public object Value { get; private set; }
        public Type ValueType { get; private set; }

        public static IValueText Create<TValue>(TValue value, string text)
        {
            return new ValueText(value, typeof(TValue), text);
        }

        /// <summary>
        /// Tests the stored runtime value rather than ValueType, so a null value or one of another
        /// type throws even when ValueType would match.
        /// </summary>
        public TTValue GetValue<TTValue>()
        {
            if (Value is TTValue tValue)
                return tValue;

            throw new Exception("Not correct type of Value");
        }

        public override bool Equals(ValueText other)
        {
            return Equals(other, o => Equals(Value, o.Value) && 
                                      string.Equals(Text, o.Text));
        }

        public override int GetHashCode()
        {
            return GetHashCode(Value, Text);
        }
    }
}
