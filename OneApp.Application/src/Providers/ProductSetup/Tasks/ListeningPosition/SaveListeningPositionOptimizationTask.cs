/*
 * Creates a new listening position from the product's room compensation suggestions. It builds a
 * speaker group from the suggested role assignment and room compensation id, creates a listening
 * position bound to that group, activates it, marks setup as successful and publishes analytics. A
 * missing name, suggestion or created group ends the task silently, and any exception is logged
 * and swallowed.
 */
using OneApp.Core.Interfaces.Loading;
using OneApp.Core.Interfaces.Services;
using OneApp.Application.Models.ProductSetup;
using OneApp.Core.Extensions;
using OneApp.Core.Models.Messaging.Analytics;
using OneApp.Core.Models.Product.ListeningPosition;
using static OneApp.Core.Models.Setup.TaskParams;

namespace OneApp.Application.Providers.ProductSetup.Tasks.ListeningPosition;

public class SaveListeningPositionOptimizationTask(IAppLoader appLoader, ITinyMessengerHub messenger) : SetupTask<bool>(appLoader)
{
    private ITinyMessengerHub _messenger = messenger;

    protected override async Task OnExecuteAsync(SetupParameters parameters, SetupExecutionContext executionContext, CancellationToken cancellationToken = default)
    {
        try
        {
            var product = parameters.Product;
            var nameParameter = GetParameter<ListeningPositionNameParameter>(executionContext);
            // Optional: when absent, the listening position is created with a null stand angle.
            var hasAngle = GetParameter<StandPositionAngleParameter>(executionContext);

            if (nameParameter != null && product != null)
            {
                var speakerGroups = await product.RoomCompensation.GetSuggestedRoleAssignmentAsync();
                var roomCompensationId = await product.RoomCompensation.GetSuggestedRoomCompIdAsync();

                // Both suggestions must be present, or no speaker group is created.
                if (speakerGroups != null && roomCompensationId != null)
                {
                    // Low latency is used only when the parameters ask for it; otherwise the group
                    // gets the Mixed profile.
                    var newSpeakerGroup = new SpeakerGroup
                    {
                        FriendlyName = nameParameter.Name,
                        Items = speakerGroups,
                        RoomCompensationId = roomCompensationId,
                        SpeakerPreset = parameters.PresetNumberToUse,
                        LatencyProfile = parameters.ShouldUseLowLatency ? LatencyProfile.LowLatency : LatencyProfile.Mixed
                    };

                    var speakerGroupInfo = await product.SpeakerGroup.CreateSpeakerGroupItemAsync(newSpeakerGroup);

                    if (speakerGroupInfo != null)
                    {
                        float? standAngle = null;
                        if(hasAngle != null)
                            standAngle = hasAngle.CurrentAngle;

                        var listeningPositionId =
                            await product.ListeningPosition.CreateListeningPositionWithSpeakerGroupAsync(speakerGroupInfo.FriendlyName, speakerGroupInfo.Id, standAngle);
                    
                        // A null or empty id means creation failed; the new speaker group is left
                        // in place and the success flag is not set.
                        if (string.IsNullOrEmpty(listeningPositionId))
                        {
                            Logger.Warn("Listening position not created");
                            return;
                        }

                        await product.ListeningPosition.ActivateListeningPositionAsync(listeningPositionId);

                        // Set only after activation completes without throwing.
                        parameters.ListeningPositionSetupSuccessfully = true;
                        
                        // Analytics counts: every WiSA speaker, plus PL speakers that have a Type;
                        // the first value sent is their sum.
                        var arrayCountWisa = speakerGroups.Where(s => s.Id.IsWisaSpeaker()).Count();
                        var arrayCountPl = speakerGroups.Where(s => s.Id.IsPlSpeaker() && s.Type != null).Count();
                        // Distance comes from the item with id "CentreFront", sent as 0 when no
                        // such item exists or its distance is null.
                        var distance = speakerGroups.FirstOrDefault(x => x.Id == "CentreFront")?.Distance;
                        
                        _messenger.Publish(ListeningPositionAnalyticsMessage.CreateListeningPosition(arrayCountWisa + arrayCountPl, parameters.NumberOfTotalExternalSpeakers, arrayCountWisa, arrayCountPl, distance ?? 0));                    
                    }
                }
            }
        }
        catch (Exception e)
        {
            Logger.Warn($"Something went wrong creating listening position {e}");
        }
    }    
}
