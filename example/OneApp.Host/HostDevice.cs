// The phone's device services for OneApp: plain stand-ins for what MAUI's Android build gives
// (main thread, device facts, preferences, secure storage, app folders, app info, network), set through
// MAUI's own SetCurrent/SetDefault points of each service. Preferences and secure storage are kept
// in JSON files under the host's app-data folder; nothing is encrypted. Around the app, the phone's
// launcher starts its main activity, its user allows what it asks, and its other apps (browser, mail,
// dialer, share sheet, sign-in browser) take what the app hands them and print it on the host's output; it plays
// Firebase's part too: the push messages ONEAPP_HOST_PUSH names reach the app, and its user taps what it shows.
using System.Globalization;
using System.Reflection;
using System.Text.Json;
using Microsoft.Maui.ApplicationModel;
using Microsoft.Maui.ApplicationModel.Communication;
using Microsoft.Maui.ApplicationModel.DataTransfer;
using Microsoft.Maui.Authentication;
using Microsoft.Maui.Devices;
using Microsoft.Maui.Devices.Sensors;
using Microsoft.Maui.Networking;
using Microsoft.Maui.Storage;

namespace OneApp.Host;

public static class HostDevice
{
    public static void Install(HostMainThread mainThread, string dataDirectory)
    {
        Directory.CreateDirectory(dataDirectory);
        Call(typeof(MainThread), "SetCustomImplementation", (Func<bool>)(() => mainThread.IsMainThread), (Action<Action>)(action => mainThread.Post(_ => action(), null)));
        Call(typeof(DeviceInfo), "SetCurrent", new Device());
        Call(typeof(AppInfo), "SetCurrent", new App());
        Call(typeof(FileSystem), "SetCurrent", new Folders(dataDirectory));
        InstallPhone(mainThread);
        Call(typeof(Connectivity), "SetCurrent", new Network());
        Call(typeof(Preferences), "SetDefault", new Store(Path.Combine(dataDirectory, "preferences.json")));
        Call(typeof(SecureStorage), "SetDefault", new Store(Path.Combine(dataDirectory, "secure-storage.json")));
        BleDevicesNearby.Register(Environment.GetEnvironmentVariable("ONEAPP_HOST_BLE_DEVICES"));
        PushMessages.Install(mainThread, dataDirectory);
    }

    /// <summary>The phone's location setting (its location service).</summary>
    private static global::Android.Locations.LocationManager PhoneLocation =>
        (global::Android.Locations.LocationManager)global::Android.App.Application.Context.GetSystemService(global::Android.Content.Context.LocationService);

    private static void SwitchLocationOn(bool asked)
    {
        if (asked)
        {
            PhoneLocation.IsLocationEnabled = true;
            Console.WriteLine("location settings: the user switched location on");
        }
    }

    private static void Call(Type type, string method, params object[] arguments) =>
        type.GetMethod(method, BindingFlags.Static | BindingFlags.NonPublic)!.Invoke(null, arguments);

    /// <summary>The phone around the app. Its locale is ONEAPP_HOST_LOCALE (a culture name such as da-DK; default:
    /// the host's culture, en-US where that names no country), the device's language and country the app reads;
    /// its position ONEAPP_HOST_LOCATION ("lat,lon"; unset: no fix, and the phone's location setting is off).</summary>
    private static void InstallPhone(HostMainThread mainThread)
    {
        // As Android does once the application is created: the launcher starts the app's main activity.
        mainThread.Post(_ => Launch(), null);
        var region = Environment.GetEnvironmentVariable("ONEAPP_HOST_LOCALE") is { Length: > 0 } name ? name
            : CultureInfo.CurrentCulture.Name.Contains('-') ? CultureInfo.CurrentCulture.Name : "en-US";
        global::Java.Util.Locale.SetDefault(new global::Java.Util.Locale(region.Split('-')[0], region.Split('-')[^1]));
        var apps = new OtherApps();
        Call(typeof(Browser), "SetDefault", apps);
        Call(typeof(Launcher), "SetDefault", apps);
        Call(typeof(Email), "SetDefault", apps);
        Call(typeof(PhoneDialer), "SetDefault", apps);
        Call(typeof(Share), "SetDefault", apps);
        Call(typeof(WebAuthenticator), "SetDefault", new SignInBrowser());
        Call(typeof(Geolocation), "SetDefault", new Gps(Environment.GetEnvironmentVariable("ONEAPP_HOST_LOCATION")));
        global::Android.Content.Context.ActivityStarted += intent => Console.WriteLine($"other app started: {intent}");
        // The location settings the app opens (its "location is off" prompt's answer): the phone's user switches location on.
        global::Android.Content.Context.ActivityStarted += intent => SwitchLocationOn(intent.Action == global::Android.Provider.Settings.ActionLocationSourceSettings);
        global::Android.App.Activity.PermissionsRequested += (activity, requestCode, permissions) => mainThread.Post(_ => Allow(activity, requestCode, permissions), null);
    }

