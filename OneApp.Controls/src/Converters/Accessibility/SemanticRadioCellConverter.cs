using System;
using System.Globalization;
using System.Linq;
using Microsoft.Maui.Controls;
using OneApp.Strings;

namespace OneApp.Controls.Converters.Accessibility;

/// <summary>
/// Expects title and selected state of a radio cell. A null state counts as not selected.
/// </summary>
public class SemanticRadioCellConverter : IMultiValueConverter
{
    public object Convert(object[] values, Type targetType, object parameter, CultureInfo culture)
    {
        string title = values[0]?.ToString()?.Trim();
        string selectedState = (values[1] as bool?) == true ? FeatureResources.VoiceOverSelected : FeatureResources.VoiceOverNotselected;

        return string.Join(", ", new[] { title, FeatureResources.VoiceOverSingleChoiceButton, selectedState }
            .Where(s => !string.IsNullOrWhiteSpace(s)));
    }

    public object[] ConvertBack(object value, Type[] targetTypes, object parameter, CultureInfo culture)
    {
        return null;
    }
}
