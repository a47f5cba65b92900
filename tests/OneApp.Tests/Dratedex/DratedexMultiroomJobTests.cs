using OneApp.Application.Interfaces;
using OneApp.Core.Interfaces;
using OneApp.Core.Interfaces.Managers;
using OneApp.Dratedex.Models;
using OneApp.SharedPlatforms.Interfaces.Product.ProductDiscovery;
using OneApp.Tests.Jobs;
using Xunit;

namespace OneApp.Tests.Dratedex;

/// <summary>
/// Job 20 on a Dratedex product (its stand-in on 127.0.0.10, one peer product in the room next door): the
/// music playing is expanded to the peer, which then listens to it, and taken back again.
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
        var product = Assert.IsType<DratedexProduct>(app.Get<IProductFactory>().CreatsolleDex(device.Info));
        var deezer = (await product.Sources.GetAllRemoteSourcesAsync(false, false)).Single(s => s.SourceName == "Deezer");
        Assert.True(await product.Sources.SetSourceAsync(deezer));

        Assert.Equal(Peer, Assert.Single(await product.Multiroom.GetPossiblePeersAsync()));
        Assert.True(await product.Multiroom.ExpandAsync(Peer));
        Assert.Equal([Peer], await Listeners(product));

        Assert.True(await product.Multiroom.UnexpandMultiroomAsync(Peer));
        Assert.Empty(await Listeners(product));
    }

    private static async Task<List<string>> Listeners(DratedexProduct product) =>
        (await product.BnrProtocolApi.ZoneApi.ActiveSourcesResource.BuildGetRequest()!.ExecuteAsync()).Body().PrimaryExperience!.Listeners!.GetListeners()!;
}
