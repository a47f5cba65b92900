/*
 * Describes one typed listening-mode setting. It holds a name, the allowed values in Range, a
 * Value fixed at construction, and a DefaultValue that can be set only in an object initializer.
 * FeatureType exposes TValue to callers using the interface.
 */
using OneApp.Core.Interfaces.Product.SoundMode;
using System;
using System.Collections.Generic;

namespace OneApp.Core.Models.Product.Sound.ListeningMode
{
    public class ListeningModeFeatureSettings<TValue> : IListeningModeFeatureSettings
    {
        public ListeningModeFeatureSettings(string name, List<TValue> range, TValue value)
        {
            Name = name;
            Range = range;
            Value = value;
        }
        public string Name { get; set; }
        public List<TValue> Range { get; set; }
        public TValue Value { get; }

        public TValue DefaultValue { get; init; }
        public Type FeatureType => typeof(TValue);
    }
}
