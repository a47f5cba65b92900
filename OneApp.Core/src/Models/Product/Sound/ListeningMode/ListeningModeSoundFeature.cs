/*
 * Typed listening-mode feature whose Value setter raises OnValueChanged on every assignment, even
 * when the new value equals the old one. GetValue and SetValue let callers using the non-generic
 * interface read and write the value without knowing TValue.
 */
using OneApp.Core.Interfaces.Product.SoundMode;
using System;
using System.Collections.Generic;

namespace OneApp.Core.Models.Product.Sound.ListeningMode
{
    public class ListeningModeSoundFeature<TValue> : IListeningModeSoundFeature
    {
        private TValue _value;

        public ListeningModeSoundFeature(string name, TValue value)
        {
            Name = name;
            // Writes the field directly, so construction raises no OnValueChanged event.
            _value = value;
            Range = new List<TValue>();
        }

        public event EventHandler OnValueChanged;

        public string Name { get; set; }
        public TValue Value
        {
            get => _value;
            set
            {
                _value = value;
                OnValueChanged?.Invoke(this, EventArgs.Empty);
            }
        }
        public List<TValue> Range { get; set; }

        public Type FeatureType => typeof(TValue);

        /// <summary>
        /// The cast through object throws InvalidCastException when T does not match the stored
        /// value's type.
        /// </summary>
        public T GetValue<T>() => (T)(object)_value;

        /// <summary>
        /// For a value of another type, returns false and raises no event. Null is accepted only
        /// when TValue admits null, such as string or int?; Value is then reset to null and the
        /// event fires.
        /// </summary>
        public bool SetValue<T>(T value)
        {
            if (value is TValue typed)
            {
                Value = typed;
                return true;
            }

            if (value == null && default(TValue) == null)
            {
                Value = default;
                return true;
            }

            return false;
        }
    }
}
