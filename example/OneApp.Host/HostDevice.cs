// The phone's device services for OneApp: plain stand-ins for what MAUI's Android build gives
// (main thread, device facts, preferences, secure storage, app folders, app info, network), set through
// MAUI's own SetCurrent/SetDefault points of each service. Preferences and secure storage are kept
// in JSON files under the host's app-data folder; nothing is encrypted.
using System.Reflection;
using System.Text.Json;
using Microsoft.Maui.ApplicationModel;
using Microsoft.Maui.Devices;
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
        Call(typeof(Connectivity), "SetCurrent", new Network());
        Call(typeof(Preferences), "SetDefault", new Store(Path.Combine(dataDirectory, "preferences.json")));
        Call(typeof(SecureStorage), "SetDefault", new Store(Path.Combine(dataDirectory, "secure-storage.json")));
        BleDevicesNearby.Register(Environment.GetEnvironmentVariable("ONEAPP_HOST_BLE_DEVICES"));
    }

    private static void Call(Type type, string method, params object[] arguments) =>
        type.GetMethod(method, BindingFlags.Static | BindingFlags.NonPublic)!.Invoke(null, arguments);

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
