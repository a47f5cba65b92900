/*
 * Compares the bound value with a reference object and returns TrueObject on a match, otherwise
 * FalseObject.
 */
using System;
using System.Globalization;
using Microsoft.Maui.Controls;

namespace OneApp.Controls.Converters;

public class ObjectToObjectConverter : IValueConverter
{
    /// <summary>
    /// When set, this comparison value takes precedence over the binding's ConverterParameter.
    /// </summary>
    private readonly object _parameter;

    public ObjectToObjectConverter()
    {
    }

    public ObjectToObjectConverter(object parameter)
    {
        _parameter = parameter;
    }


    public object TrueObject { get; set; }
    public object FalseObject { get; set; }

    public object Convert(object value, Type targetType, object parameter, CultureInfo culture)
    {
        // For example, with no constructor argument and ConverterParameter "A", the value "A"
        // yields TrueObject.
        var parameterObject = _parameter ?? parameter;

        // Both null counts as a match. Otherwise the value's own Equals decides, so a null value
        // with a non-null parameter gives FalseObject.
        if ((value == null && parameterObject == null) || (value?.Equals(parameterObject) == true))
        {
            return TrueObject;
        }
        else
        {
            return FalseObject;
        }
    }

    public object ConvertBack(object value, Type targetType, object parameter, CultureInfo culture)
    {
        // The target value is returned as-is; it is not mapped back.
        return value;
    }
}
