// Stand-in for the Android-only bindings the app calls: SkiaSharp.Views.Android, the WeChat OpenSDK
// (Com.Tencent.MM.Opensdk) and the Android resource designer base. Plain holders: there is no GL surface
// and no WeChat app on the stand-in host.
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

namespace Com.Tencent.MM.Opensdk.Modelbase
{
    public abstract class BaseReq : Java.Lang.Object
    {
        public string Transaction { get; set; }
    }

    public abstract class BaseResp : Java.Lang.Object
    {
        public int TheErrCode { get; set; }
        public string ErrStr { get; set; }
        public string Transaction { get; set; }

        public static class ErrCode
        {
            public const int ErrOk = 0;
            public const int ErrComm = -1;
            public const int ErrUserCancel = -2;
            public const int ErrSentFailed = -3;
            public const int ErrAuthDenied = -4;
            public const int ErrUnsupport = -5;
        }
    }
}

namespace Com.Tencent.MM.Opensdk.Modelmsg
{
    public static class SendAuth
    {
        public class Req : Com.Tencent.MM.Opensdk.Modelbase.BaseReq
        {
            public string Scope { get; set; }
            public string State { get; set; }
        }

        public class Resp : Com.Tencent.MM.Opensdk.Modelbase.BaseResp
        {
            public string Code { get; set; }
            public string State { get; set; }
        }
    }
}

namespace Com.Tencent.MM.Opensdk.Modelpay
{
    public class PayReq : Com.Tencent.MM.Opensdk.Modelbase.BaseReq
    {
    }
}

namespace Com.Tencent.MM.Opensdk.Openapi
{
    public interface IWXAPIEventHandler
    {
        void OnReq(Com.Tencent.MM.Opensdk.Modelbase.BaseReq req);
        void OnResp(Com.Tencent.MM.Opensdk.Modelbase.BaseResp resp);
    }

    public interface IWXAPI
    {
        bool IsWXAppInstalled { get; }
        bool RegisterApp(string appId);
        bool SendReq(Com.Tencent.MM.Opensdk.Modelbase.BaseReq req);
        bool HandleIntent(global::Android.Content.Intent intent, IWXAPIEventHandler handler);
    }

    /// <summary>The WeChat app is not installed on the stand-in host: requests are kept and not sent.</summary>
    public static class WXAPIFactory
    {
        public static IWXAPI CreateWXAPI(Context context, string appId, bool checkSignature) => new StandInWXAPI(appId);

        private sealed class StandInWXAPI : IWXAPI
        {
            private readonly List<Com.Tencent.MM.Opensdk.Modelbase.BaseReq> _requests = new();

            public StandInWXAPI(string appId)
            {
                AppId = appId;
            }

            public string AppId { get; private set; }

            public bool IsWXAppInstalled => false;

            public bool RegisterApp(string appId)
            {
                AppId = appId;
                return false;
            }

            public bool SendReq(Com.Tencent.MM.Opensdk.Modelbase.BaseReq req)
            {
                _requests.Add(req);
                return false;
            }

            public bool HandleIntent(global::Android.Content.Intent intent, IWXAPIEventHandler handler) => false;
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
