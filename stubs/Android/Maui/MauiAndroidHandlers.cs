// Stand-in for what MAUI's Android build gives the app's elements: the application's scope of services, with
// animations on the display's ticker (it fires on the main thread), and the handlers of the application, its
// windows (the activity, holding MAUI's navigation layout) and the views the app puts on screen itself (a plain
// ViewGroup each); and the font sizes of Android's default text appearances. Nothing is drawn.
using System;
using Android.App;
using Microsoft.Extensions.DependencyInjection;
using Microsoft.Maui.Animations;
using Microsoft.Maui.ApplicationModel;
using Microsoft.Maui.Controls;
using Microsoft.Maui.Controls.Internals;
using Microsoft.Maui.Dispatching;
using Microsoft.Maui.Handlers;

namespace Microsoft.Maui
{
    /// <summary>The application's scope (MakeApplicationScope of MAUI's Android build): the app's services, with
    /// one animation manager on the display's ticker and the Android handlers below.</summary>
    internal sealed class AndroidApplicationScope : IKeyedServiceProvider
    {
        private readonly IServiceProvider _services;
        private readonly IAnimationManager _animations;
        private readonly IMauiHandlersFactory _handlers;

        /// <summary>Made on the main thread, whose dispatcher the ticker fires on.</summary>
        public AndroidApplicationScope(IServiceProvider services)
        {
            _services = services;
            _animations = new AnimationManager(new DisplayTicker(Dispatcher.GetForCurrentThread()));
            _handlers = new AndroidHandlers(services.GetRequiredService<IMauiHandlersFactory>());
        }

        public object GetService(Type serviceType) =>
            serviceType == typeof(IAnimationManager) ? _animations
            : serviceType == typeof(ITicker) ? _animations.Ticker
            : serviceType == typeof(IMauiHandlersFactory) ? _handlers
            : _services.GetService(serviceType);

        public object GetKeyedService(Type serviceType, object serviceKey) => ((IKeyedServiceProvider)_services).GetKeyedService(serviceType, serviceKey);

        public object GetRequiredKeyedService(Type serviceType, object serviceKey) => ((IKeyedServiceProvider)_services).GetRequiredKeyedService(serviceType, serviceKey);
    }

    /// <summary>The display's ticker: it fires on the main thread, MaxFps times a second, while animations run.</summary>
    internal sealed class DisplayTicker : Ticker
    {
        private readonly IDispatcherTimer _timer;

        public DisplayTicker(IDispatcher mainThread)
        {
            _timer = mainThread.CreateTimer();
            _timer.Interval = TimeSpan.FromMilliseconds(1000.0 / MaxFps);
            _timer.Tick += (_, _) => Fire?.Invoke();
        }

        public override bool IsRunning => _timer.IsRunning;

        public override void Start() => _timer.Start();

        public override void Stop() => _timer.Stop();
    }

    /// <summary>Android's handlers for the application, windows and views; other elements get the handlers the app registered.</summary>
    internal sealed class AndroidHandlers : IMauiHandlersFactory
    {
        private readonly IMauiHandlersFactory _registered;

        public AndroidHandlers(IMauiHandlersFactory registered) => _registered = registered;

        public Type GetHandlerType(Type iview) =>
            typeof(IApplication).IsAssignableFrom(iview) ? typeof(AndroidApplicationHandler)
            : typeof(IWindow).IsAssignableFrom(iview) ? typeof(AndroidWindowHandler)
            : typeof(IView).IsAssignableFrom(iview) ? typeof(AndroidViewHandler)
            : _registered.GetHandlerType(iview);

        public IElementHandler GetHandler(Type type) => (IElementHandler)Activator.CreateInstance(GetHandlerType(type));

        public IElementHandler GetHandler<T>() where T : IElement => GetHandler(typeof(T));

        public Microsoft.Maui.Hosting.IMauiHandlersCollection GetCollection() => _registered.GetCollection();

        public object GetService(Type serviceType) => _registered.GetService(serviceType);
    }

    /// <summary>The application's handler: its platform view is the MauiApplication.</summary>
    internal sealed class AndroidApplicationHandler : ApplicationHandler
    {
        protected override object CreatePlatformElement() => MauiApplication.Current;
    }

    /// <summary>A window's handler: its platform view is the activity being created, whose content becomes MAUI's
    /// navigation layout (a CoordinatorLayout holding the app bar with its toolbar).</summary>
    internal sealed class AndroidWindowHandler : WindowHandler
    {
        protected override object CreatePlatformElement() => Microsoft.Maui.ApplicationModel.Platform.CurrentActivity;

        protected override void ConnectHandler(object platformView)
        {
            var activity = (Activity)platformView;
            var appBar = new Google.Android.Material.AppBar.AppBarLayout(activity);
            appBar.AddView(new Google.Android.Material.AppBar.MaterialToolbar(activity));
            var navigationLayout = new AndroidX.CoordinatorLayout.Widget.CoordinatorLayout(activity);
            navigationLayout.AddView(appBar);
            navigationLayout.AddView(new Android.Widget.FrameLayout(activity));
            activity.SetContentView(navigationLayout);
        }
    }

    /// <summary>A view's handler: its platform view is a plain ViewGroup on the current activity.</summary>
    internal sealed class AndroidViewHandler : ViewHandler<IView, Android.Views.View>
    {
        public AndroidViewHandler() : base(ViewMapper, ViewCommandMapper)
        {
        }

        protected override Android.Views.View CreatePlatformView() => new Android.Views.ViewGroup(MauiContext.Context);
    }

    /// <summary>The named font sizes of MAUI's Android build, from Android's default text appearances (the
    /// stand-in's theme sets none, so Android's own defaults apply).</summary>
    [Obsolete]
    internal sealed class AndroidFontNamedSizeService : IFontNamedSizeService
    {
        private const double Small = 12, Medium = 14, Large = 18, ButtonDefault = 14, EditTextDefault = 18;

        public double GetNamedSize(NamedSize size, Type targetElementType, bool useOldSizes) => size switch
        {
            NamedSize.Default when typeof(Button).IsAssignableFrom(targetElementType) => ButtonDefault,
            NamedSize.Default when typeof(Label).IsAssignableFrom(targetElementType) => Small,
            NamedSize.Default when typeof(Editor).IsAssignableFrom(targetElementType) || typeof(Entry).IsAssignableFrom(targetElementType) => EditTextDefault,
            NamedSize.Default => Medium,
            NamedSize.Micro => useOldSizes ? 10 : Math.Max(1, Small - (Medium - Small)),
            NamedSize.Small => Small,
            NamedSize.Medium => Medium,
            NamedSize.Large => Large,
            NamedSize.Body or NamedSize.Subtitle => 16,
            NamedSize.Caption => 12,
            NamedSize.Header => 14,
            NamedSize.Title => 24,
            _ => throw new ArgumentOutOfRangeException(nameof(size)),
        };
    }
}
