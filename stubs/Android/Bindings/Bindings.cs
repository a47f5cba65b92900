// Stand-in for the Android-only bindings the app calls: SkiaSharp.Views.Android and the Android
// resource designer base. Plain holders: there is no GL surface on the stand-in host. (The WeChat
// OpenSDK is stubs/Com.Tencent.MM.Opensdk.)
using System;
using System.Collections.Generic;
using Android.Content;
using SkiaSharp;

namespace SkiaSharp.Views.Android
{
    public class SKPaintGLSurfaceEventArgs : EventArgs
    {
        public SKPaintGLSurfaceEventArgs(SKSurface surface)
        {
            Surface = surface;
        }

        public SKSurface Surface { get; }
    }

    /// <summary>Paints into a raster surface of the view's size when a render is requested.</summary>
    public class SKGLSurfaceView : global::Android.Opengl.GLSurfaceView
    {
        public SKGLSurfaceView(Context context) : base(context)
        {
        }

        public SKGLSurfaceView(Context context, global::Android.Util.IAttributeSet attrs) : base(context, attrs)
        {
        }

        public SKSize CanvasSize => new SKSize(Width, Height);

        public override void RequestRender()
        {
            if (Width <= 0 || Height <= 0)
            {
                return;
            }

            using var surface = SKSurface.Create(new SKImageInfo(Width, Height));
            OnPaintSurface(new SKPaintGLSurfaceEventArgs(surface));
        }

        protected virtual void OnPaintSurface(SKPaintGLSurfaceEventArgs e)
        {
        }
    }

    public static class AndroidExtensions
    {
        public static SKBitmap ToSKBitmap(this global::Android.Graphics.Bitmap bitmap)
        {
            if (bitmap == null)
            {
                return null;
            }

            var skBitmap = new SKBitmap(bitmap.Width, bitmap.Height);
            for (int y = 0; y < bitmap.Height; y++)
            {
                for (int x = 0; x < bitmap.Width; x++)
                {
                    skBitmap.SetPixel(x, y, (SKColor)(uint)bitmap.Pixels[y * bitmap.Width + x]);
                }
            }

            return skBitmap;
        }
    }
}

namespace _Microsoft.Android.Resource.Designer
{
    /// <summary>Base of the generated Android resource classes; the stand-in host has no packaged resources.</summary>
    public partial class ResourceConstant
    {
    }

    public partial class Resource : ResourceConstant
    {
        /// <summary>Ids of the drawables the app names; the stand-in host holds no image for them.</summary>
        public partial class Drawable
        {
            public const int image = 0x7f080001;
            public const int logo = 0x7f080002;
        }
    }
}
