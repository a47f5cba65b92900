using Microsoft.Maui.Graphics;
using OneApp.Common;

namespace OneApp.Controls.Helpers
{
    public static class SharedColorUtils
    {
        /// <summary>
        /// Color.FromRgb with int arguments expects 0–255 per channel.
        /// </summary>
        public static Color ToMauiColor(this SharedColor color) => Color.FromRgb(color.Red, color.Green, color.Blue);

        /// <summary>
        /// Maui Color stores channels as 0–1 floats, which are scaled to 0–255,
        /// so white (1,1,1) becomes (255,255,255).
        /// </summary>
        public static SharedColor ToSharedColor(this Color color) => new SharedColor((int)(color.Red * 255), (int)(color.Green * 255), (int)(color.Blue * 255));
    }
}
