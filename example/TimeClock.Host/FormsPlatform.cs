// Host stand-in for the phone's Xamarin.Forms platform: the platform services Xamarin.Forms asks
// for (main thread, timers, ticker, named sizes, hashes), system resources, and a plain "screen"
// that answers alerts and raises page appearing the way a platform renderer would.
using System;
using System.Collections.Generic;
using System.IO;
using System.Reflection;
using System.Security.Cryptography;
using System.Text;
using System.Threading;
using System.Threading.Tasks;
using Xamarin.Forms;
using Xamarin.Forms.Internals;

namespace TimeClock.Host
{
    public class FormsPlatform : Xamarin.Forms.Internals.IPlatformServices
    {
        public const string Platform = Device.Android;

        /// <summary>Alert lines shown so far; the host answers each with AlertAnswer.</summary>
        public static List<string> Alerts { get; } = new List<string>();

        /// <summary>The answer the "user" gives to an alert with two buttons.</summary>
        public static bool AlertAnswer { get; set; } = true;

        static bool initialized;

        /// <summary>
        /// Sets Xamarin.Forms going without a device, once per process.
        /// </summary>
        public static void Init()
        {
            if (initialized)
            {
                return;
            }
            initialized = true;
            Device.PlatformServices = new FormsPlatform();
            Device.SetIdiom(TargetIdiom.Phone);
            Device.Info = new HostDeviceInfo();
            Ticker.SetDefault(new HostTicker());
            DependencyService.Register<ISystemResourcesProvider, SystemResourcesProvider>();
            MessagingCenter.Subscribe<Page, AlertArguments>(typeof(FormsPlatform), Page.AlertSignalName, (page, args) =>
            {
                var line = $"[alert] {args.Title}: {args.Message}";
                lock (Alerts)
                {
                    Alerts.Add(line);
                }
                Console.WriteLine(line);
                args.SetResult(args.Accept != null && AlertAnswer);
            });
        }

        /// <summary>
        /// What a renderer does when a page goes on screen: marks it shown and raises Appearing.
        /// </summary>
        public static void Show(Page page)
        {
            // The main page is on screen under any page shown, so it can show alerts too.
            IsPlatformEnabledProperty.SetValue(Application.Current.MainPage, true);
            IsPlatformEnabledProperty.SetValue(page, true);
            page.SendAppearing();
        }

        static readonly PropertyInfo IsPlatformEnabledProperty = typeof(VisualElement).GetProperty(nameof(VisualElement.IsPlatformEnabled));

        public bool IsInvokeRequired => false;

        public string RuntimePlatform => Platform;

        public OSAppTheme RequestedTheme => OSAppTheme.Light;

        public void BeginInvokeOnMainThread(Action action)
        {
            action();
        }

        public Ticker CreateTicker()
        {
            return new HostTicker();
        }

        public Assembly[] GetAssemblies()
        {
            return AppDomain.CurrentDomain.GetAssemblies();
        }

        public string GetHash(string input)
        {
            return Convert.ToHexString(SHA256.HashData(Encoding.UTF8.GetBytes(input)));
        }

        public string GetMD5Hash(string input)
        {
            return Convert.ToHexString(MD5.HashData(Encoding.UTF8.GetBytes(input)));
        }

        public Color GetNamedColor(string name)
        {
            return Color.Default;
        }

        public double GetNamedSize(NamedSize size, Type targetElementType, bool useOldSizes)
        {
            switch (size)
            {
                case NamedSize.Micro: return 10;
                case NamedSize.Small:
                case NamedSize.Caption: return 12;
                case NamedSize.Medium:
                case NamedSize.Body: return 17;
                case NamedSize.Subtitle: return 20;
                case NamedSize.Large:
                case NamedSize.Header: return 22;
                case NamedSize.Title: return 28;
                default: return 14;
            }
        }

        public SizeRequest GetNativeSize(VisualElement view, double widthConstraint, double heightConstraint)
        {
            return new SizeRequest(new Size(0, 0));
        }

        public Task<Stream> GetStreamAsync(Uri uri, CancellationToken cancellationToken)
        {
            throw new NotSupportedException("The host loads no remote content.");
        }

        public IIsolatedStorageFile GetUserStoreForApplication()
        {
            throw new NotSupportedException("The host keeps no Xamarin.Forms application properties.");
        }

        public void OpenUriAction(Uri uri)
        {
            Console.WriteLine($"[open] {uri}");
        }

        public void QuitApplication()
        {
        }

        public void StartTimer(TimeSpan interval, Func<bool> callback)
        {
            Timer timer = null;
            timer = new Timer(_ =>
            {
                if (!callback())
                {
                    timer.Dispose();
                }
            }, null, interval, interval);
        }

        class HostTicker : Ticker
        {
            Timer timer;

            protected override void EnableTimer()
            {
                timer = new Timer(_ => SendSignals(), null, 16, 16);
            }

            protected override void DisableTimer()
            {
                timer?.Dispose();
                timer = null;
            }
        }

        class HostDeviceInfo : Xamarin.Forms.Internals.DeviceInfo
        {
            public override Size PixelScreenSize => new Size(1080, 1920);

            public override Size ScaledScreenSize => new Size(360, 640);

            public override double ScalingFactor => 3;
        }

        class SystemResourcesProvider : ISystemResourcesProvider
        {
            public IResourceDictionary GetSystemResources()
            {
                return new ResourceDictionary();
            }
        }
    }
}
