using OneApp.Core.Models.ProductControl;
using OneApp.Helpers;
using Xunit;

namespace OneApp.Tests.Mozart;

/// <summary>Job 23, on a soundbar (CA44): its control page's PLAY_AND_WALL tile is the listening-position tile; the user makes a listening position on the Mozart product's speaker group, activates it, renames it and deletes it; its remote button comes and goes with it.</summary>
[Collection(Jobs.AppJoin.Globals)]
public class ListeningPositionTests
{
    [Fact]
    public async Task AListeningPositionIsKeptByTheProductWithItsRemoteButton()
    {
        using var job = new MozartJob(type: "1805");
        var product = await job.ConnectAsync();
        var tile = product.ProductControlConfigurations.Tiles.Single(t => t.TileType == ProductControlTileTypes.PLAY_AND_WALL);
        Assert.Equal("ProductControlListeningPositionTileViewModel", tile.GetTileViewModel(product).GetType().Name);
        var group = (await product.SpeakerGroup.GetActiveSpeakerGroupAsync()).Id;
        var positions = product.ListeningPosition;

        var id = await positions.CreateListeningPositionWithSpeakerGroupAsync("Sofa", group);
        Assert.NotEmpty(id);
        Assert.True(await positions.ActivateListeningPositionAsync(id));
        Assert.Equal(Guid.Parse(id), await positions.GetActiveListeningPositionId());
        // Renamed as the name task does: the position and its remote button (added under the "ListeningPosition" menu).
        Assert.True(await positions.UpdateListeningPositionNameAsync(id, "Armchair"));
        Assert.True(await product.RemoteSetup.UpdateRemoteItemNameAsync(id, "Armchair"));
        var position = Assert.Single(await positions.GetAllListeningPositionsAsync());
        Assert.Equal(("Armchair", group), (position.Name, position.SpeakerGroupId));
        var button = Assert.Single(await product.RemoteSetup.GetConfigureRemoteItemsAsync(), i => i.Subtitle == "ListeningPosition");
        Assert.Equal((id, "Armchair"), (button.Id, button.Title));

        Assert.True(await positions.DeleteListeningPositionAsync(id));
        Assert.Empty(await positions.GetAllListeningPositionsAsync());
        Assert.DoesNotContain(await product.RemoteSetup.GetConfigureRemoteItemsAsync(), i => i.Subtitle == "ListeningPosition");
    }
}
