using OneApp.Core.Models.Product.SoundMode;
using Xunit;

namespace OneApp.Tests.Mozart;

/// <summary>From the control page's Sound link the user sets the Mozart product's bass, treble and loudness, makes a listening mode of their own and picks another one, and runs its room compensation.</summary>
[Collection(Jobs.AppJoin.Globals)]
public class SoundTests
{
    [Fact]
    public async Task AdjustmentsAndListeningModesReachTheProductAndReadBack()
    {
        using var job = new MozartJob();
        var product = await job.ConnectAsync();
        Assert.Contains(OneApp.Core.Models.ProductControl.ProductControlLinkTypes.Sound, product.ProductControlConfigurations.Links);

        await product.Sound.SetBassAsync(3);
        await product.Sound.SetTrebleAsync(-2);
        await product.Sound.SetLoudnessAsync(false);
        var adjustments = await product.Sound.GetSoundAdjustmentsAsync();
        Assert.Equal((3, -2, false), (adjustments.Bass.Current, adjustments.Treble.Current, adjustments.Loudness));

        var modes = product.ListeningMode;
        Assert.NotEmpty(await modes.GetSoundFeaturesAsync());
        Assert.True(await modes.CreateNewListeningModeAsync(new ListeningMode("Party")));
        var party = Assert.Single(await modes.GetAvailableListeningModesAsync(), m => m.Name == "Party");
        await modes.SetActiveListeningModeAsync(party.Id);
        Assert.Equal(party.Id, await modes.GetActiveListeningModeIdAsync());
        // Its room compensation is measured by the product to its end.
        Assert.Equal(OneApp.Core.Models.Product.RoomCompensation.RoomCompensationProcessState.VisualizeEndResult, await product.RoomCompensation.RunRoomCompensationAsync(CancellationToken.None));
    }
}
