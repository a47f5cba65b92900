using System.Diagnostics;
using System.Net.Http;
using System.Text.Json;
using System.Text.RegularExpressions;
using OneApp.Cloud;
using OneApp.Cloud.Http.Cache;
using OneApp.Core.Interfaces.Http;
using OneApp.Core.Interfaces.Providers;
using OneApp.Core.Interfaces.Storage;
using OneApp.Core.Interfaces.Services;
using OneApp.Core.Models;
using OneApp.Core.Models.Accounts;
using OneApp.Core.Models.DeviceInfo;
using OneApp.Core.Models.Http;
using DeviceInfo = OneApp.Core.Models.Product.Device.DeviceInfo;
using OneApp.Managers;
using OneApp.Services;
using Xunit;

namespace OneApp.Tests.Cloud;

/// <summary>
/// Against the cloud's stand-in on 127.0.0.1: the app signs in with e-mail and
/// password, then adds a product to the account, renames it and removes it, through its own
/// token requester, token storage and repository.
/// </summary>
public class CloudAccountProductsTests
{
    private const string TestEmail = "test.user@oneapp.test";
    private const string TestPassword = "Passw0rd!";

    [Fact]
    public async Task ASignedInAccountAddsRenamesAndRemovesAProduct()
    {
        using var cloud = StartCloud(out string baseUrl);
        var configuration = new Configuration(baseUrl);
        var files = new Storage();
        var tokens = new AccessTokenStorage(new Lazy<IStorageService>(files), new Lazy<ISecuredDataProvider>(new SecureStorage()));

        var signIn = await new OAuthTokenRequester(configuration, tokens).AuthenticateByUserNameAndPasswordAsync(TestEmail, TestPassword);
        var repository = RepositoryAt(baseUrl, tokens, files);

        Assert.Null(signIn.ErrorMessage);
        Assert.Equal(TestEmail, (await repository.GetUserAsync()).Email);
        var added = await repository.PostAccountDeviceAsOwnerAsync(new DeviceInfo { SerialNumber = "31415926", FriendlyName = "Kitchen", TypeNumber = "1644" });
        Assert.True(added.IsSuccess);
        await repository.UpdateDeviceAsync(new DeviceInfo { SerialNumber = "31415926", FriendlyName = "Living room", TypeNumber = "1644" });
        var product = Assert.Single(await repository.GetAccountDevicesAsync());
        Assert.Equal(("31415926", "Living room", DeviceRelation.Owner), (product.Serial, product.FriendlyName, product.Relation));
        Assert.True((await repository.DeleteAccountDeviceAsync("31415926", "Sold")).Data);
        Assert.Empty(await repository.GetAccountDevicesAsync());
    }

    [Fact]
    public async Task AnEmailChangeKeepsAPlusSignInTheNewAddress()
    {
        using var cloud = StartCloud(out string baseUrl);
        var configuration = new Configuration(baseUrl);
        var files = new Storage();
        var tokens = new AccessTokenStorage(new Lazy<IStorageService>(files), new Lazy<ISecuredDataProvider>(new SecureStorage()));
        await new OAuthTokenRequester(configuration, tokens).AuthenticateByUserNameAndPasswordAsync(TestEmail, TestPassword);
        var repository = RepositoryAt(baseUrl, tokens, files);

        Assert.True((await repository.ChangeAccountEmailAsync("test.user+home@oneapp.test")).IsSuccess);
        Assert.Equal("test.user+home@oneapp.test", (await repository.GetUserAsync()).UnconfirmedEmail);
    }

    [Fact]
    public async Task SavingOptionsAndMarketingPermissionsReportsWhetherTheCloudTookThem()
    {
        using var cloud = StartCloud(out string baseUrl);
        var files = new Storage();
        var tokens = new AccessTokenStorage(new Lazy<IStorageService>(files), new Lazy<ISecuredDataProvider>(new SecureStorage()));
        await new OAuthTokenRequester(new Configuration(baseUrl), tokens).AuthenticateByUserNameAndPasswordAsync(TestEmail, TestPassword);
        var unreachable = RepositoryAt("http://127.0.0.1:1", tokens, files);

        Assert.True(await RepositoryAt(baseUrl, tokens, files).UpdateAccountOptionsAsync(new AccountOptions { AnalyticsEnabled = true }));
        Assert.True(await RepositoryAt(baseUrl, tokens, files).UpdateMarketingPermissionsAsync(new() { ["surveys"] = true }));
        Assert.False(await unreachable.UpdateAccountOptionsAsync(new AccountOptions { AnalyticsEnabled = true }));
        Assert.False(await unreachable.UpdateMarketingPermissionsAsync(new() { ["surveys"] = true }));
    }

    /// <summary>The app's repository for the cloud at the address, with the signed-in tokens and the phone's files.</summary>
    private static Repository RepositoryAt(string url, AccessTokenStorage tokens, Storage files) =>
        new(new Configuration(url), new HttpRequestExecutor(new Clients()), tokens,
            new CoreDeviceInformation(PlatformType.Android, AppDeviceType.Phone, new Version(14, 0), false), null,
            new ETagCache(files), new Lazy<ITinyMessengerHub>(new TinyMessengerHub()));

    /// <summary>
    /// Runs the stand-in built beside this test (stubs/OneAppCloud/bin/&lt;configuration&gt;/&lt;framework&gt;)
    /// on a free port of 127.0.0.1; it prints its address once it listens.
    /// </summary>
    private static Cloud StartCloud(out string baseUrl)
    {
        var bin = new DirectoryInfo(AppContext.BaseDirectory.TrimEnd(Path.DirectorySeparatorChar));
        var root = bin;
        while (!Directory.Exists(Path.Combine(root.FullName, "stubs", "OneAppCloud")))
        {
            root = root.Parent!;
        }

        var dll = Path.Combine(root.FullName, "stubs", "OneAppCloud", "bin", bin.Parent!.Name, bin.Name, "OneAppCloud.dll");
        var process = Process.Start(new ProcessStartInfo("dotnet") { ArgumentList = { dll, "--urls", "http://127.0.0.1:0" }, RedirectStandardOutput = true })!;
        var cloud = new Cloud(process);
        string? line;
        while ((line = process.StandardOutput.ReadLine()) != null && !line.Contains("http://127.0.0.1:"))
        {
        }

        baseUrl = Regex.Match(line ?? "", @"http://127\.0\.0\.1:\d+").Value;
        Assert.NotEmpty(baseUrl);
        return cloud;
    }

    private sealed class Cloud(Process process) : IDisposable
    {
        public void Dispose()
        {
            process.Kill(entireProcessTree: true);
            process.Dispose();
        }
    }

    private class Configuration(string baseUrl) : ICloudConfiguration
    {
        public string ClientId => "oneapp-tests";

        public string ClientSecret => "secret";

        public string BaseUrl => baseUrl;

        public string Scopes => "openid profile offline_access";
    }

    private class Clients : IHttpClientFactory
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
