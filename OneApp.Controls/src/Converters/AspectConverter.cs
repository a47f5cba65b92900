/*
 * Maps the app's own ImageAspect values onto MAUI's Aspect so view models can choose image scaling
 * without referencing MAUI types.
 */
using System;
using System.Globalization;
using Microsoft.Maui;
using Microsoft.Maui.Controls;
using OneApp.Core.Models.Common;

namespace OneApp.Controls.Converters;

public class AspectConverter : IValueConverter
{
    public object Convert(object value, Type targetType, object parameter, CultureInfo culture)
    {
        // Anything that is not an ImageAspect, including null, falls through to the AspectFit
        // default below.
        if (value is ImageAspect aspect)
        {
            return aspect switch
            {
                ImageAspect.AspectFill => Aspect.AspectFill,
                ImageAspect.AspectFit => Aspect.AspectFit,
                ImageAspect.Fill => Aspect.Fill,
                _ => Aspect.AspectFit
            };
        }

        return Aspect.AspectFit;
    }

    /// <summary>
    /// Only source-to-target conversion is supported.
    /// </summary>
    public object ConvertBack(object value, Type targetType, object parameter, CultureInfo culture)
    {
        throw new NotImplementedException();
    }
}
