using OneApp.Application.Interfaces.Managers;
using OneApp.Cloud;
using OneApp.Core.Interfaces.Managers;
using OneApp.Core.Interfaces.Networking.Bonjour;
using OneApp.Core.Models;
using OneApp.SharedPlatforms.Interfaces.Product.ProductDiscovery;
using Xunit;

namespace OneApp.Tests.Mozart;

/// <summary>
/// Over Wi-Fi: a Mozart product on the home network, not on the account, is found, read, owned and named, as
/// the setup flow's tasks do it (PopulateConnectedAudioProductTask, AddToAccountTask, the rename page's call); the
/// flow's pages need the app's window (the drive tool), see the README.
/// </summary>
[Collection(Jobs.AppJoin.Globals)]
public class AddProductTests
{
    [Fact]
    public async Task AFoundProductIsOwnedNamedAndConnected()
    {
        using var job = new MozartJob(onAccount: false);
        await job.SignInAsync();
        var discovery = job.App.Get<IProductDiscoveryManager>();
        IDiscoveredProduct? found = null;
        for (int i = 0; i < 160 && found == null; i++, await Task.Delay(250))
        {
            found = discovery.FoundProductsNotOnAccount.OfType<IDiscoveredProduct>().FirstOrDefault(p => p.Serial == job.Serial);
        }

        Assert.NotNull(found);
        var info = found.CreateProductInfo(await job.App.Get<IConnectedAudioInfoManager>().ResolveProductInfoAsync(found, true));
        Assert.False(await job.App.Get<IRepository>().ExistsOnAnotherAccountAsync(job.Serial));
        info.Relation = DeviceRelation.Owner;
        Assert.NotNull(await job.App.Get<IProductList>().AddDeviceToAccountAsync(info));

        var product = await job.ConnectedAsync();
        Assert.True(await product.DeviceInfo.SetFriendlyNameAsync("Living room"));
        Assert.Equal("Living room", (await product.DeviceInfo.GetDeviceInfoAsync()).Name);
        Assert.Contains(await job.App.Get<IRepository>().GetAccountDevicesAsync(), p => p.Serial == job.Serial && p.JabberId == info.JabberId);
    }
}
