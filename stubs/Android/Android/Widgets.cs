// Stand-in for Android.Widget, Android.Animation, Android.Util, Android.Text.Method and Android.Provider of
// the Android host (Mono.Android): plain holders.
using System;
using System.Collections.Generic;
using Android.Content;
using Android.Views;

namespace Android.Widget
{
    public class FrameLayout : ViewGroup
    {
        public FrameLayout(Context context) : base(context)
        {
        }

        public new class LayoutParams : ViewGroup.MarginLayoutParams
        {
            public LayoutParams(int width, int height) : base(width, height)
            {
            }
        }
    }

    public class LinearLayout : ViewGroup
    {
        public LinearLayout(Context context) : base(context)
        {
        }
    }

    public class ImageView : View
    {
        public ImageView(Context context) : base(context)
        {
        }

        /// <summary>The colour the picture is drawn in, and how; null when it is drawn as it is.</summary>
        public Android.Graphics.Color? FilterColor { get; private set; }

        public Android.Graphics.PorterDuff.Mode FilterMode { get; private set; }

        public void SetColorFilter(Android.Graphics.Color color, Android.Graphics.PorterDuff.Mode mode)
        {
            FilterColor = color;
            FilterMode = mode;
        }

        public void ClearColorFilter() => FilterColor = null;
    }

    public class TextView : View
    {
        public TextView(Context context) : base(context)
        {
        }

        public string Text { get; set; }
    }

    public class Button : TextView
    {
        public Button(Context context) : base(context)
        {
        }
    }

    public enum ToastLength
    {
        Short = 0,
        Long = 1,
    }

    /// <summary>Keeps the toasts shown, newest last; nothing is drawn.</summary>
    public class Toast : Java.Lang.Object
    {
        private static readonly List<Toast> _shown = new();

        private Toast(string text, ToastLength duration)
        {
            Text = text;
            Duration = duration;
        }

        public static IReadOnlyList<Toast> Shown
        {
            get
            {
                lock (_shown)
                {
                    return _shown.ToArray();
                }
            }
        }

        public string Text { get; }

        public ToastLength Duration { get; }

        public static Toast MakeText(Context context, string text, ToastLength duration) => new Toast(text, duration);

        public void Show()
        {
            lock (_shown)
            {
                _shown.Add(this);
            }
        }
    }
}

namespace Android.Animation
{
    [Flags]
    public enum LayoutTransitionType
    {
        ChangeAppearing = 0,
        ChangeDisappearing = 1,
        Appearing = 2,
        Disappearing = 3,
        Changing = 4,
    }

    public class LayoutTransition : Java.Lang.Object
    {
        private readonly HashSet<LayoutTransitionType> _enabled = new();

        public long Duration { get; private set; } = 300;

        public void SetDuration(long duration) => Duration = duration;

        public void EnableTransitionType(LayoutTransitionType transitionType) => _enabled.Add(transitionType);

        public bool IsTransitionTypeEnabled(LayoutTransitionType transitionType) => _enabled.Contains(transitionType);
    }
}

namespace Android.Util
{
    public interface IAttributeSet
    {
    }

    public class DisplayMetrics : Java.Lang.Object
    {
        public float Density { get; set; } = 1;
        public int WidthPixels { get; set; }
        public int HeightPixels { get; set; }
    }

    public enum LogPriority
    {
        Verbose = 2,
        Debug = 3,
        Info = 4,
        Warn = 5,
        Error = 6,
        Assert = 7,
    }

    /// <summary>Android's log, written to the host's standard error.</summary>
    public static class Log
    {
        public static int WriteLine(LogPriority priority, string tag, string msg)
        {
            var line = $"{priority.ToString()[0]}/{tag}: {msg}";
            Console.Error.WriteLine(line);
            return line.Length;
        }
    }
}

namespace Android.Text.Method
{
    /// <summary>Present so the namespace exists for the files that import it.</summary>
    public class ScrollingMovementMethod : Java.Lang.Object
    {
    }
}

namespace Android.Provider
{
    public static class Settings
    {
        public const string ActionApplicationDetailsSettings = "android.settings.APPLICATION_DETAILS_SETTINGS";
        public const string ActionBluetoothSettings = "android.settings.BLUETOOTH_SETTINGS";
        public const string ActionLocationSourceSettings = "android.settings.LOCATION_SOURCE_SETTINGS";
        public const string ActionWifiSettings = "android.settings.WIFI_SETTINGS";
        public const string ActionAppNotificationSettings = "android.settings.APP_NOTIFICATION_SETTINGS";
    }
}

namespace Android.Webkit
{
    /// <summary>The app's web cookies by URL, as the host's web views would keep them.</summary>
    public class CookieManager : Java.Lang.Object
    {
        private readonly Dictionary<string, string> _cookies = new();

        public static CookieManager Instance { get; } = new CookieManager();

        public void SetCookie(string url, string value) => _cookies[url] = value;

        public string GetCookie(string url) => _cookies.TryGetValue(url, out var value) ? value : null;

        public void RemoveAllCookies(IValueCallback callback)
        {
            var hadCookies = _cookies.Count > 0;
            _cookies.Clear();
            callback?.OnReceiveValue(hadCookies);
        }

        public void Flush()
        {
        }
    }

    public interface IValueCallback
    {
        void OnReceiveValue(object value);
    }

    /// <summary>Maps file extensions to MIME types with a small table.</summary>
    public class MimeTypeMap : Java.Lang.Object
    {
        private static readonly Dictionary<string, string> _types = new(StringComparer.OrdinalIgnoreCase)
        {
            ["txt"] = "text/plain", ["log"] = "text/plain", ["json"] = "application/json", ["zip"] = "application/zip",
            ["png"] = "image/png", ["jpg"] = "image/jpeg", ["jpeg"] = "image/jpeg", ["pdf"] = "application/pdf",
        };

        public static MimeTypeMap Singleton { get; } = new MimeTypeMap();

        public static string GetFileExtensionFromUrl(string url) =>
            System.IO.Path.GetExtension(url?.Split('?', '#')[0] ?? string.Empty).TrimStart('.');

        public string GetMimeTypeFromExtension(string extension) =>
            extension != null && _types.TryGetValue(extension, out var type) ? type : null;
    }
}
