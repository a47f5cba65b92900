// Stand-in for Android.Content of the Android host (Mono.Android): contexts and intents as plain holders.
using System;
using System.Collections.Generic;

namespace Android.Content
{
    public abstract class Context : Java.Lang.Object
    {
        public const string AccessibilityService = "accessibility";
        public const string BluetoothService = "bluetooth";
        public const string ConnectivityService = "connectivity";
        public const string LocationService = "location";
        public const string NotificationService = "notification";
        public const string WifiService = "wifi";
        public const string WindowService = "window";

        private readonly Dictionary<string, Java.Lang.Object> _services = new();
        private readonly HashSet<string> _grantedPermissions = new();
        private Android.Content.Res.Resources _resources;
        private Android.Content.PM.PackageManager _packageManager;

        /// <summary>Permissions the host has granted to the app: one set, the application context's, for all its contexts.</summary>
        public HashSet<string> GrantedPermissions => ApplicationContext == this || ApplicationContext == null ? _grantedPermissions : ApplicationContext.GrantedPermissions;

        /// <summary>Intents handed to StartActivity, in order; nothing is launched.</summary>
        public List<Intent> StartedActivities { get; } = new();

        /// <summary>Raised for each intent handed to StartActivity, so that the host can show what the app hands to the phone's other apps.</summary>
        public static event Action<Intent> ActivityStarted;

        public virtual Context ApplicationContext => Android.App.Application.Context;

        public virtual Android.Content.Res.Resources Resources => _resources ??= new Android.Content.Res.Resources();

        public virtual Android.Content.PM.PackageManager PackageManager => _packageManager ??= new Android.Content.PM.PackageManager();

        public virtual string PackageName { get; set; } = "com.bang_allavel.OneApp";

        public virtual Java.IO.File FilesDir => new Java.IO.File(AppContext.BaseDirectory);

        public virtual Java.IO.File CacheDir => new Java.IO.File(System.IO.Path.GetTempPath());

        public virtual Java.IO.File ExternalCacheDir => CacheDir;

        /// <summary>Returns the service registered under the name; the host's usual services are made on first use.</summary>
        public virtual Java.Lang.Object GetSystemService(string name)
        {
            lock (_services)
            {
                if (!_services.TryGetValue(name ?? string.Empty, out var service))
                {
                    service = name switch
                    {
                        AccessibilityService => new Android.Views.Accessibility.AccessibilityManager(),
                        BluetoothService => new Android.Bluetooth.BluetoothManager(),
                        ConnectivityService => new Android.Net.ConnectivityManager(),
                        LocationService => new Android.Locations.LocationManager(),
                        NotificationService => new Android.App.NotificationManager(),
                        WifiService => new Android.Net.Wifi.WifiManager(),
                        WindowService => new Android.Views.WindowManager(),
                        _ => null
                    };
                    if (service != null)
                    {
                        _services[name] = service;
                    }
                }

                return service;
            }
        }

        public void SetSystemService(string name, Java.Lang.Object service)
        {
            lock (_services)
            {
                _services[name] = service;
            }
        }

        public virtual void StartActivity(Intent intent)
        {
            StartedActivities.Add(intent);
            ActivityStarted?.Invoke(intent);
        }

        /// <summary>Intents of the services started and not stopped; the host runs none of them itself.</summary>
        public List<Intent> StartedServices { get; } = new();

        public virtual ComponentName StartForegroundService(Intent service)
        {
            StartedServices.Add(service);
            return new ComponentName(service.Component);
        }

        public virtual bool StopService(Intent service) => StartedServices.RemoveAll(s => s.Component == service.Component) > 0;

        public virtual void SendBroadcast(Intent intent)
        {
        }
    }

    public class ComponentName : Java.Lang.Object
    {
        public ComponentName(Type type)
        {
            ClassName = type?.FullName;
        }

        public string ClassName { get; }
    }

    public class ContextWrapper : Context
    {
    }

