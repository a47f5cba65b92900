/*
 * Selects the illustration for a room compensation placement. Only two placements have an image;
 * every other value maps to ImageType.None.
 */
using System;
using System.Globalization;
using Microsoft.Maui.Controls;
using OneApp.Core.Models.Images;
using OneApp.Core.Models.Product;

namespace OneApp.Controls.Converters;

public class RoomCompensationConverter: IValueConverter
{
    public object Convert(object value, Type targetType, object parameter, CultureInfo culture)
    {
        // This is an unboxing cast, so the value must be a boxed RoomCompensationPlacement. Null
        // or another type throws.
        var compensation = (RoomCompensationPlacement)value;

        return compensation switch
        {
            RoomCompensationPlacement.SideWalls => ImageType.RoomCompensationSideWalls,
            RoomCompensationPlacement.FloorSide  => ImageType.RoomCompensationFrontWalls,
            _ => ImageType.None,
        };
    }

    /// <summary>
    /// Only source-to-target conversion is supported.
    /// </summary>
    public object ConvertBack(object value, Type targetType, object parameter, CultureInfo culture)
    {
        throw new NotImplementedException();
    }
}
