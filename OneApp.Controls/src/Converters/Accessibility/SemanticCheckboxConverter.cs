/*
 * Builds the spoken accessibility text for a checkbox from a multi-binding. The three bound values
 * are a name, a description and a checked flag. Blank parts are left out, and the rest are joined
 * with commas.
 */
using System;
using System.Globalization;
using System.Linq;
using Microsoft.Maui.Controls;
using OneApp.Strings;

namespace OneApp.Controls.Converters.Accessibility;

public class SemanticCheckboxConverter : IMultiValueConverter
{
    public object Convert(object[] values, Type targetType, object parameter, CultureInfo culture)
    {
        // The values array must hold at least three entries. Null entries become null here and are
        // filtered out below.
        string name = values[0]?.ToString()?.Trim();
        string description = values[1]?.ToString()?.Trim();
        // Only a boxed true reads as checked. False, null or a non-bool value all give the
        // not-checked text.
        string checkedState = (values[2] as bool?) == true ? FeatureResources.VoiceOverChecked : FeatureResources.VoiceOverNotchecked;

        // For example, name "Wi-Fi" with a blank description gives "Wi-Fi, <checkbox text>, <state
        // text>".
        return string.Join(", ", new[] { name, description, FeatureResources.VoiceOverCheckbox, checkedState }
            .Where(s => !string.IsNullOrWhiteSpace(s)));
    }

    /// <summary>
    /// The binding is one-way back, so nothing is written to the sources.
    /// </summary>
    public object[] ConvertBack(object value, Type[] targetTypes, object parameter, CultureInfo culture)
    {
        return null;
    }
}
