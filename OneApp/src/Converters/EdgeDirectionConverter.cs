/*
 * Turns a nullable EdgeSoundDirectionType binding value into an ImageType: side panning gives
 * Wide, front-back panning gives Narrow, and null or any other value gives Default. Only one-way
 * binding is supported, and ConvertBack throws.
 */
using System;
using System.Globalization;
using Microsoft.Maui.Controls;
using OneApp.Core.Models.Images;
using OneApp.Core.Models.Product.Sound.Edge;

namespace OneApp.Converters;

public class EdgeDirectionConverter: IValueConverter
{
    public object Convert(object value, Type targetType, object parameter, CultureInfo culture)
    {
        return (EdgeSoundDirectionType?)value switch
        {
            EdgeSoundDirectionType.SidePanning => ImageType.Wide,
            EdgeSoundDirectionType.FrontBackPanning => ImageType.Narrow,
            _ => ImageType.Default,
        };
    }

    public object ConvertBack(object value, Type targetType, object parameter, CultureInfo culture)
    {
        throw new NotImplementedException();
    }
}