    /// <summary>The launcher's tap: Android creates the app's main activity, which shows the application's window.</summary>
    private static void Launch()
    {
        if (Microsoft.Maui.IPlatformApplication.Current != null)
        {
            PhoneLocation.IsLocationEnabled = Geolocation.Default.IsEnabled;
            new OneApp.Platforms.Android.MainActivity().PerformCreate(null);
        }
    }

    /// <summary>The phone's user allows each permission the app asks for.</summary>
    private static void Allow(global::Android.App.Activity activity, int requestCode, string[] permissions)
    {
        Console.WriteLine($"permissions allowed: {string.Join(", ", permissions)}");
        activity.GrantedPermissions.UnionWith(permissions);
        activity.OnRequestPermissionsResult(requestCode, permissions, permissions.Select(_ => global::Android.Content.PM.Permission.Granted).ToArray());
    }

    /// <summary>The phone's other apps: browser, launcher (apps for web, mail, phone and store links), mail, dialer,
    /// share sheet. Each prints what the app hands it.</summary>
    private sealed class OtherApps : IBrowser, ILauncher, IEmail, IPhoneDialer, IShare
    {
        private static readonly string[] Schemes = ["http", "https", "mailto", "tel", "market"];

        private static Task<bool> Show(string app, string what)
        {
            Console.WriteLine($"{app}: {what}");
            return Task.FromResult(true);
        }

        public Task<bool> OpenAsync(Uri uri, BrowserLaunchOptions options) => Show("browser", uri.ToString());

        public Task<bool> CanOpenAsync(Uri uri) => Task.FromResult(Schemes.Contains(uri.Scheme));

        public Task<bool> OpenAsync(Uri uri) => Show("launcher", uri.ToString());

        public Task<bool> OpenAsync(OpenFileRequest request) => Show("launcher", $"file {request.File?.FullPath}");

        public Task<bool> TryOpenAsync(Uri uri) => Schemes.Contains(uri.Scheme) ? OpenAsync(uri) : Task.FromResult(false);

        public bool IsComposeSupported => true;

        public Task ComposeAsync(EmailMessage? message) => Show("mail",
            $"to {string.Join(", ", message?.To ?? [])}, subject \"{message?.Subject}\", body \"{message?.Body}\", attachments: {string.Join(", ", message?.Attachments?.Select(a => a.FileName) ?? [])}");

        public bool IsSupported => true;

        public void Open(string number) => Show("dialer", number);

        public Task RequestAsync(ShareTextRequest request) => Show("share", $"\"{request.Title}\" {request.Text} {request.Uri}".TrimEnd());

        public Task RequestAsync(ShareFileRequest request) => Show("share", $"\"{request.Title}\" file {request.File?.FileName}");

        public Task RequestAsync(ShareMultipleFilesRequest request) => Show("share", $"\"{request.Title}\" files {string.Join(", ", request.Files?.Select(f => f.FileName) ?? [])}");
    }

    /// <summary>The browser the app signs in through: it requests the URL it is given, following the server's
    /// web redirects, and returns the query and fragment of the redirect back to the app's callback scheme. When a
    /// page asks for credentials (HTTP basic authentication), the phone's user answers with ONEAPP_HOST_SIGNIN
    /// ("e-mail:password"; unset: none).</summary>
    private sealed class SignInBrowser : IWebAuthenticator
    {
        private static readonly HttpClient Browser = new(new HttpClientHandler
        {
            AllowAutoRedirect = false,
            Credentials = Environment.GetEnvironmentVariable("ONEAPP_HOST_SIGNIN")?.Split(':', 2) is [var user, var password] ? new System.Net.NetworkCredential(user, password) : null,
        });

        public Task<WebAuthenticatorResult> AuthenticateAsync(WebAuthenticatorOptions options) => AuthenticateAsync(options, CancellationToken.None);

        public async Task<WebAuthenticatorResult> AuthenticateAsync(WebAuthenticatorOptions options, CancellationToken cancellationToken)
        {
            // A redirect to a scheme other than http(s) is not followed: it ends the browser's requests (followed
            // here, as the handler's own redirects fail on a Location with another scheme).
            var url = options.Url;
            HttpResponseMessage response;
            while ((response = await Browser.GetAsync(url, cancellationToken)).Headers.Location is { } next
                && new Uri(url, next) is { Scheme: "http" or "https" } web)
            {
                response.Dispose();
                url = web;
            }
            using var _ = response;
            var location = response.Headers.Location;
            Console.WriteLine($"sign-in browser: {options.Url} -> {(location?.ToString() ?? $"{(int)response.StatusCode} {response.ReasonPhrase}")}");
            return location is { IsAbsoluteUri: true } && location.Scheme == options.CallbackUrl?.Scheme
                ? new WebAuthenticatorResult(location)
                : throw new TaskCanceledException("The sign-in did not return to the app.");
        }
    }

