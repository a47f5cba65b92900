using OneApp.Application.Factories;
using OneApp.Application.Interfaces;
using OneApp.Application.Models.ProductSetup;
using OneApp.Application.Models.ProductSetup.SetupCategories;
using OneApp.Application.Networking.Bonjour;
using OneApp.Application.Networking.Bonjour.Zeroconf;
using OneApp.Core.Interfaces;
using OneApp.Core.Interfaces.Managers;
using OneApp.Core.Interfaces.Networking.Bonjour;
using OneApp.Core.Models.Enums;
using OneApp.Core.Models.Product;
using OneApp.Core.Models.ProductSetup;
using OneApp.Core.Models.Product.Software;
using OneApp.Tests.Jobs;
using OneApp.Zenith;
using OneApp.Zenith.Factories;
using OneApp.Application.Interfaces.Services;
using OneApp.Application.Providers.ProductSetup;
using OneApp.Core.Interfaces.Loading;
using OneApp.Core.Interfaces.Product;
using OneApp.Core.Interfaces.Services;
using OneApp.Core.Models.ProductControl;
using OneApp.Interfaces;
using OneApp.PageModels.Features.Products.Settings;
using OneApp.Strings;
using Xunit;

namespace OneApp.Tests.Zenith;

/// <summary>
/// The Zenith product's jobs (it is never selected: its settings and setup pages call its managers),
/// each against the stand-in stubs/ZenithProduct run as its own process on its own 127.0.0.2x.
/// </summary>
[Collection(AppJoin.Globals)]
public class ZenithJobsTests
{
    [Fact]
    public async Task AZenithAdvertisedOnTheNetworkIsFoundAsAT38SetUpAsARemoteSystemAndConnects()
    {
        using var zenith = new StandInProcess("ZenithProduct", "--ip", "127.0.0.21", "--serial", "32000021");
        using var app = new AppJoin();
        await SignInAsync(app);
        // The app's discovery with the shared lock manager: the Android one takes its lock from the running
        // MauiApplication, which the test's join has none of.
        var discovery = new ZeroconfDiscovery(new MulticastLockManager(), app.Get<IApplicationEvents>());

        discovery.Start();
        IDiscoveredProduct found = null;
        for (var i = 0; i < 60 && found == null; i++)
        {
            await Task.Delay(1000);
            found = discovery.AllReachableProducts.FirstOrDefault(p => p.JabberId == "1706.1200298.32000021@products.vendor.example");
        }
        discovery.Stop();

        Assert.NotNull(found);
        Assert.Equal(("127.0.0.21", 80), (found.IpAddress, found.HttpPort));
        var type = ProductTypeFactory.GetProductTypeByDiscoveredProduct(found);
        Assert.Same(ZenithProductTypeFactory.All.T38, type);
        Assert.Equal(ProductGroup.ConnectedAudio, type.Group);
        // The setup the add page starts for it (ProductSetupInitializer's parameters for a found product).
        var setup = new SetupParameters(SetupStartType.Selector) { ProductSetup = type.Setup, SetupCategory = type.Setup.MultipleTypesSetupCategory };
        Assert.IsType<RemoteSystemSetupFlowDefinition>(setup.ProductSetupFlowDefinition);
        // Its first phase is one the flow has steps for (the conductor loads it first), and so are the
        // phases the conductor moves to when a step fails (SetupError, Retry) or the user exits (ExitSetup).
        Assert.All(new[] { setup.ProductSetupFlowDefinition.InitialPhase, ProductSetupPhaseTypes.SetupError, ProductSetupPhaseTypes.Retry, ProductSetupPhaseTypes.ExitSetup },
            phase => Assert.NotEmpty(setup.ProductSetupFlowDefinition.GetPhase(phase).Components));
        var info = new ProductInfo();
        info.UpdateFromDiscoveredProduct(found, true);
        using var product = Assert.IsType<ZenithProduct>(app.Get<IProductFactory>().CreateProduct(info, dontCache: true));
        Assert.True(await product.ConnectionManager.PingAsync(updateConnectionStatus: true));
        Assert.True(product.IsConnected);
        Assert.False(product.CanBeSelected);
    }

    [Fact]
    public async Task RenamingOnItsSettingsPageRenamesTheProduct()
    {
        using var zenith = new StandInProcess("ZenithProduct", "--ip", "127.0.0.22", "--serial", "32000022");
        using var app = new AppJoin();
        await SignInAsync(app);
        using var product = Zenith(app, "127.0.0.22", "32000022");

        Assert.True(await product.DeviceInfo.SetFriendlyNameAsync("Kitchen remote"));

        var info = await product.DeviceInfo.GetDeviceInfoAsync();
        Assert.Equal(("Kitchen remote", "32000022", "1706"), (info.Name, info.SerialNumber, info.TypeNumber));
        Assert.Equal("Kitchen remote", product.FriendlyName);
    }

