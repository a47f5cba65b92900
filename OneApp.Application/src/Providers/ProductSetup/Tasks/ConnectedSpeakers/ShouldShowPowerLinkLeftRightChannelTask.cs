/*
 * For the EZ4 product type, loads the active speaker group and its items with ids pl1l and pl1r,
 * storing the group id and both items on the parameters. When both items are found, or there is no
 * group, it returns with no skip flag and force-on still set, so the component runs. Otherwise it
 * gives a found item its role, switches force-on off and skips the component; other products only
 * do the last two steps.
 */
using OneApp.Application.Models.ProductSetup;
using OneApp.Application.Factories;
using OneApp.Core.Interfaces.Loading;
using OneApp.Core.Models.Product.ListeningPosition;
using System.Linq;
using System.Threading;
using System.Threading.Tasks;

namespace OneApp.Application.Providers.ProductSetup.Tasks.ConnectedSpeakers
{
    public class ShouldShowPowerLinkLeftRightChannelTask : SetupTask<bool>
    {
        public ShouldShowPowerLinkLeftRightChannelTask(IAppLoader appLoader)
            : base(appLoader)
        {
        }

        protected override async Task OnExecuteAsync(SetupParameters parameters, SetupExecutionContext executionContext, CancellationToken cancellationToken = default)
        {
            if (parameters.Product?.ProductType == ProductTypeFactory.AllProducts.EZ4)
            {
                var groupInfo = await parameters.Product.SpeakerGroup.GetActiveSpeakerGroupAsync();
                var item = await parameters.Product.SpeakerGroup.GetSpeakerGroupItemAsync(
                    parameters.SpeakerGroupId = groupInfo?.Id.ToString() ?? string.Empty);

                var powerLinkLeft = parameters.PowerLinkLeft = item?.Items?.FirstOrDefault(x => x.Id == "pl1l");
                var powerLinkRight = parameters.PowerLinkRight = item?.Items?.FirstOrDefault(x => x.Id == "pl1r");

                // && binds tighter than ||, so this reads as both items found, or no group id.
                if (powerLinkRight != null && powerLinkLeft != null || string.IsNullOrEmpty(parameters.SpeakerGroupId))
                    return;

                // Changes the role of the PowerLinks
                // Update the speaker group if we have the channel info
                if (powerLinkLeft != null)
                {
                    // Only one of the two items can exist here: pl1l alone gets the Left role,
                    // pl1r alone gets Right, and with neither no update is sent.
                    var speaker = powerLinkLeft;
                    speaker.Role = SpeakerGroupMemberRole.Left;
                    await parameters.Product.SpeakerGroup.UpdateSpeakerGroupItemAsync(parameters.SpeakerGroupId, speaker);
                }
                else if (powerLinkRight != null)
                {
                    var speaker = powerLinkRight;
                    speaker.Role = SpeakerGroupMemberRole.Right;
                    await parameters.Product.SpeakerGroup.UpdateSpeakerGroupItemAsync(parameters.SpeakerGroupId, speaker);
                }

                await parameters.Product.Output.UpdateForceOnModeAsync(false);

                executionContext.SkipCurrentComponent = true;
                return;
            }

            await parameters.Product.Output.UpdateForceOnModeAsync(false);

            executionContext.SkipCurrentComponent = true;
        }
    }
}
