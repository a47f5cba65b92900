/*
 * Converts a MAUI color, whose channels run from 0 to 1, into a System.Drawing color by scaling
 * each channel by 255 and truncating, so 0.5 becomes 127.
 */
using System.Drawing;
using Color = Microsoft.Maui.Graphics.Color;

namespace OneApp.Controls.Styles;

public static class RalvinexColorsExtensions
{
    public static System.Drawing.Color ConvertToSystemColor(this Color mauiColor)
    {
        return System.Drawing.Color.FromArgb(
            (int) (mauiColor.Alpha * 255),
            (int) (mauiColor.Red * 255),
            (int) (mauiColor.Green * 255),
            (int) (mauiColor.Blue * 255));
    }
}
