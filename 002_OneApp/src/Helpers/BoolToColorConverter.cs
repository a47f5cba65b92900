using System;
using System.Globalization;
using Microsoft.Maui.Controls;
using Microsoft.Maui.Graphics;

namespace OneApp.Helpers;

    /// <summary>
    /// Maps a bool to one of two colors fixed at construction.
    /// </summary>
    public class BoolToColorConverter : IValueConverter
    {
        private readonly Color _trueColor;
        private readonly Color _falseColor;

        public BoolToColorConverter(Color trueColor, Color falseColor)
        {
            _trueColor = trueColor;
            _falseColor = falseColor;
        }

        public object Convert(object value, Type targetType, object parameter, CultureInfo culture)
        {
            // The bound value must be a non-null bool, otherwise the cast throws.
            var booleanValue = (bool)value;

            return booleanValue ? _trueColor : _falseColor;
        }

        public object ConvertBack(object value, Type targetType, object parameter, CultureInfo culture)
        {
            // Returns true only when the color equals the true color. Any other color reads back
            // as false.
            return Equals((Color)value, _trueColor);
        }
    }
