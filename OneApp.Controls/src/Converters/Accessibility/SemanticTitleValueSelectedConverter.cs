using System;
using System.Globalization;
using System.Linq;
using Microsoft.Maui.Controls;
using OneApp.Strings;

namespace OneApp.Controls.Converters.Accessibility;

/// <summary>
/// Expects title, subtitle and selected state. Blank texts are left out, and a null state counts
/// as not selected.
/// </summary>
public class SemanticTitleValueSelectedConverter : IMultiValueConverter
{
    public object Convert(object[] values, Type targetType, object parameter, CultureInfo culture)
    {
        string title = values[0]?.ToString()?.Trim();
        string subTitle = values[1]?.ToString()?.Trim();
        string selectedState = (values[2] as bool?) == true ? FeatureResources.VoiceOverSelected : FeatureResources.VoiceOverNotselected;

        return string.Join(", ", new[] { title, subTitle, selectedState }
            .Where(s => !string.IsNullOrWhiteSpace(s)));
    }

    public object[] ConvertBack(object value, Type[] targetTypes, object parameter, CultureInfo culture)
    {
        return null;
    }
}
