using System.Diagnostics;
using System.Text.Json;
using System.Text.RegularExpressions;
using Microsoft.Extensions.DependencyInjection;
using OneApp.Application.Interfaces.Caches;
using OneApp.Application.Interfaces.Services;
using OneApp.Application.Services;
using OneApp.Cloud;
using OneApp.Cloud.Http.Cache;
using OneApp.Core.Interfaces;
using OneApp.Core.Interfaces.Http;
using OneApp.Core.Interfaces.Managers;
using OneApp.Core.Interfaces.Services;
using OneApp.Core.Models;
using OneApp.Core.Models.Accounts;
using OneApp.Core.Models.DeviceInfo;
using OneApp.Core.Models.Http;
using OneApp.Core.Models.Location;
using OneApp.Core.Models.Networking;
using OneApp.Managers;
using OneApp.Managers.Data.Cache;
using OneApp.Managers.Notification;
using OneApp.Services;
using OneApp.Utilities;
using OneApp.Core.Interfaces.Providers;
using OneApp.Core.Interfaces.Storage;
using OneApp.Interfaces;
using OneApp.SharedPlatforms.Interfaces.Permissions;
using OneApp.Sources.Radio.Clients;
using Xunit;

namespace OneApp.Tests.Jobs;

/// <summary>
/// The app's services as the shared head (UseSharedMauiApp) joins them, with the cloud at its stand-in on 127.0.0.1 and
/// the phone's preference and secure stores kept in memory (the only registrations replaced).
/// </summary>
public sealed class AppJoin : IDisposable
{
    public const string TestEmail = "test.user@oneapp.test";
    public const string TestPassword = "Passw0rd!";

    private readonly Process _cloud;

    public AppJoin()
    {
        var bin = new DirectoryInfo(AppContext.BaseDirectory.TrimEnd(Path.DirectorySeparatorChar));
        var root = bin;
        while (!Directory.Exists(Path.Combine(root.FullName, "stubs", "OneAppCloud")))
        {
            root = root.Parent!;
        }

        var dll = Path.Combine(root.FullName, "stubs", "OneAppCloud", "bin", bin.Parent!.Name, bin.Name, "OneAppCloud.dll");
        _cloud = Process.Start(new ProcessStartInfo("dotnet") { ArgumentList = { dll, "--urls", "http://127.0.0.1:0" }, RedirectStandardOutput = true })!;
        string? line;
        while ((line = _cloud.StandardOutput.ReadLine()) != null && !line.Contains("http://127.0.0.1:"))
        {
        }

        var baseUrl = BaseUrl = Regex.Match(line ?? "", @"http://127\.0\.0\.1:\d+").Value;
        Assert.NotEmpty(baseUrl);

        // The registrations of ServiceSetup.cs (still pending) that the jobs below go through, with
        // the same implementations; the phone's stores and network adapter are the test's.
        var services = new ServiceCollection();
        Add<ICloudConfiguration>(services, new Configuration(baseUrl));
        Add<IStorageService>(services, new Storage());
        Add<ISecuredDataProvider>(services, new SecureStorage());
        Add<INetworkPlatformAdapter>(services, new PhoneNetwork());
        Add<OneApp.Core.Interfaces.Http.IHttpClientFactory>(services, new Clients());
        Add<CoreDeviceInformation>(services, new CoreDeviceInformation(PlatformType.Android, AppDeviceType.Phone, new Version(14, 0), false));
        Add<IAppConfiguration>(services, OneApp.Configuration.AppConfigurations.GetConfiguration());
        Add<IHttpRequestExecutor, HttpRequestExecutor>(services);
        Add<IAccessTokenStorage, AccessTokenStorage>(services);
        Add<IOAuthTokenRequester, OAuthTokenRequester>(services);
        Add<IETagCache, ETagCache>(services);
        Add<IRepository, Repository>(services);
        Add<IDeviceInfoProvider>(services, new Phone());
        Add<ILanguageProvider, OneApp.Platforms.Android.Utilities.LanguageProvider>(services);
        Add<ITinyMessengerHub, TinyMessengerHub>(services);
        Add<ISystemClock, SystemClock>(services);
        Add<IApplicationEvents, ApplicationEvents>(services);
        Add<ISessionStorage, SessionStorage>(services);
        Add<IPushNotificationClient, PushNotificationClient>(services);
        Add<ICache<Account>, AccountCache>(services);
        Add<IAuthenticationManager, AuthenticationManager>(services);
        Add<INotificationManager, NotificationManager>(services);
        Add<INetworkService, NetworkService>(services);
        Add<IAppServices, AppServices>(services);
        Add<IAppManagers, AppManagers>(services);
        Add<ICollectionCache<LocationItem>, LocationCache>(services);
        Add<IDeviceLocationManager, DeviceLocationManager>(services);
        Add<IFeatureFlagManager, FeatureFlagManager>(services);
        Add<IDeviceService, DeviceService>(services);
        Add<IPermissionManager, OneApp.Application.Managers.Permissions.PermissionManager>(services);
        Add<IDealerManager, DealerManager>(services);
        Add<ISupportGateway, OneApp.Managers.Data.SupportGateway>(services);
        Add<IAllowRemoteDiagnosticsManager, AllowRemoteDiagnosticsManager>(services);
        Add<INetRadioClient, OneApp.Application.Services.Radio.NetRadioClient>(services);
        Add<OneApp.Utilities.IO.IFileSystem>(services, new Files(Directory.CreateTempSubdirectory("oneapp-").FullName));
        Add<IAppContentClient, AppContentClient>(services);
        // Internal to the app: joined by name.
        services.AddSingleton(typeof(OneApp.Interfaces.ISheetManager), typeof(DealerManager).Assembly.GetType("OneApp.Managers.SheetManager")!);
        services.AddSingleton(typeof(IAppLogsProvider), typeof(DealerManager).Assembly.GetType("OneApp.Managers.AppLogsProvider")!);
        // A Lazy of a service not joined here fails only if the job reaches for it.
        services.AddTransient(typeof(Lazy<>), typeof(Joined<>));
        Services = services.BuildServiceProvider();
    }

