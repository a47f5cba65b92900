using System;
using System.Globalization;
using System.Linq;
using Microsoft.Maui.Controls;
using OneApp.Strings;

namespace OneApp.Controls.Converters.Accessibility;

/// <summary>
/// Expects a product's title and whether it is nearby; a nearby product is announced as such. A
/// null flag counts as not nearby.
/// </summary>
public class SemanticProductCellConverter : IMultiValueConverter
{
    public object Convert(object[] values, Type targetType, object parameter, CultureInfo culture)
    {
        string title = values[0]?.ToString()?.Trim();
        string nearby = (values[1] as bool?) == true ? FeatureResources.ProductSelectorNearbyTag : null;

        return string.Join(", ", new[] { title, nearby }
            .Where(s => !string.IsNullOrWhiteSpace(s)));
    }

    public object[] ConvertBack(object value, Type[] targetTypes, object parameter, CultureInfo culture)
    {
        return null;
    }
}
