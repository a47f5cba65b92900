/*
 * Decodes image bytes into Android bitmaps, and letterboxes a bitmap onto a new ARGB canvas of a
 * fixed size. ApplyBitmapWithBackground chooses the fit axis from the source's aspect ratio. One
 * of two drawing helpers then scales the source to fill that axis of the canvas and centers it
 * along the other axis through GetCenteredPosition.
 */
using Android.Graphics;
using OneApp.Core.Models;

namespace OneApp.Utilities;

public static class BitmapHelper
{
    /// <summary>
    /// Success reflects only that bytes were supplied; the flag is true even when the decoder
    /// cannot read them and returns no bitmap.
    /// </summary>
    public static async Task<ResultBlockWithException<Bitmap>> ConvertBytesToBitmapAsync(byte[] imageAsBytes)
    {
        if (imageAsBytes != null)
        {
            var bitmap = await BitmapFactory.DecodeByteArrayAsync(imageAsBytes, 0, imageAsBytes.Length, new BitmapFactory.Options());

            return new ResultBlockWithException<Bitmap>(true, bitmap);
        }

        return new ResultBlockWithException<Bitmap>(false, null);
    }      

    public static Bitmap? ApplyBitmapWithBackground(Bitmap? bitmap, int width, int height)
    {
        // A non-positive target size returns the source unchanged, possibly null, without
        // allocating a canvas.
        if(width <= 0 || height <= 0) 
        {
            return bitmap;
        }

        var newBitmap = Bitmap.CreateBitmap(width, height, Bitmap.Config.Argb8888!);

        // A null source still yields an empty canvas of the requested size.
        if (bitmap != null)
        {
            switch (GetScaleDirection(bitmap.Height, bitmap.Width))
            {
                case ScaleDirection.Height:
                    GetScaleHeight(newBitmap, bitmap, width, height);
                    break;
                case ScaleDirection.Width:
                    GetScaleWidth(newBitmap, bitmap, width, height);
                    break;
                // Square sources take this branch and are fitted to the canvas width, like landscape
                // sources.
                default:
                    GetScaleHeight(newBitmap, bitmap, width, height);
                    break;
            }
        }     

        return newBitmap;
    }

    private static ScaleDirection GetScaleDirection(float height, float width)
    {
        // A landscape source maps to Height, meaning its height is the computed value and its
        // width is fitted to the canvas.
        if (width > height) return ScaleDirection.Height;

        if (width < height) return ScaleDirection.Width;

        return ScaleDirection.None;
    }

    private static void GetScaleHeight(Bitmap? newBitmap, Bitmap? bitmap, int width, int height)
    {
        if(width <= 0 || height <= 0) 
        {
            return;
        }

        // Example: a 200x100 source on a 100x100 canvas gives ratio 0.5 and scaleHeight 50, drawn
        // at y = 100/2 - 50/2 = 25. A scaled image taller than the canvas gets a negative offset
        // and is cropped at the top and bottom.
        var ratio = (float)width / (float)bitmap.Width;
        var scaleHeight = bitmap.Height * ratio;

        var scaledImage = Bitmap.CreateScaledBitmap(bitmap, width, (int)scaleHeight, true);
        var canvas = new Canvas(newBitmap);

        canvas.DrawBitmap(newBitmap, new Matrix(), null);

        var position = GetCenteredPosition(scaleHeight, height);

        canvas.DrawBitmap(scaledImage, 0, position, null);
    }

    private static void GetScaleWidth(Bitmap? newBitmap, Bitmap? bitmap, int width, int height)
    {
        if(width <= 0 || height <= 0) 
        {
            return;
        }

        // Mirrors GetScaleHeight: a 100x200 source on a 100x100 canvas gives ratio 0.5 and
        // scaleWidth 50, drawn at x = 25.
        var ratio = (float)height / (float)bitmap.Height;
        var scaleWidth = bitmap.Width * ratio;

        var scaledImage = Bitmap.CreateScaledBitmap(bitmap, (int)scaleWidth, height, true);
        var canvas = new Canvas(newBitmap);

        canvas.DrawBitmap(newBitmap, new Matrix(), null);

        var position = GetCenteredPosition(scaleWidth, width);

        canvas.DrawBitmap(scaledImage, position, 0, null);
    }

    private static int GetCenteredPosition(float scaledSize, float size)
    {
        // The cast truncates toward zero, so an odd difference loses half a pixel; for example,
        // (100 - 51) / 2 = 24.5 gives 24.
        return (int)(size / 2 - scaledSize / 2);
    }
}
