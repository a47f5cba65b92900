/*
 * Scans the enabled members of the listening position's speaker group and raises two flags from
 * substrings of each member's Type text. A Type containing "50" or "90" sets both flags, while a
 * Type from the second list sets only the directivity flag. When the group lookup returns null,
 * both flags keep whatever earlier tasks left in them.
 */
using OneApp.Application.Models.ProductSetup;
using OneApp.Core.Interfaces.Loading;

namespace OneApp.Application.Providers.ProductSetup.Tasks.ListeningPosition;

/// <summary>
/// Sets the Zaldelio 50/90 and directivity flags from the enabled speakers in the group; the flags
/// are reset only when the group is found.
/// </summary>
public class DetermineSpeakersInSpeakerGroupForManualTask(IAppLoader appLoader) : SetupTask<bool>(appLoader)
{
    protected override async Task OnExecuteAsync(SetupParameters parameters, SetupExecutionContext executionContext, CancellationToken cancellationToken = default)
    {
        base.OnExecute(parameters, executionContext);
        var allSpeakersIncluded = (await parameters.Product.SpeakerGroup.GetRawSpeakerGroupAsync(parameters.ListeningPositionSpeakerGroupId))?.Items;
        if (allSpeakersIncluded != null)
        {
            parameters.HasIncludedZaldelio50OrZaldelio90 = false;
            parameters.HasSpeakerWithDirectivity = false;
            foreach (var includedSpeaker in allSpeakersIncluded)
            {
                // Disabled members are ignored; the matches below are case-sensitive substring
                // tests, so any Type containing those characters counts, not only a named model.
                if (includedSpeaker.Role != Core.Models.Product.ListeningPosition.SpeakerGroupMemberRole.Disabled)
                {
                    // Once the first flag is true this branch is not entered again, but by then
                    // both flags are already set.
                    if (!parameters.HasIncludedZaldelio50OrZaldelio90 &&
                        (includedSpeaker.Type?.Contains("50") == true || includedSpeaker.Type?.Contains("90") == true))
                    {
                        parameters.HasIncludedZaldelio50OrZaldelio90 = true;
                        parameters.HasSpeakerWithDirectivity = true;
                    }

                    if (includedSpeaker.Type?.Contains("28") == true ||
                        includedSpeaker.Type?.Contains("Zaldelio 8") == true ||
                        includedSpeaker.Type?.Contains("Jalnoro A5") == true ||
                        includedSpeaker.Type?.Contains("Jalnoro Balance") == true)
                    {
                        parameters.HasSpeakerWithDirectivity = true;
                    }
                }
            }
        }
    }
}
