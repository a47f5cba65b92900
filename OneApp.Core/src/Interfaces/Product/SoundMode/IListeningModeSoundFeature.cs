using OneApp.Core.Models.Product.Sound;

namespace OneApp.Core.Interfaces.Product.SoundMode
{
    /// <summary>
    /// Sound feature with generic get and set; the TValue a caller uses needs to match FeatureType.
    /// </summary>
    public interface IListeningModeSoundFeature
    {
        event EventHandler OnValueChanged;

        string Name { get; set; }

        public Type FeatureType { get; }

        /// <summary>
        /// Get feature value.
        /// </summary>
        public TValue GetValue<TValue>();

        /// <summary>
        /// Set feature value.
        /// </summary>
        /// <returns>True is settings value was successful. Otherwise, false.</returns>
        public bool SetValue<TValue>(TValue value);
    }

    /// <summary>
    /// Value paired with display text, plus its runtime type.
    /// </summary>
    public interface IValueText
    {
        string Text { get; }

        object Value { get; }

        Type ValueType { get; }

        TTValue GetValue<TTValue>();
    }
}
