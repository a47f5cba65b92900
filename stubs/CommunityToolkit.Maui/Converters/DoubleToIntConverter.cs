// Stand-in for CommunityToolkit.Maui (not served): a double rounded to an int, and an int back to a
// double.
using System.Globalization;
using Microsoft.Maui.Controls;

namespace CommunityToolkit.Maui.Converters;

public class DoubleToIntConverter : IValueConverter
{
    public object Convert(object? value, Type targetType, object? parameter, CultureInfo culture) =>
        (int)Math.Round(System.Convert.ToDouble(value, culture));

    public object ConvertBack(object? value, Type targetType, object? parameter, CultureInfo culture) =>
        System.Convert.ToDouble(value, culture);
}
