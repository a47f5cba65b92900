// Stand-in for Android.Graphics and Android.Opengl of the Android host (Mono.Android): bitmaps hold their
// pixels in memory; nothing is drawn on a screen.
using System;

namespace Android.Graphics
{
    public struct Color
    {
        public Color(int argb)
        {
            ToArgb = argb;
        }

        public Color(byte r, byte g, byte b, byte a)
        {
            ToArgb = (a << 24) | (r << 16) | (g << 8) | b;
        }

        public int ToArgb { get; }
        public byte A => (byte)(ToArgb >> 24);
        public byte R => (byte)(ToArgb >> 16);
        public byte G => (byte)(ToArgb >> 8);
        public byte B => (byte)ToArgb;

        public static Color Transparent => new Color(0);
        public static Color Black => new Color(unchecked((int)0xff000000));
        public static Color White => new Color(unchecked((int)0xffffffff));
    }

    public class Point : Java.Lang.Object
    {
        public Point()
        {
        }

        public Point(int x, int y)
        {
            X = x;
            Y = y;
        }

        public int X { get; set; }
        public int Y { get; set; }
    }

    public class Rect : Java.Lang.Object
    {
        public Rect(int left, int top, int right, int bottom)
        {
            Left = left;
            Top = top;
            Right = right;
            Bottom = bottom;
        }

        public int Left { get; }
        public int Top { get; }
        public int Right { get; }
        public int Bottom { get; }
    }

    public class Bitmap : Java.Lang.Object
    {
        private Bitmap(int width, int height, int[] pixels)
        {
            Width = width;
            Height = height;
            Pixels = pixels;
        }

        public int Width { get; }
        public int Height { get; }

        /// <summary>ARGB pixels, row by row.</summary>
        public int[] Pixels { get; }

        public bool IsRecycled { get; private set; }

        public void Recycle() => IsRecycled = true;

        public static Bitmap CreateBitmap(int width, int height, Config config) => new Bitmap(width, height, new int[width * height]);

        public static Bitmap CreateBitmap(int width, int height, int[] pixels) => new Bitmap(width, height, pixels);

        public static Bitmap CreateScaledBitmap(Bitmap src, int dstWidth, int dstHeight, bool filter)
        {
            var pixels = new int[dstWidth * dstHeight];
            for (int y = 0; y < dstHeight; y++)
            {
                for (int x = 0; x < dstWidth; x++)
                {
                    pixels[y * dstWidth + x] = src.Pixels[(y * src.Height / dstHeight) * src.Width + x * src.Width / dstWidth];
                }
            }

            return new Bitmap(dstWidth, dstHeight, pixels);
        }

        public sealed class Config : Java.Lang.Object
        {
            private Config()
            {
            }

            public static Config Argb8888 { get; } = new Config();
        }
    }

    /// <summary>Decodes images with SkiaSharp into plain bitmaps; resources have no images unless the host adds them.</summary>
    public static class BitmapFactory
    {
        public static System.Collections.Generic.Dictionary<int, byte[]> ResourceImages { get; } = new();

        public static Bitmap DecodeResource(Android.Content.Res.Resources res, int id) =>
            ResourceImages.TryGetValue(id, out var bytes) ? DecodeByteArray(bytes, 0, bytes.Length, null) : null;

        public static Bitmap DecodeByteArray(byte[] data, int offset, int length, Options opts)
        {
            using var decoded = SkiaSharp.SKBitmap.Decode(new ReadOnlySpan<byte>(data, offset, length));
            if (decoded == null)
            {
                return null;
            }

            var pixels = new int[decoded.Width * decoded.Height];
            for (int y = 0; y < decoded.Height; y++)
            {
                for (int x = 0; x < decoded.Width; x++)
                {
                    pixels[y * decoded.Width + x] = (int)(uint)decoded.GetPixel(x, y);
                }
            }

            return Bitmap.CreateBitmap(decoded.Width, decoded.Height, pixels);
        }

        public static System.Threading.Tasks.Task<Bitmap> DecodeByteArrayAsync(byte[] data, int offset, int length, Options opts) =>
            System.Threading.Tasks.Task.Run(() => DecodeByteArray(data, offset, length, opts));

        public class Options : Java.Lang.Object
        {
        }
    }

    public class PorterDuff : Java.Lang.Object
    {
        public enum Mode
        {
            Clear,
            Src,
            Dst,
            SrcOver,
            DstOver,
            SrcIn,
            DstIn,
            SrcOut,
            DstOut,
            SrcAtop,
            DstAtop,
            Xor,
            Darken,
            Lighten,
            Multiply,
            Screen,
            Add,
            Overlay
        }
    }

    public class Matrix : Java.Lang.Object
    {
    }

    public class Paint : Java.Lang.Object
    {
    }

    /// <summary>Draws bitmaps into the bitmap it was made for, pixel by pixel.</summary>
    public class Canvas : Java.Lang.Object
    {
        private readonly Bitmap _bitmap;

        public Canvas(Bitmap bitmap)
        {
            _bitmap = bitmap;
        }

        public void DrawBitmap(Bitmap bitmap, Matrix matrix, Paint paint) => DrawBitmap(bitmap, 0, 0, paint);

        public void DrawBitmap(Bitmap bitmap, float left, float top, Paint paint)
        {
            for (int y = 0; y < bitmap.Height; y++)
            {
                for (int x = 0; x < bitmap.Width; x++)
                {
                    int tx = x + (int)left, ty = y + (int)top;
                    if (tx >= 0 && ty >= 0 && tx < _bitmap.Width && ty < _bitmap.Height)
                    {
                        _bitmap.Pixels[ty * _bitmap.Width + tx] = bitmap.Pixels[y * bitmap.Width + x];
                    }
                }
            }
        }
    }
}

namespace Android.Graphics.Drawables
{
    public class Icon : Java.Lang.Object
    {
        private Icon(int resourceId)
        {
            ResourceId = resourceId;
        }

        public int ResourceId { get; }

        public static Icon CreateWithResource(Android.Content.Context context, int resId) => new Icon(resId);
    }
}

namespace Android.Opengl
{
    public enum Rendermode
    {
        WhenDirty = 0,
        Continuously = 1,
    }

    public class GLSurfaceView : Android.Views.View
    {
        public GLSurfaceView(Android.Content.Context context) : base(context)
        {
        }

        public GLSurfaceView(Android.Content.Context context, Android.Util.IAttributeSet attrs) : base(context, attrs)
        {
        }

        public Rendermode RenderMode { get; set; } = Rendermode.Continuously;

        public virtual void RequestRender()
        {
        }
    }
}
