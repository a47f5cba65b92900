using OneApp.Application.Models.ProductSetup;
using OneApp.Core.Interfaces.Loading;
using OneApp.Core.Models.Product.ListeningPosition;
using OneApp.Core.Models.Product.RoomCompensation;

namespace OneApp.Application.Providers.ProductSetup.Tasks.ListeningPosition;

/// <summary>
/// Clears the last error and restores the latency choice from the current speaker group before room
/// sensing runs again.
/// </summary>
public class PrepareForRerunRoomSenseTask(IAppLoader appLoader) : SetupTask<bool>(appLoader)
{
    protected override async Task OnExecuteAsync(SetupParameters parameters, SetupExecutionContext executionContext, CancellationToken cancellationToken = default)
    {
        parameters.RoomCompensationErrorState = null;
        var speakerGroupId = parameters.ListeningPositionSpeakerGroupId;
        var speakerGroup = await parameters.Product.SpeakerGroup.GetRawSpeakerGroupAsync(speakerGroupId);
        // A missing group is logged, and ShouldUseLowLatency keeps its previous value.
        if (speakerGroup == null)
        {
            Logger.Error("Prepare rerun roomsense error - speakergroup doesn't exist id: " + speakerGroupId);
            return;
        }

        parameters.ShouldUseLowLatency = speakerGroup?.LatencyProfile == LatencyProfile.Low;
    }
}
