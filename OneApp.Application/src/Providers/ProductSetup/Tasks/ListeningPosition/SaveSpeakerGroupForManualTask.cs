/*
 * Writes the chosen speaker preset and latency profile onto the listening position's existing
 * speaker group, reading the raw group and saving it back. Nothing happens when the group cannot
 * be read.
 */
using OneApp.Syrotec.Utilities;
using OneApp.Application.Models.ProductSetup;
using OneApp.Core.Interfaces.Loading;

namespace OneApp.Application.Providers.ProductSetup.Tasks.ListeningPosition;

public class SaveSpeakerGroupForManualTask(IAppLoader appLoader) : SetupTask<bool>(appLoader)
{
    protected override async Task OnExecuteAsync(SetupParameters parameters, SetupExecutionContext executionContext, CancellationToken cancellationToken = default)
    {
        // Runs the base class's synchronous OnExecute before the async update.
        base.OnExecute(parameters, executionContext);
        var speakerGroup = await parameters.Product.SpeakerGroup.GetRawSpeakerGroupAsync(parameters.ListeningPositionSpeakerGroupId);
          
        if (speakerGroup != null)
        {
            speakerGroup.SpeakerPreset = parameters.PresetNumberToUse;
            // Low latency only when the parameters ask for it; otherwise Mixed.
            speakerGroup.LatencyProfile = parameters.ShouldUseLowLatency
                ? Core.Models.Product.ListeningPosition.LatencyProfile.LowLatency
                : Core.Models.Product.ListeningPosition.LatencyProfile.Mixed;
            await parameters.Product.SpeakerGroup.SetRawSpeakerGroupAsync(speakerGroup);
        }
    }
}
