// Stand-in for CommunityToolkit.Maui (not served): a colour with one channel replaced.
using Microsoft.Maui.Graphics;

namespace CommunityToolkit.Maui.Core.Extensions;

public static class ColorConversionExtensions
{
    public static Color WithRed(this Color color, double red) => new((float)red, color.Green, color.Blue, color.Alpha);

    public static Color WithGreen(this Color color, double green) => new(color.Red, (float)green, color.Blue, color.Alpha);

    public static Color WithBlue(this Color color, double blue) => new(color.Red, color.Green, (float)blue, color.Alpha);
}
