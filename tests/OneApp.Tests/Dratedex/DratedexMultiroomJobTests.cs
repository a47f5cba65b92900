using OneApp.Application.Interfaces;
using OneApp.Core.Interfaces;
using OneApp.Core.Interfaces.Managers;
using OneApp.Core.Models.Multiroom;
using OneApp.Dratedex.Models;
using OneApp.SharedPlatforms.Interfaces.Product.ProductDiscovery;
using OneApp.Tests.Jobs;
using OneApp.ViewModels.Multiroom;
using Xunit;

namespace OneApp.Tests.Dratedex;

/// <summary>
/// On a Dratedex product (its stand-in on 127.0.0.10, one peer product in the room next door): the
/// music playing is expanded to the peer, which then listens to it, and taken back again; from the player's multiroom
/// list too (the peer's stand-in on 127.0.0.11, both on the account, each given the other's address), twice.
/// </summary>
[Collection(AppJoin.Globals)]
public class DratedexMultiroomJobTests
{
    private const string Peer = "1810.1200298.21000011@products.vendor.example";

    [Fact]
    public async Task TheExperienceIsExpandedToAPeerAndTakenBack()
    {
        using var app = new AppJoin();
        using var device = new DratedexStandIn("127.0.0.10", "21000010", "--peers", Peer);
        Assert.Null((await app.Get<IAuthenticationManager>().SignInAsync(AppJoin.TestEmail, AppJoin.TestPassword)).ErrorMessage);
        await app.Get<IAccountManager>().PrepareInitialDataAsync();
        await app.Get<IProductDiscoveryManager>().StartOrRestartDiscoveryAsync();
        var product = Assert.IsType<DratedexProduct>(app.Get<IProductFactory>().CreateProduct(device.Info));
        var deezer = (await product.Sources.GetAllRemoteSourcesAsync(false, false)).Single(s => s.SourceName == "Deezer");
        Assert.True(await product.Sources.SetSourceAsync(deezer));

        Assert.Equal(Peer, Assert.Single(await product.Multiroom.GetPossiblePeersAsync()));
        Assert.True(await product.Multiroom.ExpandAsync(Peer));
        Assert.Equal([Peer], await Listeners(product));

        Assert.True(await product.Multiroom.UnexpandMultiroomAsync(Peer));
        Assert.Empty(await Listeners(product));
    }

    [Fact]
    public async Task ATapOnThePeerInThePlayersMultiroomListExpandsToItAndASecondTapTakesItBackEachTime()
    {
        using var device = new DratedexStandIn("127.0.0.10", "21000010", "--peers", Peer + "=127.0.0.11:8080");
        using var peer = new DratedexStandIn("127.0.0.11", "21000011", "--peers", device.Info.JabberId + "=127.0.0.10:8080");
        using var app = await DratedexStandIn.SignedInAsync(device, peer);
        var product = (DratedexProduct)app.Get<IProductManager>().SelectedProduct;
        var follower = app.Get<IProductManager>().AllProducts.Single(p => p.ProductInfo.JabberId == Peer);
        Assert.True(await product.Sources.SetSourceAsync((await product.Sources.GetAllRemoteSourcesAsync(false, false)).Single(s => s.SourceName == "Deezer")));

        var player = new PlayerMultiroomViewModel();
        await player.InitMultiroomAsync();
        PlayerMultiroomActionCellViewModel Peers() => player.MultiroomProductGroups.SelectMany(g => g).OfType<PlayerMultiroomActionCellViewModel>().Single(c => c.Product.ProductInfo.JabberId == Peer);
        for (var round = 0; round < 2; round++)
        {
            // The peer, told by its leader, plays the leader's experience: it reads itself as the leader's follower.
            Peers().TapCommand.Execute(null);
            for (var i = 0; i < 40 && !(Peers().State == MultiroomState.Connected && player.FollowerCount == 1 && follower.Multiroom.IsFollower); i++) await Task.Delay(250);
            Assert.Equal(MultiroomState.Connected, Peers().State);
            Assert.Equal(1, player.FollowerCount);
            Assert.Equal([Peer], await Listeners(product));
            Assert.True(follower.Multiroom.IsFollower);
            Assert.Same(product, follower.Multiroom.Leader);

            Peers().TapCommand.Execute(null);
            for (var i = 0; i < 40 && !(Peers().State == MultiroomState.Disconnected && player.FollowerCount == 0 && !follower.Multiroom.IsFollower); i++) await Task.Delay(250);
            Assert.Equal(MultiroomState.Disconnected, Peers().State);
            Assert.Equal(0, player.FollowerCount);
            Assert.Empty(await Listeners(product));
            Assert.False(follower.Multiroom.IsFollower);
        }
    }

    private static async Task<List<string>> Listeners(DratedexProduct product) =>
        (await product.BnrProtocolApi.ZoneApi.ActiveSourcesResource.BuildGetRequest()!.ExecuteAsync()).Body().PrimaryExperience!.Listeners!.GetListeners()!;
}
