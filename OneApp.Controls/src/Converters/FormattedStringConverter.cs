/*
 * Turns the app's FormattedText model into something a label's FormattedText binding can show. A
 * non-matching value gives an empty FormattedString instead of null.
 */
using System;
using System.Globalization;
using Microsoft.Maui.Controls;
using OneApp.Core.Models.Common.Text;
using OneApp.Controls.Helpers;

namespace OneApp.Controls.Converters;

public class FormattedStringConverter : IValueConverter
{
    public object Convert(object value, Type targetType, object parameter, CultureInfo culture)
    {
        if (value is FormattedText formattedText)
        {
            // FormattedStringBuilder takes the whole model; how it builds the spans lives in that
            // helper.
            return new FormattedStringBuilder(formattedText);
        }

        return new FormattedString();
    }

    public object ConvertBack(object value, Type targetType, object parameter, CultureInfo culture)
    {
        // Returns null; no conversion back to the model is done.
        return null;
    }
}
