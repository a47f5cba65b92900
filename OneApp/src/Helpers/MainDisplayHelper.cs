/*
 * Converts between physical pixels and device-independent units by dividing or multiplying by the
 * main display's density, which is read again on every call. Also reports the screen size in those
 * units.
 */
using Microsoft.Maui.Devices;
using Microsoft.Maui.Graphics;

namespace OneApp.Helpers
{
    public static class MainDisplayHelper
    {
        public static float DensityAsFloat => (float)DeviceDisplay.MainDisplayInfo.Density;

        public static Point ConvertPointPixelsToDp(Point pointInPixels)
        {
            double x = ConvertPixelsToDp(pointInPixels.X);
            double y = ConvertPixelsToDp(pointInPixels.Y);
            return new Point(x, y);
        }

        public static double ConvertPixelsToDp(double pixels)
        {
            // For example, at density 2.75, 550 pixels become 200 dp, and ConvertDpsToPixels turns
            // 200 back into 550.
            return pixels / DeviceDisplay.MainDisplayInfo.Density;
        }

        public static double ConvertDpsToPixels(double dps)
        {
            return dps * DeviceDisplay.MainDisplayInfo.Density;
        }

        public static float ConvertDpsToPixelsFloat(double dps)
        {
            return (float)ConvertDpsToPixels(dps);
        }

        public static Size GetDisplaySizeInDp()
        {
            // Width and Height are in pixels, so the same division as in ConvertPixelsToDp gives
            // the size in dp.
            var width = DeviceDisplay.MainDisplayInfo.Width / DeviceDisplay.MainDisplayInfo.Density;
            var height = DeviceDisplay.MainDisplayInfo.Height / DeviceDisplay.MainDisplayInfo.Density;
            return new Size(width, height);
        }
    }
}
