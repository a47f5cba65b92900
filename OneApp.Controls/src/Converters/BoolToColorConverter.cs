/*
 * Picks between two configurable colours from a bool binding and reports back whether a colour is
 * the "true" one.
 */
using System;
using System.Globalization;
using Microsoft.Maui.Controls;
using Microsoft.Maui.Graphics;

namespace OneApp.Controls.Converters;

public class BoolToColorConverter : IValueConverter
{
    public Color TrueColor { get; set; }
    public Color FalseColor { get; set; }

    public object Convert(object value, Type targetType, object parameter, CultureInfo culture)
    {
        var boolValue = false;

        // Null and non-bool inputs return FalseColor straight away, so the false colour is also
        // the fallback.
        if (value is bool b)
        {
            boolValue = b;
        }
        else
        {
            return FalseColor;
        }

        return boolValue ? TrueColor : FalseColor;
    }

    public object ConvertBack(object value, Type targetType, object parameter,
        CultureInfo culture)
    {
        // Gives true only when the value equals TrueColor; any other colour, including null, gives
        // false.
        return Equals(value, TrueColor);
    }
}