    public IServiceProvider Services { get; }

    public string BaseUrl { get; }

    public T Get<T>() => Services.GetRequiredService<T>();

    /// <summary>As ServiceSetup's AddSingletonTogetherWithLazy: the service and a Lazy of it.</summary>
    private static void Add<TService, TImplementation>(IServiceCollection services)
        where TService : class
        where TImplementation : class, TService =>
        services.AddSingleton<TService, TImplementation>().AddSingleton(p => new Lazy<TService>(() => p.GetService<TService>()));

    private static void Add<TService>(IServiceCollection services, TService instance)
        where TService : class =>
        services.AddSingleton(instance).AddSingleton(p => new Lazy<TService>(() => p.GetService<TService>()));

    public void Dispose()
    {
        _cloud.Kill(entireProcessTree: true);
        _cloud.Dispose();
    }

    private class Configuration(string baseUrl) : ICloudConfiguration
    {
        public string ClientId => "oneapp-tests";

        public string ClientSecret => "secret";

        public string BaseUrl => baseUrl;

        public string Scopes => "openid profile offline_access";
    }

    private sealed class Joined<T>(IServiceProvider services) : Lazy<T>(() => services.GetRequiredService<T>())
        where T : notnull;

    /// <summary>The phone's and app's details, which the app reads from the platform.</summary>
    private class Phone : IDeviceInfoProvider
    {
        public string VersionNumber => "1.0.0";

        public string BuildVersionNumber => "1";

        public string Release => "Dev";

        public string DeviceId => "phone-1";

        public string AppTypeNumber => "oneapp";

        public string OS => "Android";

        public string OSVersion => "14";

        public string Manufacturer => "Phone maker";

        public string Model => "Phone";

        public string Name => "phone";

        public Version Version => new(1, 0, 0);

        public AppEnvironment Environment => AppEnvironment.Develop;

        public string GetDeviceInfoAsString() => $"{Manufacturer} {Model} {OS} {OSVersion}";
    }

    /// <summary>The phone on a Wi-Fi network with internet.</summary>
    private class PhoneNetwork : INetworkPlatformAdapter
    {
        public event EventHandler ConnectivityChanged { add { } remove { } }

        public event EventHandler ConnectionInterfaceChanged { add { } remove { } }

        public WifiNetworkInfo NetworkInfo { get; } = new("Home", "02:00:00:00:00:01");

        public bool IsConnected => true;

        public bool IsOnWifi => true;

        public bool IsOnCelluar => false;

        public bool CanEvaluateConnectivity => true;

