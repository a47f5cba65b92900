using OneApp.Core.Models.Product.Sound;
using Xunit;

namespace OneApp.Tests.Mozart;

/// <summary>Job 24: the user looks at the Mozart product's sources, picks line-in and sets its sensitivity, and forgets a paired Bluetooth device.</summary>
[Collection(Jobs.AppJoin.Globals)]
public class SourcesTests
{
    [Fact]
    public async Task LineInAndBluetoothPairingsAreKeptByTheProduct()
    {
        using var job = new MozartJob();
        var product = await job.ConnectAsync();

        Assert.Contains(await product.Sources.GetAllRemoteSourcesAsync(), s => s.Id == "lineIn");
        Assert.True(await product.Sources.SetSourceAsync("lineIn"));
        Assert.Equal("lineIn", (await product.Sources.GetActiveSourceAsync()).Id);
        await product.Volume.SetLineInSettingsAsync(new LineInSettings { LineinSensitivity = LineInSensitivity.High, DelayMs = 40 });
        var lineIn = await product.Volume.GetLineInSettingsAsync();
        Assert.Equal((LineInSensitivity.High, 40), (lineIn.LineinSensitivity, lineIn.DelayMs));

        var paired = Assert.Single(await product.BluetoothPairing.GetBluetoothPairingsAsync());
        Assert.True(await product.BluetoothPairing.DeleteBluetoothPairingAsync(paired.Address));
        Assert.Empty(await product.BluetoothPairing.GetBluetoothPairingsAsync());
        Assert.True(await product.BluetoothPairing.StartPairingAsync());
    }
}
