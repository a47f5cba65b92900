using OneApp.Application.Factories;
using OneApp.Application.Interfaces;
using OneApp.Application.Interfaces.Managers;
using OneApp.Application.Models.ProductSetup;
using OneApp.Application.Models.ProductSetup.SetupCategories;
using OneApp.Application.Networking.Bonjour;
using OneApp.Application.Networking.Bonjour.Zeroconf;
using OneApp.Cloud;
using OneApp.Core.Interfaces;
using OneApp.Core.Interfaces.Managers;
using OneApp.Core.Interfaces.Networking.Bonjour;
using OneApp.Core.Interfaces.Product;
using OneApp.Core.Models.Enums;
using OneApp.Core.Models.Product;
using OneApp.Dratedex.Models;
using OneApp.SettingsOnly.Models;
using OneApp.Tests.Jobs;
using Xunit;

namespace OneApp.Tests.Dratedex;

/// <summary>
/// A Dratedex product in setup mode (its stand-in on 127.0.0.16, not on the account): the app's
/// discovery finds it, the add page's setup takes the Dratedex sound-system flow, the
/// product joins the phone's Wi-Fi through its setup product (the network list and credentials the Wi-Fi page
/// shows and sends), is added to the account as owned and gets its name.
/// </summary>
[Collection(AppJoin.Globals)]
public class DratedexAddProductJobTests
{
    [Fact]
    public async Task AFoundProductJoinsTheWifiIsOwnedAndNamed()
    {
        using var app = new AppJoin();
        using var device = new DratedexStandIn("127.0.0.16", "21000016", "--setup");
        Assert.Null((await app.Get<IAuthenticationManager>().SignInAsync(AppJoin.TestEmail, AppJoin.TestPassword)).ErrorMessage);
        var account = app.Get<IAccountManager>();
        await account.PrepareInitialDataAsync();
        // The app's discovery with the shared multicast lock manager: the Android one takes its lock from the
        // running MauiApplication, which the test's join has none of (the host has; there the add page lists it).
        var discovery = new ZeroconfDiscovery(new MulticastLockManager(), app.Get<IApplicationEvents>());
        discovery.Start();
        IDiscoveredProduct? found = null;
        for (var waited = 0; found == null && waited < 45000; waited += 1000)
        {
            await Task.Delay(1000);
            found = discovery.AllReachableProducts.FirstOrDefault(p => p.Serial == "21000016");
        }

        discovery.Stop();
        Assert.NotNull(found);
        var type = ProductTypeFactory.GetProductTypeByDiscoveredProduct(found);
        var setup = new SetupParameters(SetupStartType.Selector) { ProductSetup = type.Setup, SetupCategory = type.Setup.MultipleTypesSetupCategory };
        Assert.IsType<DratedexSoundSystemFlowDefinition>(setup.ProductSetupFlowDefinition);
        Assert.NotNull(setup.ProductSetupFlowDefinition.GetPhase(setup.ProductSetupFlowDefinition.InitialPhase));

        var setupProduct = new SettingsOnlySetupProduct(found, app.Get<IConnectedAudioInfoManager>(), app.Get<IWirelessNetworkSetupManager>(), app.Get<INetworkPlatformAdapter>());
        var home = (await setupProduct.Wifi.GetWifiListAsync()).Single(n => n.Ssid == "Home");
        Assert.True((await setupProduct.Wifi.TryConnnectProductAsync(home, "home password", _ => { })).IsSuccess);

        var info = new ProductInfo { Serial = found.Serial };
        info.UpdateFromDiscoveredProduct(found, true);
        var product = Assert.IsType<DratedexProduct>(app.Get<IProductFactory>().CreateProduct(info));
        var wireless = (await product.BnrProtocolApi.DeviceApi.GetNetworkSettingsProfile().ExecuteAsync()).Body().NetworkSettings.Interfaces.Wireless;
        Assert.Equal("Home", wireless.ActiveNetWork!.Ssid);

        Assert.NotNull(await account.AddPairedDeviceAsync(product.ProductInfo));
        Assert.True(await product.DeviceInfo.SetFriendlyNameAsync("Living room"));
        Assert.Equal("Living room", (await product.DeviceInfo.GetDeviceInfoAsync()).Name);
        Assert.Contains(await app.Get<IRepository>().GetAccountDevicesAsync(), d => d.Serial == "21000016" && d.JabberId == "1810.1200298.21000016@products.vendor.example");
    }
}
