using System.Globalization;

namespace OneApp.Platforms.Android.Extensions;

public static class DateTimeExtension
{
    /// <summary>
    /// Formats the date with ShortDatePattern. Eg. 31/08/2016
    /// </summary>
    public static string FormatDateWithShortDatePattern(this DateTime ob)
    {
        // Both the pattern and the culture come from the current culture, so output follows the
        // user's locale.
        var culture = CultureInfo.CurrentCulture;
        return ob.ToString(culture.DateTimeFormat.ShortDatePattern, culture);
    }

    /// <summary>
    /// Formats the date with FullMonthNamePattern. Eg. 31 August 2016
    /// </summary>
    public static string FormatDateWithFullMonthNamePattern(this DateTime ob)
    {
        var culture = CultureInfo.CurrentCulture;
        // The order is fixed to day, month, year; only the month name is localized, e.g. "31
        // August 2016" in English.
        return ob.ToString("dd MMMM yyyy", culture);
    }
}
