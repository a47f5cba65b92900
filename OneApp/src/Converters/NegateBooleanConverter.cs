using System;
using System.Globalization;
using Xamarin.Forms;

namespace OneApp.Converters
{
    /// <summary>
    /// Turns true into false and back, e.g. to disable an entry while IsBusy.
    /// </summary>
    public class NegateBooleanConverter : IValueConverter
    {
        public object Convert(object value, Type targetType, object parameter, CultureInfo culture)
        {
            return !(bool)value;
        }

        public object ConvertBack(object value, Type targetType, object parameter, CultureInfo culture)
        {
            return !(bool)value;
        }
    }
}
