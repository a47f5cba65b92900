/*
 * Maps a nullable ImageAspect binding value to a MAUI Aspect: Center maps to Aspect.Fill, and null
 * or any other value falls back to AspectFit. Only one-way binding is supported, and ConvertBack
 * throws NotImplementedException.
 */
using System;
using System.Globalization;
using Microsoft.Maui;
using Microsoft.Maui.Controls;
using OneApp.Core.Models.Common;

namespace OneApp.Converters;

public class AspectConverter: IValueConverter
{
    public object Convert(object value, Type targetType, object parameter, CultureInfo culture)
    {
        return (ImageAspect?)value switch
        {
            ImageAspect.Fit => Aspect.AspectFit,
            ImageAspect.Fill => Aspect.AspectFill,
            ImageAspect.Center => Aspect.Fill,
            _ => Aspect.AspectFit,
        };
    }

    public object ConvertBack(object value, Type targetType, object parameter, CultureInfo culture)
    {
        throw new NotImplementedException();
    }
}