    [Fact]
    public async Task RemoteSetupPutsTheChosenProductsOnTheZenithAndAnEmptyChoiceClearsThem()
    {
        using var zenith = new StandInProcess("ZenithProduct", "--ip", "127.0.0.23", "--serial", "32000023");
        using var app = new AppJoin();
        await SignInAsync(app);
        using var product = Zenith(app, "127.0.0.23", "32000023");
        using var tv = Zenith(app, "127.0.0.29", "32000029");
        tv.ProductInfo.FriendlyName = "Living room";
        tv.ProductInfo.Hostname = "living-room.local";

        Assert.True(await product.DeviceMediaManager.SetDeviceMediaItemAsync([tv]));
        Assert.Equal(["Living room"], await product.DeviceMediaManager.GetDeviceMediaListAsync());
        Assert.Contains("PUT /api/v1/devices/media/active", zenith.Calls);

        Assert.True(await product.DeviceMediaManager.SetDeviceMediaItemAsync([]));
        Assert.Empty(await product.DeviceMediaManager.GetDeviceMediaListAsync());
    }

    [Fact]
    public async Task ACheckFindsTheReleasedVersionAndTheProductInstallsItByItself()
    {
        using var zenith = new StandInProcess("ZenithProduct", "--ip", "127.0.0.24", "--serial", "32000024", "--version", "1.0.0", "--released", "1.1.0");
        using var app = new AppJoin();
        await SignInAsync(app);
        using var product = Zenith(app, "127.0.0.24", "32000024");
        var update = product.SoftwareUpdate;

        Assert.Equal(SetupUpdateCheckState.UpdateAvailable, await update.CheckForUpdateAvailableAsync());
        Assert.Equal(new Version(1, 1, 0), (await update.GetNewFullSoftwareUpdateInfoIfAnyAsync()).NewVersion.Version);
        Assert.Equal(SoftwareUpdateResult.OtherUpdateInProgress, await update.RunUpdateProcessAsync(_ => { }));

        for (var i = 0; i < 20 && (await update.GetSimpleSWStatusAsync()).Item1 != "1.1.0"; i++)
        {
            await Task.Delay(500);
        }
        Assert.Equal(("1.1.0", null), await update.GetSimpleSWStatusAsync());
        Assert.Equal(SetupUpdateCheckState.NoUpdateAvailable, await update.CheckForUpdateAvailableAsync());
    }

    [Fact]
    public async Task ItsSettingsPageOffersRenameAndSoftwareUpdateThoughItsControlPageLinksDoToo()
    {
        using var app = new AppJoin();
        await SignInAsync(app);
        using var product = Zenith(app, "127.0.0.28", "32000028");
        Lazy<T> Lazy<T>() => new(app.Get<T>);
        var settings = new ProductSettingsContentSupplier(product, app.Get<IAppLoader>(), app.Get<IAppServices>(), app.Get<IAppManagers>(), Lazy<IProductSetupInitializer>(),
            Lazy<IRegionalCapabilityService>(), Lazy<IFeatureFlagManager>(), Lazy<ILanguageProvider>(), Lazy<IProductGestureManager>(), Lazy<IApplicationEvents>(), app.Get<ISheetManager>());

        var rows = (await settings.GetStandardCategoryAsync(false, false)).Select(row => row.Title).ToList();

        Assert.Contains(ProductControlLinkTypes.Rename, product.ProductControlConfigurations.Links);
        Assert.Equal([FeatureResources.ProductInfoNameLabel, FeatureResources.SoftwareUpdate], rows.Take(2));
    }

    [Fact]
    public async Task ACallThatTimesOutRaisesTimeoutHappened()
    {
        var client = new HttpClient(new HangingHandler()) { Timeout = TimeSpan.FromMilliseconds(200) };
        var executor = new ZenithRequestExecutor(new DiscoveredProduct { IpAddress = "127.0.0.1" }, client);
        var timeouts = 0;
        executor.TimeoutHappened += (_, _) => timeouts++;

        var response = await executor.Execute(api => api.GetProductInfoAsync());

        Assert.False(response.IsSuccessful);
        Assert.Equal(1, timeouts);
    }

    /// <summary>A product that takes the call and never answers.</summary>
    private sealed class HangingHandler : HttpMessageHandler
    {
        protected override async Task<HttpResponseMessage> SendAsync(HttpRequestMessage request, CancellationToken cancellationToken)
        {
            await Task.Delay(Timeout.Infinite, cancellationToken);
            throw new InvalidOperationException();
        }
    }

    /// <summary>Signed in, with the cloud's product types, as the app is after its start.</summary>
    private static async Task SignInAsync(AppJoin app)
    {
        Assert.Null((await app.Get<IAuthenticationManager>().SignInAsync(AppJoin.TestEmail, AppJoin.TestPassword)).ErrorMessage);
        ProductTypeFactory.AddCloudInformation(await app.Get<OneApp.Cloud.IRepository>().GetProductTypeDataBulkAsync());
    }

    /// <summary>The product the app's ProductFactory makes for a Zenith on the account (signed in).</summary>
    private static ZenithProduct Zenith(AppJoin app, string ip, string serial)
    {
        var info = new ProductInfo { IpAddress = ip, HttpPort = 80, Serial = serial, FriendlyName = "Zenith", TypeNumber = "1706", ItemNumber = "1200298" };
        return Assert.IsType<ZenithProduct>(app.Get<IProductFactory>().CreateProduct(info, dontCache: true));
    }
}
