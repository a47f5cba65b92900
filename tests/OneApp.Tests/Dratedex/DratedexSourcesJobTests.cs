using OneApp.Application.Interfaces;
using OneApp.Core.Interfaces;
using OneApp.Core.Interfaces.Managers;
using OneApp.Dratedex.Models;
using OneApp.SharedPlatforms.Interfaces.Product.ProductDiscovery;
using OneApp.Tests.Jobs;
using Xunit;

namespace OneApp.Tests.Dratedex;

/// <summary>
/// On a Dratedex TV (its stand-in on 127.0.0.18, type 1813): the app lists the TV's sources, makes
/// line in the active one, and turns the stand to another of its positions; both read back from the TV.
/// </summary>
[Collection(AppJoin.Globals)]
public class DratedexSourcesJobTests
{
    [Fact]
    public async Task ASourceIsActivatedAndTheStandTurned()
    {
        using var app = new AppJoin();
        using var device = new DratedexStandIn("127.0.0.18", "21000018", "--type", "1813", "--product-type", "RalvinexVision14");
        Assert.Null((await app.Get<IAuthenticationManager>().SignInAsync(AppJoin.TestEmail, AppJoin.TestPassword)).ErrorMessage);
        await app.Get<IAccountManager>().PrepareInitialDataAsync();
        await app.Get<IProductDiscoveryManager>().StartOrRestartDiscoveryAsync();
        var product = Assert.IsType<DratedexProduct>(app.Get<IProductFactory>().CreateProduct(device.Info));
        Assert.True(product.ProductType.Capabilities.TypeCapabilities.IsTvProduct);

        var sources = await product.Sources.GetAllRemoteSourcesAsync(false, false);
        var lineIn = sources.Single(s => s.SourceName == "Line in");
        Assert.True(await product.Sources.SetSourceAsync(lineIn));
        Assert.Equal(lineIn.Id, (await product.Sources.GetActiveSourceAsync()).Id);

        var (positions, active) = await product.TvStand.GetStandSetupAsync();
        Assert.Equal((3, 1), (positions.Count, active));
        Assert.True(await product.TvStand.SetSelectedStandAsync(positions[1].Id));
        Assert.Equal(positions[1].Id, (await product.TvStand.GetStandSetupAsync()).Item2);
    }
}
