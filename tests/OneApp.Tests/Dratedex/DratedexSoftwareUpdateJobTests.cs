using OneApp.Application.Interfaces;
using OneApp.Core.Interfaces;
using OneApp.Core.Interfaces.Managers;
using OneApp.Dratedex.Managers.Software;
using OneApp.Dratedex.Models;
using OneApp.SharedPlatforms.Interfaces.Product.ProductDiscovery;
using OneApp.Tests.Jobs;
using Xunit;

namespace OneApp.Tests.Dratedex;

/// <summary>
/// On a Dratedex product (its stand-in on 127.0.0.15, offering 2.0.0 over its 1.0.0): the app's
/// check finds the update, the update it starts downloads, installs and reboots the product into 2.0.0.
/// </summary>
[Collection(AppJoin.Globals)]
public class DratedexSoftwareUpdateJobTests
{
    [Fact]
    public async Task TheOfferedUpdateIsFoundAndInstalled()
    {
        using var app = new AppJoin();
        using var device = new DratedexStandIn("127.0.0.15", "21000015", "--update-to", "2.0.0");
        Assert.Null((await app.Get<IAuthenticationManager>().SignInAsync(AppJoin.TestEmail, AppJoin.TestPassword)).ErrorMessage);
        await app.Get<IAccountManager>().PrepareInitialDataAsync();
        await app.Get<IProductDiscoveryManager>().StartOrRestartDiscoveryAsync();
        var product = Assert.IsType<DratedexProduct>(app.Get<IProductFactory>().CreateProduct(device.Info));
        var update = Assert.IsAssignableFrom<IBnrSoftwareUpdateManager>(product.SoftwareUpdate);

        var offer = await update.CheckForUpdateAvailableAsync();
        Assert.Equal((true, "2.0.0"), (offer.HasUpdate, offer.NewSoftwareVersion));

        Assert.True(await update.TriggerUpdateAsync());
        for (var waited = 0; waited < 15000 && (await product.SoftwareUpdate.GetSimpleSWStatusAsync()).Item1 != "2.0.0"; waited += 500)
        {
            await Task.Delay(500);
        }

        Assert.Equal("2.0.0", (await product.SoftwareUpdate.GetSimpleSWStatusAsync()).Item1);
    }
}