    [Flags]
    public enum ActivityFlags
    {
        SingleTop = 0x20000000,
        NewTask = 0x10000000,
        ClearTop = 0x04000000,
        ClearTask = 0x00008000,
        NoHistory = 0x40000000,
        MultipleTask = 0x08000000,
        NewDocument = 0x00080000,
        ClearWhenTaskReset = 0x00080000,
        GrantReadUriPermission = 0x00000001,
        ResetTaskIfNeeded = 0x00200000,
    }

    public class Intent : Java.Lang.Object
    {
        public const string ActionView = "android.intent.action.VIEW";
        public const string ActionSend = "android.intent.action.SEND";
        public const string ActionSendMultiple = "android.intent.action.SEND_MULTIPLE";
        public const string ActionSendto = "android.intent.action.SENDTO";
        public const string CategoryDefault = "android.intent.category.DEFAULT";
        public const string CategoryBrowsable = "android.intent.category.BROWSABLE";
        public const string ExtraEmail = "android.intent.extra.EMAIL";
        public const string ExtraSubject = "android.intent.extra.SUBJECT";
        public const string ExtraText = "android.intent.extra.TEXT";
        public const string ExtraStream = "android.intent.extra.STREAM";

        private readonly Dictionary<string, object> _extras = new();

        public Intent()
        {
        }

        public Intent(string action)
        {
            Action = action;
        }

        public Intent(string action, Android.Net.Uri uri)
        {
            Action = action;
            Data = uri;
        }

        public Intent(Context packageContext, Type type)
        {
            Component = type;
        }

        public string Action { get; set; }

        public Android.Net.Uri Data { get; set; }

        public string DataString => Data?.ToString();

        public Type Component { get; }

        public ActivityFlags Flags { get; set; }

        public string Type { get; private set; }

        public Intent AddFlags(ActivityFlags flags)
        {
            Flags |= flags;
            return this;
        }

        public Intent SetFlags(ActivityFlags flags)
        {
            Flags = flags;
            return this;
        }

        public Intent SetAction(string action)
        {
            Action = action;
            return this;
        }

        public Intent SetData(Android.Net.Uri data)
        {
            Data = data;
            return this;
        }

        public Intent SetType(string type)
        {
            Type = type;
            return this;
        }

        public Intent PutExtra(string name, string value) => Put(name, value);

        public Intent PutExtra(string name, string[] value) => Put(name, value);

        public Intent PutExtra(string name, bool value) => Put(name, value);

        public Intent PutExtra(string name, int value) => Put(name, value);

        public Intent PutExtra(string name, long value) => Put(name, value);

        public Intent PutExtra(string name, Android.OS.IParcelable value) => Put(name, value);

        public Intent PutParcelableArrayListExtra(string name, IList<Android.OS.IParcelable> value) => Put(name, value);

        public string GetStringExtra(string name) => _extras.TryGetValue(name, out var value) ? value as string : null;

        public bool HasExtra(string name) => _extras.ContainsKey(name);

        public static Intent CreateChooser(Intent target, string title) => new Intent("android.intent.action.CHOOSER").Put(ExtraIntentKey, target);

        private const string ExtraIntentKey = "android.intent.extra.INTENT";

        private Intent Put(string name, object value)
        {
            _extras[name] = value;
            return this;
        }

        /// <summary>As Android writes an intent, with its extras spelt out (lists item by item).</summary>
        public override string ToString()
        {
            var parts = new List<string> { "act=" + Action };
            if (Data != null) parts.Add("dat=" + Data);
            if (Type != null) parts.Add("typ=" + Type);
            if (Component != null) parts.Add("cmp=" + Component.FullName);
            foreach (var (name, value) in _extras)
            {
                parts.Add(name + "=" + (value is System.Collections.IEnumerable items and not string ? "[" + string.Join(", ", System.Linq.Enumerable.Cast<object>(items)) + "]" : value));
            }
            return "Intent { " + string.Join(" ", parts) + " }";
        }
    }

    public class ActivityNotFoundException : Java.Lang.Exception
    {
        public ActivityNotFoundException()
        {
        }

        public ActivityNotFoundException(string message) : base(message)
        {
        }
    }

    public abstract class BroadcastReceiver : Java.Lang.Object
    {
        public abstract void OnReceive(Context context, Intent intent);
    }

