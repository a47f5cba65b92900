/*
 * Reads the physical display size in pixels and the display density from Android's default
 * display. The real size and metrics include areas such as system bars, so they can exceed the
 * app's usable window. The Activity overload reads the display from the activity's window manager.
 * The Context overloads fetch the window manager service through GetDefaultDisplay.
 */
using Android.App;
using Android.Content;
using Android.Runtime;
using Android.Util;
using Android.Views;
using Microsoft.Maui.Graphics;

namespace OneApp.Platforms.Android.Utilities
{
    public static class ScreenUtilities
    {
        public static Point GetScreenSize(Activity activity)
        {
            var display = activity.WindowManager.DefaultDisplay;

            var realSize = new global::Android.Graphics.Point();
            display.GetRealSize(realSize);

            return new Point(realSize.X, realSize.Y);
        }

        public static Point GetScreenSize(Context context)
        {
            var display = GetDefaultDisplay(context);

            var realSize = new global::Android.Graphics.Point();
            display.GetRealSize(realSize);

            return new Point(realSize.X, realSize.Y);
        }

        /// <summary>
        /// Extension method on Context; density is the dp-to-pixel factor, so 2.0 means two pixels
        /// per dp.
        /// </summary>
        public static float GetDensity(this Context context)
        {
            Display defaultDisplay = GetDefaultDisplay(context);
            DisplayMetrics displayMetrics = new();
            defaultDisplay.GetRealMetrics(displayMetrics);

            return displayMetrics.Density;
        }

        /// <summary>
        /// Casts the Java service object to IWindowManager through JavaCast; the null-forgiving
        /// operator assumes a default display exists.
        /// </summary>
        private static Display GetDefaultDisplay(Context context) => context.GetSystemService(Context.WindowService).JavaCast<IWindowManager>().DefaultDisplay!;
    }
}
