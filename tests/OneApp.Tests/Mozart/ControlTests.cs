using OneApp.Core.Models.Product.Power;
using OneApp.Core.Models.Product.Sound;
using Xunit;

namespace OneApp.Tests.Mozart;

/// <summary>The user turns the Mozart product's volume up, picks a source and sends it to standby; the app reads each back.</summary>
[Collection(Jobs.AppJoin.Globals)]
public class ControlTests
{
    [Fact]
    public async Task VolumeSourceAndStandbyReachTheProductAndReadBack()
    {
        using var job = new MozartJob();
        var product = await job.ConnectAsync();

        product.Volume.SetPlayerVolume(40, VolumeAdjustmentOrigin.Request);
        await Task.Delay(1500);
        Assert.Equal(40, await product.Volume.GetPlayerVolumeAsync());

        await product.Sources.SynchronizeSourcesFromProductAsync();
        Assert.True(await product.Sources.SetSourceAsync("bluetooth"));
        Assert.Equal("bluetooth", (await product.Sources.GetActiveSourceAsync()).Id);

        Assert.True(await product.Power.EnterStandbyAsync());
        Assert.Equal(ProductPowerState.Standby, await product.Power.GetPowerStateAsync());
    }
}