        public string WifiIpAddress => "127.0.0.1";

        public string WifiNetmask => "255.0.0.0";

        public string WifiBroadcastAddress => "127.255.255.255";

        public string WifiDhcpServerIp => "127.0.0.1";

        public string WifiGateway => "127.0.0.1";

        public Task<bool> FindAndConnectToWifiAsync(string ssid, string password, int maxRetries = 30) => Task.FromResult(false);

        public Task<bool> FindAndConnectToHotspotAsync(string[] hotspotNames, int maxRetries = 30) => Task.FromResult(false);

        public bool DisconnectCurrentWifi() => false;
    }

    /// <summary>The phone's file system, in a folder of its own.</summary>
    private class Files(string root) : OneApp.Utilities.IO.IFileSystem
    {
        public string AppFolderPath => root;

        public string BinaryCacheFolderPath => Directory.CreateDirectory(Path.Combine(root, "binary-cache")).FullName;

        public List<string> GetAllFilesInDirectory(string directory, bool includeSubDirs = true) =>
            Directory.GetFiles(directory, "*", includeSubDirs ? SearchOption.AllDirectories : SearchOption.TopDirectoryOnly).ToList();

        public List<string> GetAllDirectoriesInDirectory(string directory, bool includeSubDirs = true) =>
            Directory.GetDirectories(directory, "*", includeSubDirs ? SearchOption.AllDirectories : SearchOption.TopDirectoryOnly).ToList();

        public void SaveStream(string fileName, Stream stream)
        {
            using var file = File.Create(fileName);
            stream.CopyTo(file);
        }

        public async Task SaveStreamAsync(string fileName, Stream stream)
        {
            await using var file = File.Create(fileName);
            await stream.CopyToAsync(file);
        }

        public Stream ReadStream(string filePath) => File.OpenRead(filePath);

        public byte[] ReadFileBytes(string filePath) => File.ReadAllBytes(filePath);

        public Task<string> ReadTextFromFileAsync(string filePath) => File.ReadAllTextAsync(filePath);

        public string ReadTextFromFile(string filePath) => File.ReadAllText(filePath);

        public bool SaveTextToFile(string filePath, string text)
        {
            File.WriteAllText(filePath, text);
            return true;
        }

        public void DeleteFileIfExists(string filePath) => File.Delete(filePath);

        public void DeleteFolderIfExists(string folderPath)
        {
            if (Directory.Exists(folderPath))
            {
                Directory.Delete(folderPath, true);
            }
        }

        public bool FileExists(string filePath) => File.Exists(filePath);

        public bool FolderExists(string folderPath) => Directory.Exists(folderPath);

        public void MoveFolder(string sourceFolderName, string destinationFolderName) => Directory.Move(sourceFolderName, destinationFolderName);
    }

    private class Clients : OneApp.Core.Interfaces.Http.IHttpClientFactory
    {
        private readonly HttpClient _client = new();

        public HttpClient GetHttpClient(bool prefersWifi, TimeSpan timeout, bool closeConnection = false) => _client;
    }

    private class SecureStorage : ISecuredDataProvider
    {
        private readonly Dictionary<string, string> _values = new();

        public void Save<T>(string key, T data) => _values[key] = JsonSerializer.Serialize(data);

        public void Delete(string key) => _values.Remove(key);

        public T Load<T>(string key) => _values.TryGetValue(key, out var json) ? JsonSerializer.Deserialize<T>(json) : default;
    }

    private class Storage : IStorageService
    {
        private readonly Dictionary<string, string> _values = new();

        public void SavePreference<T>(string key, T value) => _values[key] = JsonSerializer.Serialize(value);

        public T LoadPreference<T>(string key, T defaultValue = default) =>
            _values.TryGetValue(key, out var json) ? JsonSerializer.Deserialize<T>(json) : defaultValue;

        public bool DeletePreference(string key) => _values.Remove(key);

        public void SaveInFile<T>(string fileName, T value) => SavePreference(fileName, value);

        public T LoadFromFile<T>(string fileName) where T : class => LoadPreference<T>(fileName);

        public bool DeleteFile(string fileName) => DeletePreference(fileName);

        public T LoadAndDeserializePreference<T>(string key, T defaultValue = default) => LoadPreference(key, defaultValue);

        public void SerializeAndSavePreference<T>(string key, T value) => SavePreference(key, value);
    }
}
