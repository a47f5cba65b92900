// Stand-in for the members of .NET MAUI that exist only in MAUI's Android build (net10.0-android), in the
// namespaces the app's code names; they sit on the Android stand-in. MauiApplication and MauiAppCompatActivity
// start the app and show its window as MAUI's Android build does (the handlers: MauiAndroidHandlers.cs).
using System;
using System.Linq;
using Android.App;
using Android.Content;
using Microsoft.Extensions.DependencyInjection;
using Microsoft.Maui.ApplicationModel;

namespace Microsoft.Maui
{
    public class MauiAppCompatActivity : AndroidX.AppCompat.App.AppCompatActivity
    {
        private IWindow _window;

        /// <summary>As MAUI's Android build does: the activity becomes the current one and shows the application's window.</summary>
        protected override void OnCreate(Android.OS.Bundle savedInstanceState)
        {
            base.OnCreate(savedInstanceState);
            Microsoft.Maui.ApplicationModel.Platform.CurrentActivity = this;
            if (IPlatformApplication.Current?.Application is IApplication application && application.Handler?.MauiContext is IMauiContext applicationContext)
            {
                var windowContext = new MauiContext(applicationContext.Services);
                // A window the host created itself before any activity came (it has no handler yet) is the one this activity shows.
                _window = application.Windows.FirstOrDefault(window => window.Handler == null) ?? application.CreateWindow(new ActivationState(windowContext));
                Microsoft.Maui.Platform.ElementExtensions.SetWindowHandler(this, _window, windowContext);
            }
        }

        /// <summary>The window is created, as MAUI's lifecycle events do after the activity's OnCreate.</summary>
        protected override void OnPostCreate(Android.OS.Bundle savedInstanceState)
        {
            base.OnPostCreate(savedInstanceState);
            _window?.Created();
        }
    }

    public abstract class MauiApplication : Android.App.Application, IPlatformApplication
    {
        protected MauiApplication()
        {
            Current = this;
            IPlatformApplication.Current = this;
            Android.App.Application.Context = this;
        }

        protected MauiApplication(IntPtr handle, Android.Runtime.JniHandleOwnership ownership) : this()
        {
        }

        public static MauiApplication Current { get; private set; }

        public IServiceProvider Services { get; protected set; }

        public IApplication Application { get; protected set; }

        /// <summary>The host starts the app here, as MAUI's Android build does: the head's MauiApp is built, the
        /// application's scope made (AndroidApplicationScope), and the app's IApplication created and given its handler.</summary>
        public override void OnCreate()
        {
            var applicationContext = new MauiContext(new AndroidApplicationScope(CreateMauiApp().Services));
            Services = applicationContext.Services;
            Application = Services.GetRequiredService<IApplication>();
            Microsoft.Maui.Platform.ElementExtensions.SetApplicationHandler(this, Application, applicationContext);
            Microsoft.Maui.Controls.DependencyService.Register<Microsoft.Maui.Controls.Internals.IFontNamedSizeService, AndroidFontNamedSizeService>();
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
