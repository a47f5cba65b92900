using OneApp.Core.Models.Product.ListeningPosition;
using OneApp.Core.Models.Product.RoomCompensation;
using OneApp.Core.Models.ProductControl;
using OneApp.Helpers;
using Xunit;

namespace OneApp.Tests.Mozart;

/// <summary>On a soundbar (CA44): its control page's PLAY_AND_WALL tile is the listening-position tile; the user makes a listening position on the Mozart product's speaker group, activates it, renames it and deletes it; its remote button comes and goes with it.</summary>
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

    /// <summary>The stand angle of a listening position that has one is changed to the new angle.</summary>
    [Fact]
    public async Task AStandAngleChangeIsKept()
    {
        using var job = new MozartJob(type: "1805");
        var product = await job.ConnectAsync();
        var positions = product.ListeningPosition;

        var id = await positions.CreateListeningPositionWithSpeakerGroupAsync("Sofa", (await product.SpeakerGroup.GetActiveSpeakerGroupAsync()).Id, 10);
        Assert.True(await positions.UpdateListeningPositionStandAngleAsync(id, 30));
        Assert.Equal(30, (await positions.GetListeningPositionBySceneAsync(id)).StandAngle);
    }

    /// <summary>A speaker group saved with low latency reads back with low latency (as the room-sense rerun reads it).</summary>
    [Fact]
    public async Task ASpeakerGroupKeepsItsLowLatencyProfile()
    {
        using var job = new MozartJob(type: "1805");
        var product = await job.ConnectAsync();

        var group = await product.SpeakerGroup.CreateSpeakerGroupItemAsync(new SpeakerGroup { FriendlyName = "Sofa", Items = [], LatencyProfile = LatencyProfile.Low });
        Assert.Equal(LatencyProfile.Low, (await product.SpeakerGroup.GetRawSpeakerGroupAsync(group.Id)).LatencyProfile);
    }

    /// <summary>With the microphone (a Jalnoro Theatre, CA44): the room-sense page starts the measurement with the product's own row ticked
    /// (no speakers named), waits for the product's "done", and the save task keeps the suggested group as a listening position.</summary>
    [Fact]
    public async Task RoomSenseMeasuresTheSpeakersAndThePositionKeepsTheirRolesDistancesAndLevels()
    {
        using var job = new MozartJob(type: "1805", powerLink: "pl1l");
        var product = await job.ConnectAsync();
        Assert.True(await product.Output.ModifySpeakerTypeAsync("pl1l", (await product.Output.GetSupportedSpeakersAsync()).First()));
        var done = new TaskCompletionSource();
        product.RoomCompensation.OnAdvancedRoomCompensationStateChanged += (_, state) => { if (state == RoomCompensationStateValueState.Completed) done.TrySetResult(); };

        Assert.Equal(AdvancedRoomCompensationState.Success, await product.RoomCompensation.RunAdvancedRoomCompensationAsync([], false, null, false));
        await done.Task.WaitAsync(TimeSpan.FromSeconds(15));
        var group = await product.SpeakerGroup.CreateSpeakerGroupItemAsync(new SpeakerGroup { FriendlyName = "Sofa", Items = await product.RoomCompensation.GetSuggestedRoleAssignmentAsync(), RoomCompensationId = await product.RoomCompensation.GetSuggestedRoomCompIdAsync() });
        await product.ListeningPosition.CreateListeningPositionWithSpeakerGroupAsync(group.FriendlyName, group.Id);

        var position = Assert.Single(await product.ListeningPosition.GetAllListeningPositionsAsync());
        var speakers = (await product.SpeakerGroup.GetRawSpeakerGroupAsync(position.SpeakerGroupId)).Items;
        // The microphone 3 m in front of the product: the Power Link speaker 2 m to its left is its left surround, turned down to the farthest driver's level.
        Assert.Equal((SpeakerGroupMemberRole.SurroundLeft, 200, -3.5f), speakers.Where(s => s.Id == "pl1l").Select(s => (s.Role, s.Distance, s.Gain)).Single());
        Assert.Equal(300, speakers.Single(s => s.Role == SpeakerGroupMemberRole.FrontCenter).Distance);
    }
}
