using OneApp.Application.Interfaces;
using OneApp.Application.Interfaces.Managers;
using OneApp.Controls.ViewModels.SelectableCells;
using OneApp.Core.Interfaces;
using OneApp.Core.Interfaces.Managers;
using OneApp.Tests.Dratedex;
using OneApp.ViewModels.Player.Controller;
using Xunit;

namespace OneApp.Tests.Jobs;

/// <summary>
/// A Dratedex TV on the account (its stand-in on 127.0.0.17, type 1813): the player's source sheet offers its enabled
/// line in, and the app hands the TV the cloud token it gets for it (the product monitor's cloud connection).
/// </summary>
[Collection(AppJoin.Globals)]
public class DratedexTvTests
{
    [Fact]
    public async Task ThePlayerOffersTheTvsLineInAndTheTvGetsItsCloudToken()
    {
        using var device = new DratedexStandIn("127.0.0.17", "21000017", "--type", "1813", "--product-type", "RalvinexVision14");
        using var app = await DratedexStandIn.SignedInAsync(device);
        var product = app.Get<IProductManager>().SelectedProduct;

        var sources = new PlayerSourcesController(product, app.Get<IFeatureFlagManager>());
        await sources.SetSourcesAsync();
        Assert.Equal("Line in", Assert.IsType<SelectableCellViewModel>(Assert.Single(sources.MusicSources)).CellText);

        // The token is assigned on the TV as its ralvinexCloud credential.
        Assert.True(await app.Get<IProductCloudConnector>().ConnectToCloudAsync(product));
    }
}
