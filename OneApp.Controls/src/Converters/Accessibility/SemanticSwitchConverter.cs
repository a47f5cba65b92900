using System;
using System.Globalization;
using System.Linq;
using Microsoft.Maui.Controls;
using OneApp.Strings;

namespace OneApp.Controls.Converters.Accessibility;

/// <summary>
/// Expects title and switch state. A null state counts as off.
/// </summary>
public class SemanticSwitchConverter : IMultiValueConverter
{
    public object Convert(object[] values, Type targetType, object parameter, CultureInfo culture)
    {
        string title = values[0]?.ToString()?.Trim();
        string switchState = (values[1] as bool?) == true ? FeatureResources.GeneralOn : FeatureResources.GeneralOff;

        return string.Join(", ", new[] { title, FeatureResources.VoiceOverToggle, switchState }
            .Where(s => !string.IsNullOrWhiteSpace(s)));
    }

    public object[] ConvertBack(object value, Type[] targetTypes, object parameter, CultureInfo culture)
    {
        return null;
    }
}