    /// <summary>The phone's position: the fixed reading the host is given, else no fix.</summary>
    private sealed class Gps : IGeolocation
    {
        private readonly Location? _reading;

        public Gps(string? reading) => _reading = reading?.Split(',') is [var latitude, var longitude]
            ? new Location(double.Parse(latitude, CultureInfo.InvariantCulture), double.Parse(longitude, CultureInfo.InvariantCulture), DateTimeOffset.Now)
            : null;

        public bool IsListeningForeground => false;
        public bool IsEnabled => _reading != null;
        public event EventHandler<GeolocationLocationChangedEventArgs>? LocationChanged { add { } remove { } }
        public event EventHandler<GeolocationListeningFailedEventArgs>? ListeningFailed { add { } remove { } }
        public Task<Location?> GetLastKnownLocationAsync() => Task.FromResult(_reading);
        public Task<Location?> GetLocationAsync(GeolocationRequest request, CancellationToken cancelToken) => Task.FromResult(_reading);
        public Task<bool> StartListeningForegroundAsync(GeolocationListeningRequest request) => Task.FromResult(false);
        public void StopListeningForeground() { }
    }

    /// <summary>An Android phone.</summary>
    private sealed class Device : IDeviceInfo
    {
        public string Model => "Host";
        public string Manufacturer => "OneApp.Host";
        public string Name => Environment.MachineName;
        public string VersionString => "14";
        public Version Version => new(14, 0);
        public DevicePlatform Platform => DevicePlatform.Android;
        public DeviceIdiom Idiom => DeviceIdiom.Phone;
        public DeviceType DeviceType => DeviceType.Virtual;
    }

    /// <summary>On Wi-Fi with internet, and stays so.</summary>
    private sealed class Network : IConnectivity
    {
        public IEnumerable<ConnectionProfile> ConnectionProfiles => new[] { ConnectionProfile.WiFi };
        public NetworkAccess NetworkAccess => NetworkAccess.Internet;
        public event EventHandler<ConnectivityChangedEventArgs>? ConnectivityChanged { add { } remove { } }
    }

    /// <summary>The app's package facts, taken from the head's assembly.</summary>
    private sealed class App : IAppInfo
    {
        private static readonly AssemblyName Head = typeof(OneApp.Droid.MauiProgram).Assembly.GetName();

        public string PackageName => Head.Name!;
        public string Name => Head.Name!;
        public string VersionString => Version.ToString();
        public Version Version => Head.Version!;
        public string BuildString => Version.Revision.ToString();
        public void ShowSettingsUI() { }
        public AppTheme RequestedTheme => AppTheme.Light;
        public AppPackagingModel PackagingModel => AppPackagingModel.Packaged;
        public LayoutDirection RequestedLayoutDirection => LayoutDirection.LeftToRight;
    }

    /// <summary>The app's folders under the host's app-data folder; its package files from the output folder.</summary>
    private sealed class Folders : IFileSystem
    {
        private readonly string _dataDirectory;

        public Folders(string dataDirectory) => _dataDirectory = dataDirectory;

        public string CacheDirectory => Directory.CreateDirectory(Path.Combine(_dataDirectory, "cache")).FullName;
        public string AppDataDirectory => Directory.CreateDirectory(Path.Combine(_dataDirectory, "files")).FullName;
        public Task<Stream> OpenAppPackageFileAsync(string filename) => Task.FromResult<Stream>(File.OpenRead(Path.Combine(AppContext.BaseDirectory, filename)));
        public Task<bool> AppPackageFileExistsAsync(string filename) => Task.FromResult(File.Exists(Path.Combine(AppContext.BaseDirectory, filename)));
    }

    /// <summary>Keys and values kept in a JSON file, one set per shared name.</summary>
    private sealed class Store : IPreferences, ISecureStorage
    {
        private readonly string _path;
        private readonly Dictionary<string, Dictionary<string, JsonElement>> _sets;

        public Store(string path)
        {
            _path = path;
            _sets = File.Exists(path) ? JsonSerializer.Deserialize<Dictionary<string, Dictionary<string, JsonElement>>>(File.ReadAllText(path))! : new();
        }

        private Dictionary<string, JsonElement> Set(string? sharedName)
        {
            lock (_sets)
            {
                return _sets.TryGetValue(sharedName ?? "", out var set) ? set : _sets[sharedName ?? ""] = new();
            }
        }

        private void Save()
        {
            lock (_sets)
            {
                File.WriteAllText(_path, JsonSerializer.Serialize(_sets));
            }
        }

