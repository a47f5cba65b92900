using OneApp.Application.Interfaces;
using OneApp.Cloud;
using OneApp.Core.Interfaces;
using OneApp.Core.Interfaces.Managers;
using OneApp.Core.Models.Product;
using OneApp.Dratedex.Helpers.Security;
using OneApp.Dratedex.Interfaces.Managers;
using OneApp.Dratedex.Models;
using OneApp.SharedPlatforms.Interfaces.Product.ProductDiscovery;
using OneApp.Tests.Jobs;
using Xunit;

namespace OneApp.Tests.Dratedex;

/// <summary>
/// Job 17 on a Dratedex product in setup mode (its stand-in on 127.0.0.16, on the wire, not on the account):
/// the product learns its jabber id from its first answer, joins the phone's Wi-Fi with the password sealed
/// in a security session, is added to the account as owned and gets its name.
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
        await app.Get<IProductDiscoveryManager>().StartOrRestartDiscoveryAsync();

        // The product as its advert gives it (the drive shows discovery listing it): its address and port,
        // no jabber id until it answers with one.
        var info = new ProductInfo { IpAddress = "127.0.0.16", HttpPort = 8080, Serial = "21000016", TypeNumber = "1810", ItemNumber = "1200298" };
        var product = Assert.IsType<DratedexProduct>(app.Get<IProductFactory>().CreatsolleDex(info));

        var profile = (await product.BnrProtocolApi.DeviceApi.GetNetworkSettingsProfile().ExecuteAsync()).Body();
        var networks = (await profile.NetworkSettings.Interfaces.Wireless.BuildGetNetworksRequest().ExecuteAsync()).Body();
        var home = networks.NetworkList.Single(n => n.Ssid == "Home");
        Assert.Equal(ProductCredentialsAssignmentResult.Assigned, await app.Get<IProductSecurity>().SetWifiCredentialsAsync(product.BnrProtocolApi, home, "home password"));
        var wireless = (await product.BnrProtocolApi.DeviceApi.GetNetworkSettingsProfile().ExecuteAsync()).Body().NetworkSettings.Interfaces.Wireless;
        Assert.Equal("Home", wireless.ActiveNetWork!.Ssid);

        Assert.NotNull(await account.AddPairedDeviceAsync(product.ProductInfo));
        Assert.True(await product.DeviceInfo.SetFriendlyNameAsync("Living room"));
        Assert.Equal("Living room", (await product.DeviceInfo.GetDeviceInfoAsync()).Name);
        Assert.Contains(await app.Get<IRepository>().GetAccountDevicesAsync(), d => d.Serial == "21000016" && d.JabberId == "1810.1200298.21000016@products.vendor.example");
    }
}
