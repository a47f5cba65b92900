/*
 * Gives false for null and for blank strings, including whitespace-only ones. Every other non-null
 * value gives true.
 */
using System;
using System.Globalization;
using Microsoft.Maui.Controls;

namespace OneApp.Controls.Converters;

public class TrueIfNotNullOrEmptyConverter : IValueConverter
{
    public object Convert(object value, Type targetType, object parameter, CultureInfo culture)
    {
        if (value is null)
        {
            return false;
        }

        if (value is string str)
        {
            return !string.IsNullOrWhiteSpace(str);
        }

        // Non-string objects count as present whatever they contain, for example 0, false or an
        // empty collection.
        return true;
    }

    /// <summary>
    /// The value is passed straight back with no conversion.
    /// </summary>
    public object ConvertBack(object value, Type targetType, object parameter, CultureInfo culture)
    {
        return value;
    }
}
