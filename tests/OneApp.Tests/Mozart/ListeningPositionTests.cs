using Xunit;

namespace OneApp.Tests.Mozart;

/// <summary>Job 23: the user makes a listening position on the Mozart product's speaker group, activates it, renames it and deletes it.</summary>
[Collection(Jobs.AppJoin.Globals)]
public class ListeningPositionTests
{
    [Fact]
    public async Task AListeningPositionIsKeptByTheProductAndBecomesActive()
    {
        using var job = new MozartJob();
        var product = await job.ConnectAsync();
        var group = (await product.SpeakerGroup.GetActiveSpeakerGroupAsync()).Id;
        var positions = product.ListeningPosition;

        var id = await positions.CreateListeningPositionWithSpeakerGroupAsync("Sofa", group);
        Assert.NotEmpty(id);
        Assert.True(await positions.ActivateListeningPositionAsync(id));
        Assert.Equal(Guid.Parse(id), await positions.GetActiveListeningPositionId());
        Assert.True(await positions.UpdateListeningPositionNameAsync(id, "Armchair"));
        var position = Assert.Single(await positions.GetAllListeningPositionsAsync());
        Assert.Equal(("Armchair", group), (position.Name, position.SpeakerGroupId));

        Assert.True(await positions.DeleteListeningPositionAsync(id));
        Assert.Empty(await positions.GetAllListeningPositionsAsync());
    }

    [Fact]
    public async Task RenamingAListeningPositionRenamesItsRemoteItem()
    {
        using var job = new MozartJob();
        var product = await job.ConnectAsync();
        var id = await product.ListeningPosition.CreateListeningPositionWithSpeakerGroupAsync("Sofa", (await product.SpeakerGroup.GetActiveSpeakerGroupAsync()).Id);

        Assert.True(await product.RemoteSetup.UpdateRemoteItemNameAsync(id, "Armchair"));
        var item = Assert.Single(await product.RemoteSetup.GetConfigureRemoteItemsAsync());
        Assert.Equal((id, "Armchair"), (item.Id, item.Title));
    }
}
