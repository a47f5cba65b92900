/*
 * Replaces the room compensation id on the current listening position's speaker group with the
 * product's newly suggested one. It reads the raw speaker group, swaps the id and writes the whole
 * group back. Any exception is logged and the task still ends normally.
 */
using OneApp.Core.Interfaces.Loading;
using OneApp.Core.Interfaces.Services;
using OneApp.Application.Models.ProductSetup;

namespace OneApp.Application.Providers.ProductSetup.Tasks.ListeningPosition;

public class SaveListeningPositionRoomCompensationTask(IAppLoader appLoader, ITinyMessengerHub messengerHub) : SetupTask<bool>(appLoader)
{
    private readonly ITinyMessengerHub _messengerHub = messengerHub;
    
    protected override async Task OnExecuteAsync(SetupParameters parameters, SetupExecutionContext executionContext, CancellationToken cancellationToken = default)
    {
        try
        {
            Logger.Info("Running save listening position room compensation");
            var product =  parameters.Product;
            var speakerGroupId = parameters.ListeningPositionSpeakerGroupId;
            // The speaker group id comes from the setup parameters, which an earlier step must
            // have filled.
            var speakerGroup = await product.SpeakerGroup.GetRawSpeakerGroupAsync(speakerGroupId);
            
            if (speakerGroup != null)
            {
                var roomCompId = await product.RoomCompensation.GetSuggestedRoomCompIdAsync();
                Logger.Info($"Running save listening position, suggested id: {roomCompId}");
                    
                // Without a suggested id the stored group is left unchanged.
                if (roomCompId.HasValue)
                {
                    Logger.Info($"Saving new room compensation id, old: {speakerGroup.RoomCompensationId}, new: {roomCompId}");
                    speakerGroup.RoomCompensationId = roomCompId;
                    // The whole raw group is written back, so its other fields keep the values
                    // just read.
                    await product.SpeakerGroup.SetRawSpeakerGroupAsync(speakerGroup);
                }
            }
        }
        catch (Exception e)
        {
            Logger.Warn(e, $"Something went wrong updating room compensation on listening position {e}");
        }
    }
}
