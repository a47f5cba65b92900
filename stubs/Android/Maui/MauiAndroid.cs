// Stand-in for the members of .NET MAUI that exist only in MAUI's Android build (net10.0-android), in the
// namespaces the app's code names; they sit on the Android stand-in and do nothing of their own.
using System;
using Android.App;
using Android.Content;
using Microsoft.Maui.ApplicationModel;

namespace Microsoft.Maui
{
    public class MauiAppCompatActivity : AndroidX.AppCompat.App.AppCompatActivity
    {
        protected override void OnCreate(Android.OS.Bundle savedInstanceState)
        {
            base.OnCreate(savedInstanceState);
            Microsoft.Maui.ApplicationModel.Platform.CurrentActivity = this;
        }
    }

    public abstract class MauiApplication : Android.App.Application
    {
        protected MauiApplication()
        {
            Current = this;
            Android.App.Application.Context = this;
        }

        protected MauiApplication(IntPtr handle, Android.Runtime.JniHandleOwnership ownership) : this()
        {
        }

        public static MauiApplication Current { get; private set; }

        public IServiceProvider Services { get; protected set; }

        /// <summary>The host starts the app here: the head's MauiApp is built and its services kept.</summary>
        public override void OnCreate()
        {
            Services = CreateMauiApp().Services;
            base.OnCreate();
        }

        protected abstract Microsoft.Maui.Hosting.MauiApp CreateMauiApp();
    }
}

namespace Microsoft.Maui.ApplicationModel
{
    /// <summary>Platform.CurrentActivity and Platform.AppContext of MAUI's Android build.</summary>
    public static class AndroidPlatformMembers
    {
        private static Activity _currentActivity;

        extension(Platform)
        {
            public static Activity CurrentActivity
            {
                get => _currentActivity;
                set => _currentActivity = value;
            }

            public static Context AppContext => Android.App.Application.Context;
        }
    }
}

namespace Microsoft.Maui
{
    /// <summary>MauiContext.Context of MAUI's Android build: the current activity, else the application.</summary>
    public static class AndroidMauiContextMembers
    {
        extension(IMauiContext mauiContext)
        {
            public Context Context => (Context)Microsoft.Maui.ApplicationModel.Platform.CurrentActivity ?? Android.App.Application.Context;
        }
    }
}

namespace Microsoft.Maui.Authentication
{
    public abstract class WebAuthenticatorCallbackActivity : Activity
    {
    }
}

namespace Microsoft.Maui.Platform
{
    public class MauiScrollView : Android.Views.ViewGroup
    {
        public MauiScrollView(Context context) : base(context)
        {
        }

        public MauiScrollView(Context context, Android.Util.IAttributeSet attrs, int defStyleAttr) : base(context, attrs, defStyleAttr)
        {
        }
    }

    public class AccessibilityDelegateCompatWrapper : AndroidX.Core.View.AccessibilityDelegateCompat
    {
        private readonly AndroidX.Core.View.AccessibilityDelegateCompat _wrapped;

        public AccessibilityDelegateCompatWrapper(AndroidX.Core.View.AccessibilityDelegateCompat originalDelegate)
        {
            _wrapped = originalDelegate;
        }

        public override void OnInitializeAccessibilityNodeInfo(Android.Views.View host, AndroidX.Core.View.Accessibility.AccessibilityNodeInfoCompat info) =>
            _wrapped?.OnInitializeAccessibilityNodeInfo(host, info);
    }
}

namespace Microsoft.Maui.Platform
{
    public static class StrokeExtensions
    {
        /// <summary>The host draws the stroke around the view; nothing is drawn here.</summary>
        public static void UpdateBorderStroke(this Android.Views.View platformView, IBorderStroke border)
        {
        }
    }
}

namespace Microsoft.Maui.Controls.Handlers.Items
{
    public interface IItemsViewSource : IDisposable
    {
        int Count { get; }
    }

    public abstract class ItemsViewAdapter<TItemsView, TItemsViewSource> : Java.Lang.Object
        where TItemsView : ItemsView
        where TItemsViewSource : IItemsViewSource
    {
        protected ItemsViewAdapter(TItemsView itemsView)
        {
            ItemsView = itemsView;
        }

        public TItemsView ItemsView { get; }
    }

    public class MauiRecyclerView<TItemsView, TAdapter, TItemsViewSource> : Android.Views.ViewGroup
        where TItemsView : ItemsView
        where TAdapter : ItemsViewAdapter<TItemsView, TItemsViewSource>
        where TItemsViewSource : IItemsViewSource
    {
        private readonly Func<IItemsLayout> _getItemsLayout;
        private readonly Func<TAdapter> _getAdapter;

        public MauiRecyclerView(Context context, Func<IItemsLayout> getItemsLayout, Func<TAdapter> getAdapter) : base(context)
        {
            _getItemsLayout = getItemsLayout;
            _getAdapter = getAdapter;
        }

        public IItemsLayout ItemsLayout => _getItemsLayout?.Invoke();

        public TAdapter ItemsViewAdapter => _getAdapter?.Invoke();
    }
}

namespace Microsoft.Maui.Controls.Compatibility.Platform.Android
{
    public static class ColorExtensions
    {
        public static global::Android.Graphics.Color ToAndroid(this Microsoft.Maui.Graphics.Color self)
        {
            self.ToRgba(out byte r, out byte g, out byte b, out byte a);
            return new global::Android.Graphics.Color(r, g, b, a);
        }
    }
}
