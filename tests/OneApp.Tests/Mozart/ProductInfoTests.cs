using OneApp.Cloud;
using OneApp.Core.Interfaces.Managers;
using Xunit;

namespace OneApp.Tests.Mozart;

/// <summary>The user reads the Mozart product's info, renames it, and removes it from the account.</summary>
[Collection(Jobs.AppJoin.Globals)]
public class ProductInfoTests
{
    [Fact]
    public async Task InfoRenameAndRemoveReachTheProductAndTheCloud()
    {
        using var job = new MozartJob();
        var product = await job.ConnectAsync();

        var info = await product.DeviceInfo.GetDeviceInfoAsync();
        Assert.Equal((job.Serial, "1800"), (info.SerialNumber, info.TypeNumber));

        Assert.True(await product.DeviceInfo.SetFriendlyNameAsync("Kitchen"));
        Assert.Equal("Kitchen", (await product.DeviceInfo.GetDeviceInfoAsync()).Name);

        Assert.True(await job.App.Get<IProductManager>().RemoveProductAsync(product, "sold"));
        Assert.DoesNotContain(job.App.Get<OneApp.Application.Interfaces.Caches.ICollectionCache<OneApp.Core.Models.Product.ProductInfo>>().Get(), p => p.Serial == job.Serial);
        Assert.DoesNotContain(await job.App.Get<IRepository>().GetAccountDevicesAsync(), p => p.Serial == job.Serial);
    }
}
