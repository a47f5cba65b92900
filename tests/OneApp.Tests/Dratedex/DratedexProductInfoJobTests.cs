using OneApp.Application.Interfaces;
using OneApp.Cloud;
using OneApp.Core.Interfaces;
using OneApp.Core.Interfaces.Managers;
using OneApp.Dratedex.Helpers.Security;
using OneApp.Dratedex.Interfaces.Managers;
using OneApp.Dratedex.Models;
using OneApp.SharedPlatforms.Interfaces.Product.ProductDiscovery;
using OneApp.Tests.Jobs;
using Xunit;

namespace OneApp.Tests.Dratedex;

/// <summary>
/// A Dratedex product on the account (its stand-in on 127.0.0.14): renamed, its about facts read
/// back, connected to the cloud through a security session, then removed from the account.
/// </summary>
[Collection(AppJoin.Globals)]
public class DratedexProductInfoJobTests
{
    [Fact]
    public async Task RenameCloudCredentialsAndRemove()
    {
        using var app = new AppJoin();
        using var device = new DratedexStandIn("127.0.0.14", "21000014");
        Assert.Null((await app.Get<IAuthenticationManager>().SignInAsync(AppJoin.TestEmail, AppJoin.TestPassword)).ErrorMessage);
        var account = app.Get<IAccountManager>();
        await account.PrepareInitialDataAsync();
        await app.Get<IProductDiscoveryManager>().StartOrRestartDiscoveryAsync();
        Assert.NotNull(await account.AddPairedDeviceAsync(device.Info));
        var product = Assert.IsType<DratedexProduct>(app.Get<IProductFactory>().CreateProduct(device.Info));

        Assert.True(await product.DeviceInfo.SetFriendlyNameAsync("Kitchen"));
        var about = await product.DeviceInfo.GetDeviceInfoAsync();
        Assert.Equal(("Kitchen", true), (about.Name, about.FriendlyNameIsEditable));

        var security = app.Get<IProductSecurity>();
        Assert.True(await security.SetCloudConnectionAsync(product, app.BaseUrl, "product-token"));
        Assert.Equal(ProductCloudConnectionStatus.Connected, await security.GetCloudConnectionStatusAsync(product, app.BaseUrl));

        Assert.True(await account.RemovePairedDeviceAsync(product.ProductInfo, "test"));
        Assert.DoesNotContain(await app.Get<IRepository>().GetAccountDevicesAsync(), d => d.Serial == "21000014");
    }
}
