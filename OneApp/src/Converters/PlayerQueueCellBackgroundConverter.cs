/*
 * Picks a queue cell background from a bool binding value: the current track gets SelectedBlack
 * and any other track gets Transparent. A value that is not a bool, including null, gets
 * ActionBlack. ConvertBack throws.
 */
using System;
using System.Globalization;
using Microsoft.Maui.Graphics;
using Microsoft.Maui.Controls;
using OneApp.Styles;

namespace OneApp.Converters;

public class PlayerQueueCellBackgroundConverter: IValueConverter
{
    public object Convert(object value, Type targetType, object parameter, CultureInfo culture)
    {
        if (value is bool isCurrentTrack)
        {
            if (!isCurrentTrack)
            {
                return RalvinexColors.Transparent;
            }
            else
            {
                return RalvinexColors.SelectedBlack;
            }
        }
        return RalvinexColors.ActionBlack;
    }

    public object ConvertBack(object value, Type targetType, object parameter, CultureInfo culture)
    {
        throw new NotImplementedException();
    }
}
