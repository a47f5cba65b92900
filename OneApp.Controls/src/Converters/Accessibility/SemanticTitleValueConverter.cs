using System;
using System.Globalization;
using System.Linq;
using Microsoft.Maui.Controls;

namespace OneApp.Controls.Converters.Accessibility;

/// <summary>
/// Joins the bound texts (for example a title and its value) into one spoken description. Blank
/// texts and values that are not text, such as an IsEnabled flag, are left out.
/// </summary>
public class SemanticTitleValueConverter : IMultiValueConverter
{
    public object Convert(object[] values, Type targetType, object parameter, CultureInfo culture)
    {
        return string.Join(", ", values.OfType<string>().Select(s => s.Trim())
            .Where(s => !string.IsNullOrWhiteSpace(s)));
    }

    public object[] ConvertBack(object value, Type[] targetTypes, object parameter, CultureInfo culture)
    {
        return null;
    }
}
