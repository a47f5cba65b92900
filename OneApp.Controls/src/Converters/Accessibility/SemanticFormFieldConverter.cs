using System;
using System.Globalization;
using System.Linq;
using Microsoft.Maui.Controls;

namespace OneApp.Controls.Converters.Accessibility;

/// <summary>
/// Expects title, value, placeholder and password flag of a form field. An empty value is
/// replaced by the placeholder, and a password's value is never spoken. Blank parts are left out.
/// </summary>
public class SemanticFormFieldConverter : IMultiValueConverter
{
    public object Convert(object[] values, Type targetType, object parameter, CultureInfo culture)
    {
        string title = values[0]?.ToString()?.Trim();
        string value = values[1]?.ToString()?.Trim();
        string placeholder = values[2]?.ToString()?.Trim();
        bool isPassword = (values[3] as bool?) == true;

        string content = string.IsNullOrWhiteSpace(value) ? placeholder : isPassword ? null : value;

        return string.Join(", ", new[] { title, content }
            .Where(s => !string.IsNullOrWhiteSpace(s)));
    }

    public object[] ConvertBack(object value, Type[] targetTypes, object parameter, CultureInfo culture)
    {
        return null;
    }
}
