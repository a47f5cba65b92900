/*
 * Looks up a display object for each value of an enum from a dictionary passed in at construction.
 * The caller supplies the mapping; the converter does not create one.
 */
using System;
using System.Collections.Generic;
using System.Globalization;
using System.Linq;
using Microsoft.Maui.Controls;

namespace OneApp.Controls.Converters;

public class EnumToObjectConverter<TEnum> : IValueConverter where TEnum : Enum
{
    private readonly Dictionary<TEnum, object> _enumObjectDictionary;

    public EnumToObjectConverter(Dictionary<TEnum, object> enumObjectDictionary)
    {
        _enumObjectDictionary = enumObjectDictionary;
    }

    public object Convert(object value, Type targetType, object parameter, CultureInfo culture)
    {
        // Values of other types, and null, pass through unchanged.
        if (value is not TEnum)
        {
            return value;
        }

        // The dictionary is scanned in order rather than indexed. A missing key yields a default
        // KeyValuePair, so the result is null.
        return _enumObjectDictionary.FirstOrDefault(x => x.Key.Equals(value)).Value;
    }

    /// <summary>
    /// Only source-to-target conversion is supported.
    /// </summary>
    public object ConvertBack(object value, Type targetType, object parameter, CultureInfo culture)
    {
        throw new NotImplementedException();
    }
}
