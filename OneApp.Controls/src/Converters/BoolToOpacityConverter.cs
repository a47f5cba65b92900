/*
 * Turns a bool into an opacity, which is 1.0 and 0.35 by default. The Inverted flag swaps which
 * bool value is shown fully opaque.
 */
using System;
using System.Globalization;
using Microsoft.Maui.Controls;

namespace OneApp.Controls.Converters;

public class BoolToOpacityConverter : IValueConverter
{
    private readonly double _enabledOpacity;
    private readonly double _disabledOpacity;

    /// <summary>
    /// The parameterless constructor lets XAML create the converter with the 1.0 and 0.35
    /// opacities.
    /// </summary>
    public BoolToOpacityConverter() : this(1.0, 0.35)
    {
    }

    public BoolToOpacityConverter(double enabledOpacity, double disabledOpacity)
    {
        _enabledOpacity = enabledOpacity;
        _disabledOpacity = disabledOpacity;
    }

    public bool Inverted { get; set; }

    public virtual object Convert(object value, Type targetType, object parameter, CultureInfo culture)
    {
        // The value is unboxed directly, so the binding must supply a bool.
        var boolValue = Inverted ? !(bool)value : (bool)value;

        return boolValue ? _enabledOpacity : _disabledOpacity;
    }

    /// <summary>
    /// This mirrors Convert. With Inverted set, source true produced the disabled opacity, so
    /// matching the disabled opacity maps back to true. Exact double equality is used.
    /// </summary>
    public virtual object ConvertBack(object value, Type targetType, object parameter, CultureInfo culture)
    {
        var opacity = Inverted ? _disabledOpacity : _enabledOpacity;
    
        return (double)value == opacity;
    }
}