    [AttributeUsage(AttributeTargets.Class)]
    public sealed class BroadcastReceiverAttribute : Attribute
    {
        public bool Enabled { get; set; }
        public bool Exported { get; set; }
        public string Name { get; set; }
    }
}

namespace Android.Content.PM
{
    public enum ScreenOrientation
    {
        Unspecified = -1,
        Landscape = 0,
        Portrait = 1,
    }

    public enum LaunchMode
    {
        Multiple = 0,
        SingleTop = 1,
        SingleTask = 2,
        SingleInstance = 3,
    }

    [Flags]
    public enum ConfigChanges
    {
        Orientation = 0x80,
        ScreenLayout = 0x100,
        UiMode = 0x200,
        ScreenSize = 0x400,
        SmallestScreenSize = 0x800,
        Density = 0x1000,
    }

    [Flags]
    public enum ForegroundService
    {
        TypeDataSync = 1,
        TypeMediaPlayback = 2,
        TypeConnectedDevice = 16,
    }

    [Flags]
    public enum PackageInfoFlags : long
    {
        Activities = 1,
    }

    public enum Permission
    {
        Denied = -1,
        Granted = 0,
    }

    public class PackageInfo : Java.Lang.Object
    {
        public string PackageName { get; set; }
        public string VersionName { get; set; }
    }

    /// <summary>Knows the packages the host gives it; any other name is not installed.</summary>
    public class PackageManager : Java.Lang.Object
    {
        public Dictionary<string, PackageInfo> InstalledPackages { get; } = new();

        public PackageInfo GetPackageInfo(string packageName, Android.Content.PM.PackageInfoFlags flags) => Find(packageName);

        public PackageInfo GetPackageInfo(string packageName, PackageManager.PackageInfoFlags flags) => Find(packageName);

        private PackageInfo Find(string packageName) =>
            InstalledPackages.TryGetValue(packageName ?? string.Empty, out var info) ? info : throw new NameNotFoundException(packageName);

        public class NameNotFoundException : Java.Lang.Exception
        {
            public NameNotFoundException(string name) : base(name)
            {
            }
        }

        public sealed class PackageInfoFlags : Java.Lang.Object
        {
            private PackageInfoFlags(long value)
            {
                Value = value;
            }

            public long Value { get; }

            public static PackageInfoFlags Of(long value) => new PackageInfoFlags(value);
        }
    }
}

namespace Android.Content.Res
{
    public enum HardKeyboardHidden
    {
        Undefined = 0,
        No = 1,
        Yes = 2,
    }

    public class Configuration : Java.Lang.Object
    {
        public HardKeyboardHidden HardKeyboardHidden { get; set; } = HardKeyboardHidden.Yes;
    }

    /// <summary>Holds the resource values the host gives it; unknown names have id 0.</summary>
    public class Resources : Java.Lang.Object
    {
        private readonly Dictionary<string, int> _identifiers = new();
        private readonly Dictionary<int, int> _values = new();

        public Android.Util.DisplayMetrics DisplayMetrics { get; } = new Android.Util.DisplayMetrics();

        public Configuration Configuration { get; } = new Configuration();

        /// <summary>Gives the resource a value under a new id and returns that id.</summary>
        public int Add(string name, string defType, string defPackage, int value)
        {
            var id = 0x7f000001 + _identifiers.Count;
            _identifiers[defPackage + ":" + defType + "/" + name] = id;
            _values[id] = value;
            return id;
        }

        public int GetIdentifier(string name, string defType, string defPackage) =>
            _identifiers.TryGetValue(defPackage + ":" + defType + "/" + name, out var id) ? id : 0;

        public int GetInteger(int id) => Value(id);

        public int GetDimensionPixelSize(int id) => Value(id);

        private int Value(int id) => _values.TryGetValue(id, out var value) ? value : throw new NotFoundException("Resource ID #0x" + id.ToString("x"));

        public class NotFoundException : Java.Lang.Exception
        {
            public NotFoundException(string message) : base(message)
            {
            }
        }
    }
}
