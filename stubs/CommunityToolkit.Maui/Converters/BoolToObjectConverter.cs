// Stand-in for CommunityToolkit.Maui (not served): maps a bool to one of two objects and back.
// A value that isn't true counts as false.
using System.Globalization;
using Microsoft.Maui.Controls;

namespace CommunityToolkit.Maui.Converters;

public class BoolToObjectConverter<TObject> : IValueConverter
{
    public TObject? TrueObject { get; set; }

    public TObject? FalseObject { get; set; }

    public object? Convert(object? value, Type targetType, object? parameter, CultureInfo culture) =>
        value is true ? TrueObject : FalseObject;

    public object? ConvertBack(object? value, Type targetType, object? parameter, CultureInfo culture) =>
        Equals(value, TrueObject);
}

public class BoolToObjectConverter : BoolToObjectConverter<object>
{
}
