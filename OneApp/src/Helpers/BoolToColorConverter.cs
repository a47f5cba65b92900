/*
 * Lets a binding show one of two colors for a bool and, in reverse, report whether a color is the
 * true color.
 */
using System;
using System.Globalization;
using Microsoft.Maui.Controls;
using Microsoft.Maui.Graphics;

namespace OneApp.Helpers;

    /// <summary>
    /// Maps a bool to one of two colors, given to the constructor or set as properties.
    /// </summary>
    public class BoolToColorConverter : IValueConverter
    {
        public Color TrueColor { get; set; }
        public Color FalseColor { get; set; }

        public BoolToColorConverter()
        {
        }

        public BoolToColorConverter(Color trueColor, Color falseColor)
        {
            TrueColor = trueColor;
            FalseColor = falseColor;
        }

        public object Convert(object value, Type targetType, object parameter, CultureInfo culture)
        {
            // The direct cast throws for any value that is not a boxed bool, including null.
            var booleanValue = (bool)value;

            // With the parameterless constructor, unset properties return null here.
            return booleanValue ? TrueColor : FalseColor;
        }

        public object ConvertBack(object value, Type targetType, object parameter, CultureInfo culture)
        {
            // Only a color equal to TrueColor gives true. FalseColor and any other color give
            // false.
            return Equals((Color)value, TrueColor);
        }
    }
