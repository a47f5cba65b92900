/*
 * Builds the list of speakers for advanced room compensation from the listening position's speaker
 * group and copies the group's latency profile into ShouldUseLowLatency. With no group id or no
 * group found it returns early and leaves both values untouched.
 */
using OneApp.Application.Models.ProductSetup;
using OneApp.Core.Interfaces.Loading;
using OneApp.Core.Models.Product.ListeningPosition;
using OneApp.Core.Models.Product.RoomCompensation;

namespace OneApp.Application.Providers.ProductSetup.Tasks.ListeningPosition;

public class DetermineSpeakersForRoomCompensationTask(IAppLoader appLoader) : SetupTask<bool>(appLoader)
{
    protected override async Task OnExecuteAsync(SetupParameters parameters, SetupExecutionContext executionContext, CancellationToken cancellationToken = default)
    {
        // Cleared before the early returns, so a stale error state does not outlive this step.
        parameters.RoomCompensationErrorState = null;
        var speakerGroupId = parameters.ListeningPositionSpeakerGroupId;
        if (speakerGroupId == null)
        {
            return;
        }

        var speakerGroup = await parameters.Product.SpeakerGroup.GetRawSpeakerGroupAsync(speakerGroupId);
        if (speakerGroup == null)
        {
            return;
        }

        // Items with a null Id are dropped as well, because the null-conditional Contains yields
        // null, which is not equal to false.
        var includedSpeakers = speakerGroup.Items
            .Where(x => x.Role != SpeakerGroupMemberRole.Disabled)
            .Where(x => x.Id?.Contains("Virtual") == false)
            .Select(x => new SpeakerGroupSimpleItem(x.Id, x.Type)).ToList();

        parameters.SpeakersToIncludeInAdvancedRoomCompensation = includedSpeakers;
        parameters.ShouldUseLowLatency = speakerGroup.LatencyProfile == LatencyProfile.Low;
    }
}