        public bool ContainsKey(string key, string? sharedName = null) => Set(sharedName).ContainsKey(key);

        public void Remove(string key, string? sharedName = null)
        {
            Set(sharedName).Remove(key);
            Save();
        }

        public void Clear(string? sharedName = null)
        {
            Set(sharedName).Clear();
            Save();
        }

        public void Set<T>(string key, T value, string? sharedName = null)
        {
            Set(sharedName)[key] = JsonSerializer.SerializeToElement(value);
            Save();
        }

        public T Get<T>(string key, T defaultValue, string? sharedName = null) =>
            Set(sharedName).TryGetValue(key, out var value) ? value.Deserialize<T>()! : defaultValue;

        public Task<string?> GetAsync(string key) => Task.FromResult(Get<string?>(key, null));

        public Task SetAsync(string key, string value)
        {
            Set(key, value);
            return Task.CompletedTask;
        }

        bool ISecureStorage.Remove(string key)
        {
            var removed = Set(null).Remove(key);
            Save();
            return removed;
        }

        public void RemoveAll() => Clear();
    }
}

/// <summary>
/// The air around the phone: ONEAPP_HOST_BLE_DEVICES names the BLE device stand-ins nearby, entries
/// split by ';', each an assembly path and its arguments split by spaces. Each assembly's public
/// static Register(string[]) runs before the app starts and registers its peripherals with the
/// phone's radio (Plugin.BLE.Peripherals.PeripheralRegistry).
/// </summary>
public static class BleDevicesNearby
{
    public static void Register(string? setting)
    {
        foreach (var entry in (setting ?? "").Split(';', StringSplitOptions.RemoveEmptyEntries | StringSplitOptions.TrimEntries))
        {
            var words = entry.Split(' ', StringSplitOptions.RemoveEmptyEntries);
            var register = Assembly.LoadFrom(Path.GetFullPath(words[0])).GetExportedTypes()
                .Select(type => type.GetMethod("Register", BindingFlags.Public | BindingFlags.Static, [typeof(string[])]))
                .FirstOrDefault(method => method != null) ?? throw new MissingMethodException(words[0], "Register(string[])");
            register.Invoke(null, [words[1..]]);
        }
    }
}

/// <summary>
/// Firebase's servers, played by the phone: the install's push token (made once, kept in the app-data folder)
/// and the messages ONEAPP_HOST_PUSH names (a JSON array of the messages' data: title, body, action and
/// parameters, a JSON array of strings), handed to the app one every ten seconds once it has registered. The
/// notification the app shows for a message is printed, and the phone's user taps it: its pending intent goes
/// to the running main activity as its new intent.
/// </summary>
public static class PushMessages
{
    public static void Install(HostMainThread mainThread, string dataDirectory)
    {
        var token = Path.Combine(dataDirectory, "push-token");
        if (!File.Exists(token))
        {
            File.WriteAllText(token, Guid.NewGuid().ToString("N"));
        }
        Plugin.FirebasePushNotifications.FirebasePushNotificationManager.DeviceToken = File.ReadAllText(token);
        var messages = JsonSerializer.Deserialize<List<Dictionary<string, JsonElement>>>(Environment.GetEnvironmentVariable("ONEAPP_HOST_PUSH") ?? "[]")!;
        // Each message arrives once: on the app's first registration, not again when it registers anew (a new sign-in).
        Action? first = null;
        first = () =>
        {
            Plugin.FirebasePushNotifications.FirebasePushNotificationManager.Registered -= first;
            Task.Run(async () =>
            {
                foreach (var message in messages)
                {
                    await Task.Delay(10_000);
                    Deliver(mainThread, message.ToDictionary(m => m.Key, m => (object)(m.Value.ValueKind == JsonValueKind.String ? m.Value.GetString()! : m.Value.GetRawText())));
                }
            });
        };
        Plugin.FirebasePushNotifications.FirebasePushNotificationManager.Registered += first;
    }

    private static void Deliver(HostMainThread mainThread, Dictionary<string, object> data)
    {
        global::Android.App.Notification? shown = null;
        void Show(int id, global::Android.App.Notification notification) => shown = notification;
        global::Android.App.NotificationManager.Notified += Show;
        Plugin.FirebasePushNotifications.FirebasePushNotificationManager.Deliver(data);
        global::Android.App.NotificationManager.Notified -= Show;
        Console.WriteLine($"push: {JsonSerializer.Serialize(data)} -> {(shown == null ? "no notification" : $"notification: \"{shown.Title}\" {shown.Text}")}");
        if (shown?.ContentIntent is { } tap)
        {
            mainThread.Post(_ =>
            {
                Console.WriteLine($"notification tapped: {tap.Intent}");
                Microsoft.Maui.ApplicationModel.Platform.CurrentActivity.PerformNewIntent(tap.Intent);
            }, null);
        }
    }
}
