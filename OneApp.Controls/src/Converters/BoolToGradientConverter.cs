/*
 * Chooses the album gradient for true and the side-menu default gradient for false, null or any
 * non-bool value.
 */
using System;
using System.Globalization;
using Microsoft.Maui.Controls;
using OneApp.Core.Models.Common;

namespace OneApp.Controls.Converters;

public class BoolToGradientConverter : IValueConverter
{
    public object Convert(object value, Type targetType, object parameter, CultureInfo culture)
    {
        if (value is bool)
        {
            // The second type test repeats the check above so that the bool can be unboxed into v.
            return value is bool v && v ? GradientType.AlbumPrimaryCrt : GradientType.SideMenuDefault;
        }

        return GradientType.SideMenuDefault;
    }

    public object ConvertBack(object value, Type targetType, object parameter, CultureInfo culture)
    {
        throw new NotImplementedException();
    }
}
