using OneApp.Cloud;
using OneApp.Core.Models.Product;
using OneApp.Core.Models.Product.Output;
using Xunit;

namespace OneApp.Tests.Mozart;

/// <summary>
/// On a Mozart product that drives Power Link speakers (a Jalnoro Theatre, CA44), the user names the speaker plugged
/// into one of its outputs, as the identification page saves it (PowerLinkIdentifierController.SaveSpeakerAsync): on the
/// product and as a product linked to it in the cloud.
/// </summary>
[Collection(Jobs.AppJoin.Globals)]
public class ConnectedSpeakersTests
{
    [Fact]
    public async Task ASpeakerNamedForAnOutputIsConnectedOnTheProductAndLinkedInTheCloud()
    {
        using var job = new MozartJob(type: "1805", powerLink: "pl1l");
        var product = await job.ConnectAsync();
        Assert.False(await product.Output.AreSpeakersConnectedAsync());

        var speaker = (await product.Output.GetSupportedSpeakersAsync()).First();
        // The output with a speaker plugged in is online (what the overview counts as a connection), its speaker not yet named.
        var output = Assert.Single(await product.Output.GetConnectedSpeakersAsync());
        Assert.Equal((OutputType.PowerLink, OutputStatus.Online, (string?)null), (output.OutputType, output.Status, output.Type));
        Assert.True(await product.Output.ModifySpeakerTypeAsync(output.Id, speaker));
        var repository = job.App.Get<IRepository>();
        await repository.AddLinkedProductAsync(job.Serial, new LinkedProductInfo { TypeName = speaker, ConnectionType = "Powerlink" });

        var connected = Assert.Single(await product.Output.GetConnectedSpeakersAsync());
        Assert.Equal((output.Id, speaker), (connected.Id, connected.Type));
        var device = (await repository.GetAccountDevicesAsync()).Single(p => p.Serial == job.Serial);
        Assert.Equal("Powerlink", Assert.Single(device.LinkedProducts).ConnectionType);
    }
}
