using OneApp.Application.Factories;
using OneApp.Application.Interfaces.Managers;
using OneApp.Cloud;
using OneApp.Core.Events;
using OneApp.Core.Interfaces;
using OneApp.Core.Interfaces.Managers;
using OneApp.Core.Interfaces.Networking.Bonjour;
using OneApp.Core.Models;
using OneApp.Core.Models.Product;
using OneApp.Managers;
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

    [Fact]
    public void OwningAFoundProductReportsItLostAndDoesNotFindTheOthersAgain()
    {
        var type = ProductTypeFactory.GetAll().First(pt => pt.CanBeDiscovered);
        var owned = new DiscoveredProduct { ServiceName = "Owned", IpAddress = "127.0.0.12", ProductType = type };
        var other = new DiscoveredProduct { ServiceName = "Other", IpAddress = "127.0.0.13", ProductType = type };
        var account = new List<IProduct>();
        EventHandler<ReadOnlyCollectionChangedEventArgs<IProduct>>? accountChanged = null;
        var productList = Helpers.SpeakerFavoriteAssignerTests.Fake.Of<IProductList>((m, a) =>
        {
            if (m.Name == "add_OnAllProductsChanged") accountChanged += (EventHandler<ReadOnlyCollectionChangedEventArgs<IProduct>>)a[0];
            return m.Name == "get_Products" ? account.ToList() : null;
        });
        var bonjour = Helpers.SpeakerFavoriteAssignerTests.Fake.Of<IBonjourDiscovery>((m, _) =>
            m.Name == "get_AllReachableProducts" ? new List<IDiscoveredProduct> { owned, other } : null);
        var manager = new BonjourDiscoveryManager(new(() => Helpers.SpeakerFavoriteAssignerTests.Fake.Of<IApplicationEvents>((_, _) => null)), new(productList),
            new(bonjour), new(() => Helpers.SpeakerFavoriteAssignerTests.Fake.Of<IFeatureFlagManager>((_, _) => null)));
        var lost = new List<IDiscoveredProduct>();
        var discovered = new List<IDiscoveredProduct>();
        manager.ProductLost += (_, e) => lost.Add(e.Data);
        manager.ProductDiscovered += (_, e) => discovered.Add(e.Data);

        account.Add(Helpers.SpeakerFavoriteAssignerTests.Fake.Of<IProduct>((m, _) => m.Name == "get_ProductInfo" ? new ProductInfo { ServiceName = "Owned" } : null));
        accountChanged!(productList, new ReadOnlyCollectionChangedEventArgs<IProduct>(account));

        Assert.Equal([other], manager.DiscoveredProducts);
        Assert.Equal([owned], lost);
        Assert.Empty(discovered);
    }
}
