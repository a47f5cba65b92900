using System.Diagnostics;
using System.Text.Json;
using System.Text.RegularExpressions;
using Microsoft.Extensions.DependencyInjection;
using Microsoft.Maui.Dispatching;
using Microsoft.Maui.Hosting;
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
using OneApp.Host;
using Xunit;

namespace OneApp.Tests.Jobs;

/// <summary>
/// The app's services as the shared head joins them (UseSharedMauiApp, as MauiProgram.CreateMauiApp does), on the
/// host's phone (example/OneApp.Host's main thread and device services), with the cloud at its stand-in on 127.0.0.1.
/// Only what the phone gives each test is replaced: its preference and secure stores (in memory), its network and
/// its app folder, and the cloud address setting. The app keeps globals (ServiceHelper, the logger), so one join
/// runs at a time.
/// </summary>
public sealed class AppJoin : IDisposable
{
    /// <summary>The collection of the tests that join the app or set its globals: they run one after another.</summary>
    public const string Globals = "The app's globals";

    public const string TestEmail = "test.user@oneapp.test";
    public const string TestPassword = "Passw0rd!";

    private static readonly SemaphoreSlim OneAtATime = new(1, 1);
    private static readonly Lazy<HostMainThread> MainThread = new(StartPhone);

    private readonly Process _cloud;
    private readonly MauiApp _app;

    public AppJoin()
    {
        OneAtATime.Wait();
        try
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

            _ = MainThread.Value;
            var builder = MauiApp.CreateBuilder();
            builder.UseSharedMauiApp();
            // A single resolve (and the app's Lazy<T>) takes the last registration: these replace the phone's parts.
            builder.Services.AddSingleton<ICloudConfiguration>(new Configuration(baseUrl))
                .AddSingleton<IStorageService>(new Storage())
                .AddSingleton<ISecuredDataProvider>(new SecureStorage())
                .AddSingleton<INetworkPlatformAdapter>(new PhoneNetwork())
                .AddSingleton<OneApp.Utilities.IO.IFileSystem>(new Files(Directory.CreateTempSubdirectory("oneapp-").FullName));
            _app = builder.Build();
            Services = _app.Services;
        }
        catch
        {
            // A join that could not start lets the next test have its turn.
            _cloud?.Kill(entireProcessTree: true);
            OneAtATime.Release();
            throw;
        }
    }

    /// <summary>The phone, once: its main thread (pumped on a thread of its own) and MAUI's device services.</summary>
    private static HostMainThread StartPhone()
    {
        var started = new TaskCompletionSource<HostMainThread>();
        new Thread(() =>
        {
            var mainThread = new HostMainThread();
            SynchronizationContext.SetSynchronizationContext(mainThread);
            DispatcherProvider.SetCurrent(mainThread);
            HostDevice.Install(mainThread, Directory.CreateTempSubdirectory("oneapp-phone-").FullName);
            started.SetResult(mainThread);
            mainThread.RunUntilIdle(Timeout.InfiniteTimeSpan);
        }) { IsBackground = true, Name = "main" }.Start();
        return started.Task.Result;
    }

    public IServiceProvider Services { get; }

    public string BaseUrl { get; }

    public T Get<T>() => Services.GetRequiredService<T>();

    public void Dispose()
    {
        try
        {
            // The app's mDNS scan loop outlives its services; left running it holds the scans of the next test's app.
            Services.GetService<OneApp.Core.Interfaces.Networking.Bonjour.IBonjourDiscovery>()?.Stop();
            // Its product manager follows the process-wide application state; left attached it answers for a disposed app.
            OneApp.Utilities.App.ApplicationStateHandler.ApplicationStateChanged -=
                (EventHandler)Delegate.CreateDelegate(typeof(EventHandler), Services.GetRequiredService<IProductManager>(), "OnApplicationStateChanged");
            _cloud.Kill(entireProcessTree: true);
            _cloud.Dispose();
            _app.Dispose();
        }
        finally
        {
            OneAtATime.Release();
        }
    }

    private class Configuration(string baseUrl) : ICloudConfiguration
    {
        public string ClientId => "oneapp-tests";

        public string ClientSecret => "secret";

        public string BaseUrl => baseUrl;

        public string Scopes => "openid profile offline_access";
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

    /// <summary>The phone's file system, in a folder of its own: as the app's AppFileSystem, a relative path is in the app's folder
    /// (Path.Combine keeps an absolute one), a saved stream's folder is made and a missing folder lists nothing.</summary>
    private class Files(string root) : OneApp.Utilities.IO.IFileSystem
    {
        public string AppFolderPath => root;

        public string BinaryCacheFolderPath => Directory.CreateDirectory(Path.Combine(root, "binary-cache")).FullName;

        public List<string> GetAllFilesInDirectory(string directory, bool includeSubDirs = true) => !FolderExists(directory) ? [] :
            Directory.GetFiles(In(directory), "*", includeSubDirs ? SearchOption.AllDirectories : SearchOption.TopDirectoryOnly).ToList();

        public List<string> GetAllDirectoriesInDirectory(string directory, bool includeSubDirs = true) => !FolderExists(directory) ? [] :
            Directory.GetDirectories(In(directory), "*", includeSubDirs ? SearchOption.AllDirectories : SearchOption.TopDirectoryOnly).ToList();

        public void SaveStream(string fileName, Stream stream)
        {
            using var file = Create(fileName);
            stream.CopyTo(file);
        }

        public async Task SaveStreamAsync(string fileName, Stream stream)
        {
            await using var file = Create(fileName);
            await stream.CopyToAsync(file);
        }

        public Stream ReadStream(string filePath) => File.OpenRead(In(filePath));

        public byte[] ReadFileBytes(string filePath) => File.ReadAllBytes(In(filePath));

        public Task<string> ReadTextFromFileAsync(string filePath) => File.ReadAllTextAsync(In(filePath));

        public string ReadTextFromFile(string filePath) => File.ReadAllText(In(filePath));

        public bool SaveTextToFile(string filePath, string text)
        {
            File.WriteAllText(In(filePath), text);
            return true;
        }

        public void DeleteFileIfExists(string filePath) => File.Delete(In(filePath));

        public void DeleteFolderIfExists(string folderPath)
        {
            if (Directory.Exists(In(folderPath)))
            {
                Directory.Delete(In(folderPath), true);
            }
        }

        public bool FileExists(string filePath) => File.Exists(In(filePath));

        public bool FolderExists(string folderPath) => Directory.Exists(In(folderPath));

        public void MoveFolder(string sourceFolderName, string destinationFolderName) => Directory.Move(In(sourceFolderName), In(destinationFolderName));

        private string In(string path) => Path.Combine(root, path);

        private FileStream Create(string fileName)
        {
            Directory.CreateDirectory(Path.GetDirectoryName(In(fileName))!);
            return File.Create(In(fileName));
        }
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
