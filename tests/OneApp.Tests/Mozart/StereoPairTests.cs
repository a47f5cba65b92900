using OneApp.Application.Models.ProductSetup;
using OneApp.Application.Providers.ProductSetup.Tasks.StereoPair;
using OneApp.Core.Models.Enums;
using OneApp.Core.Models.Product.SpeakerLink;
using OneApp.Core.Models.ProductSetup;
using OneApp.Core.Models.Setup;
using Xunit;

namespace OneApp.Tests.Mozart;

/// <summary>
/// Two Mozart products on the account that see each other on the network; from the first one's sound settings the
/// user pairs them (the settings' stereo pair flow, StartType OnlySoftwareUpdate): the other is found as a peer that sees it
/// back, the first becomes the primary on the left, the other its secondary on the right, and both read the pair back. At
/// software 2.0.0 the app tells each one its role; at 3.5.0 it tells the primary the pair (its speaker-link association).
/// </summary>
[Collection(Jobs.AppJoin.Globals)]
public class StereoPairTests
{
    [Theory]
    [InlineData("2.0.0")]
    [InlineData("3.5.0")]
    public async Task TwoProductsThatSeeEachOtherBecomeAPrimaryAndItsSecondary(string version)
    {
        using var job = new MozartJob(version, partner: true);
        var product = await job.ConnectAsync();
        var other = await job.ConnectedAsync(job.PartnerSerial);
        var parameters = new SetupParameters(SetupStartType.OnlySoftwareUpdate) { Product = product, ProductInfo = product.ProductInfo, IsFromSettings = true };

        await job.App.Get<DetermineStereoPairUsingDigitalPowerLinkTask>().ExecuteAsync(parameters, new SetupExecutionContext(ProductSetupPhaseTypes.StereoPair));
        Assert.Equal(version == "3.5.0", parameters.UseDigitalPowerLinkProtocol);
        await job.App.Get<DetermineStereoPairTask>().ExecuteAsync(parameters, new SetupExecutionContext(ProductSetupPhaseTypes.StereoPair));
        Assert.Equal(parameters.UseDigitalPowerLinkProtocol ? null : job.PartnerSerial, parameters.PotentialPeers?.Single(p => !p.NotAvailable).SerialNumber);

        // The channel page's choice: this product on the left (primary), the other on the right.
        parameters.SpeakerLinkPairGroup = TaskParams.CreateSpeakerLinkPairGroupParameter(
            new SpeakerLinkProduct(product, new SpeakerLinkPairRole(SpeakerLinkRole.Primary, SpeakerLinkChannel.Stereo)),
            new SpeakerLinkProduct(other, new SpeakerLinkPairRole(SpeakerLinkRole.Secondary, SpeakerLinkChannel.RightRear, job.Serial)));
        await job.App.Get<CreateStereoPairTask>().ExecuteAsync(parameters, new SetupExecutionContext(ProductSetupPhaseTypes.StereoPair));
        await job.App.Get<CreateStereoPairDPLTask>().ExecuteAsync(parameters, new SetupExecutionContext(ProductSetupPhaseTypes.StereoPair));

        Assert.True(await product.SpeakerLink.IsInPairAsync());
        Assert.Equal(job.PartnerSerial, Assert.Single(await product.SpeakerLink.GetSpeakerLinkSecondariesAsync()).SerialNumber);
        Assert.Equal((SpeakerLinkRole.Secondary, job.Serial), ((await other.SpeakerLink.GetSpeakerRoleAsync())!.Role, (await other.SpeakerLink.GetSpeakerRoleAsync())!.Primary));
    }
}
