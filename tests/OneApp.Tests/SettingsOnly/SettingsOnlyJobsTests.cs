using OneApp.Application.Factories;
using OneApp.Application.Interfaces;
using OneApp.Core.Interfaces;
using OneApp.Core.Interfaces.Product;
using OneApp.Core.Interfaces.Managers;
using OneApp.Core.Interfaces.Services;
using OneApp.Core.Models.Product;
using OneApp.SettingsOnly.Models;
using OneApp.Tests.Jobs;
using OneApp.Tests.Zenith;
using Xunit;
using IHttpClientFactory = OneApp.Core.Interfaces.Http.IHttpClientFactory;

namespace OneApp.Tests.SettingsOnly;

/// <summary>
/// A legacy product's jobs through its web pages, each against the stand-in stubs/SettingsOnlyProduct
/// run as its own process on its own 127.0.0.3x.
/// </summary>
[Collection(AppJoin.Globals)]
public class SettingsOnlyJobsTests
{
    [Fact]
    public async Task SetupReadsTheProductAndGivesItTheChosenNetworkFromTheOnesItSees()
    {
        using var legacy = new StandInProcess("SettingsOnlyProduct", "--ip", "127.0.0.31", "--serial", "33000031");
        using var app = new AppJoin();
        var info = new ProductInfo { IpAddress = "127.0.0.31", TypeNumber = "1820" };
        var api = new SettingsOnlyProductApi(info, app.Get<IHttpClientFactory>());
        var wifi = app.Get<IWirelessNetworkSetupManager>();

        Assert.Equal("1820.1200298.33000031@products.vendor.example", (await api.GetProductInfoAsync()).GetJabberId().ToString());
        var home = Assert.Single(await wifi.GetWirelessNetworksAsync(info), n => n.Ssid == "OneApp-Home");
        Assert.True(await wifi.ConfigureWiFiNetworkAsync(info, home, "home & garden"));

        Assert.Equal(["OneApp-Home"], await api.GetWifiProfilesListAsync());
    }

    [Fact]
    public async Task RenamingOnItsSettingsPageRenamesTheProduct()
    {
        using var legacy = new StandInProcess("SettingsOnlyProduct", "--ip", "127.0.0.32", "--serial", "33000032");
        using var app = new AppJoin();
        var product = await LegacyAsync(app, "127.0.0.32", "33000032");

        Assert.True(await product.DeviceInfo.SetFriendlyNameAsync("Kitchen"));

        Assert.Equal("Kitchen", product.FriendlyName);
        Assert.Contains("<title>Kitchen</title>", await new HttpClient().GetStringAsync("http://127.0.0.32/"));
    }

    [Fact]
    public async Task ItsSoftwarePageShowsTheVersionItRunsAndNoUpdate()
    {
        using var legacy = new StandInProcess("SettingsOnlyProduct", "--ip", "127.0.0.33", "--serial", "33000033", "--version", "3.4.0");
        using var app = new AppJoin();
        var product = await LegacyAsync(app, "127.0.0.33", "33000033");

        var update = await product.SoftwareUpdate.GetNewFullSoftwareUpdateInfoIfAnyAsync();

        Assert.Equal(new Version(3, 4, 0), update.CurrentVersion);
        Assert.Null(update.NewVersion);
    }

    [Fact]
    public async Task ThePingReachesTheProductOnItsPagesPortWhateverItsHttpPort()
    {
        using var legacy = new StandInProcess("SettingsOnlyProduct", "--ip", "127.0.0.34", "--serial", "33000034");
        using var app = new AppJoin();
        var connected = new TaskCompletionSource<bool>();
        var ping = new SettingsOnlyProductPing(new ProductInfo { IpAddress = "127.0.0.34" }, app.Get<INetworkService>(), app.Get<IHttpClientFactory>());
        ping.ConnectivityChanged += (_, e) => connected.TrySetResult(e.IsConnected);

        ping.StartListening();

        Assert.True(await connected.Task.WaitAsync(TimeSpan.FromSeconds(10)));
        ping.StopListening();
        Assert.Contains("HEAD /", legacy.Calls);
    }

    [Fact]
    public async Task ItsFeatureCapabilitiesComeFromItsProductType()
    {
        using var app = new AppJoin();
        var product = await LegacyAsync(app, "127.0.0.35", "33000035");
        var type = product.ProductType!.Capabilities;

        Assert.Equal((!type.TypeCapabilities.IsEssenceMarkOne, type.BnrCapabilities.SupportsStandby, type.DranoLorCapabilities.SupportsTuneIn),
            (product.FeatureCapabilities.SupportsMultiRoom, product.FeatureCapabilities.SupportsStandby, product.FeatureCapabilities.SupportsTuneIn));
    }

    /// <summary>The product the app's ProductFactory makes for a legacy A9 on the account (signed in, with the cloud's types).</summary>
    private static async Task<SettingsOnlyProduct> LegacyAsync(AppJoin app, string ip, string serial)
    {
        Assert.Null((await app.Get<IAuthenticationManager>().SignInAsync(AppJoin.TestEmail, AppJoin.TestPassword)).ErrorMessage);
        ProductTypeFactory.AddCloudInformation(await app.Get<OneApp.Cloud.IRepository>().GetProductTypeDataBulkAsync());
        var info = new ProductInfo { IpAddress = ip, Serial = serial, FriendlyName = "A9", TypeNumber = "1820", ItemNumber = "1200298" };
        return Assert.IsType<SettingsOnlyProduct>(app.Get<IProductFactory>().CreateProduct(info, dontCache: true));
    }
}
