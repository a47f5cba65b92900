/*
 * Recalibrates an existing listening position: it replaces the speaker group's room compensation
 * id and member list with the product's latest suggestions and writes the group back. Speakers
 * that had a role before but are missing from the suggestion are kept with NoRole. Analytics on
 * active and total external speakers is then published, and any exception is logged and swallowed.
 */
using OneApp.Syrotec.Utilities;
using OneApp.Application.Models.ProductSetup;
using OneApp.Core.Extensions;
using OneApp.Core.Interfaces.Loading;
using OneApp.Core.Interfaces.Services;
using OneApp.Core.Models.Messaging.Analytics;
using OneApp.Core.Models.Product.ListeningPosition;

namespace OneApp.Application.Providers.ProductSetup.Tasks.ListeningPosition;

public class SaveRecalibrationTask(IAppLoader appLoader, ITinyMessengerHub messengerHub) : SetupTask<bool>(appLoader)
{
    private readonly ITinyMessengerHub _messengerHub = messengerHub;
    
    protected override async Task OnExecuteAsync(SetupParameters parameters, SetupExecutionContext executionContext, CancellationToken cancellationToken = default)
    {
        try
        {
            var product = parameters.Product;
            var speakerGroupId = parameters.ListeningPositionSpeakerGroupId;
            var speakerGroup = await product.SpeakerGroup.GetRawSpeakerGroupAsync(speakerGroupId);
            
            if (speakerGroup != null)
            {
                var speakerGroupSuggestion = await product.RoomCompensation.GetSuggestedRoleAssignmentAsync();
                var roomCompId = await product.RoomCompensation.GetSuggestedRoomCompIdAsync();
                    
                // Both a suggested id and a role assignment are needed; otherwise the group is
                // left as it was.
                if (roomCompId.HasValue && speakerGroupSuggestion != null)
                {
                    // Must run before Items is replaced, while speakerGroup.Items still holds the
                    // old members.
                    CheckIfSpeakerShouldBeRoleNone(speakerGroup.Items, ref speakerGroupSuggestion);
                    
                    speakerGroup.RoomCompensationId = roomCompId;
                    speakerGroup.Items = speakerGroupSuggestion;
                    await product.SpeakerGroup.SetRawSpeakerGroupAsync(speakerGroup);

                    var arrayExternal = speakerGroupSuggestion.GetAllExternalSpeakers();
                    // Counts external speakers that still have a role, so members demoted to
                    // NoRole above count toward the total but not the active number.
                    var arrayActiveExternalSpeakers =
                        arrayExternal?.Count(x => x.Role != SpeakerGroupMemberRole.NoRole);
                    var arrayCountWisa = speakerGroupSuggestion.Where(s => s.Id.IsWisaSpeaker()).Count();
                    // Unlike creation, PL speakers are counted here whether or not they have a
                    // Type.
                    var arrayCountPl = speakerGroupSuggestion.Where(s => s.Id.IsPlSpeaker()).Count();
                    var distance = speakerGroupSuggestion.FirstOrDefault(x => x.Id == "CentreFront")?.Distance;
                        
                    _messengerHub.Publish(ListeningPositionAnalyticsMessage.ModifyListeningPosition(arrayActiveExternalSpeakers ?? 0, 
                        arrayExternal?.Count() ?? 0,arrayCountWisa,arrayCountPl, distance ?? 0));
                }
            }
        }
        catch (Exception e)
        {
            Logger.Warn($"Something went wrong updating listening position {e}");
        }
    }

    /// <summary>
    /// Keeps dropped speakers in the list: each old member with a role and no matching id in the
    /// new list has its Role set to NoRole and is appended. For example old {A: role, B: role} and
    /// new {A} give {A, B with NoRole}; old members already at NoRole are never added. The old
    /// items themselves are changed.
    /// </summary>
    private void CheckIfSpeakerShouldBeRoleNone(ICollection<SpeakerItem> oldList, ref List<SpeakerItem> newList)
    {
        foreach (var oldSpeaker in oldList)
        {
            if (oldSpeaker.Role != SpeakerGroupMemberRole.NoRole && newList.FirstOrDefault(x => x.Id == oldSpeaker.Id) == null)
            {
                oldSpeaker.Role = SpeakerGroupMemberRole.NoRole;
                newList.Add(oldSpeaker);
            }
        }
    }
}
