/*
 * Frees a native bitmap: a null bitmap, one with a zero handle or one that is already recycled is
 * left alone; otherwise the pixel memory is recycled and the managed wrapper disposed.
 */
using Android.Graphics;
using Bitmap = Android.Graphics.Bitmap;

namespace OneApp.Platforms.Android.Extensions;

public static class BitmapExtensions
{
    public static void CleanUp(this Bitmap bitmap)
    {
        if (bitmap != null &&
            bitmap.Handle != System.IntPtr.Zero
            && !bitmap.IsRecycled)
        {
            bitmap.Recycle();
            bitmap.Dispose();
            bitmap = null;
        }
    }
}
