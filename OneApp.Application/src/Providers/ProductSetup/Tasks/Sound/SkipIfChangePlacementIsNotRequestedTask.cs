/*
 * Continues the placement phase only when the room compensation parameter asks to change placement
 * and the product is not already in a stereo pair; otherwise the phase is skipped. When it
 * continues, it offers Free and WallCorner as speaker positions and preselects the one equal to
 * the parameter's current placement.
 */
using System.Collections.Generic;
using System.Linq;
using System.Threading;
using System.Threading.Tasks;
using OneApp.Application.Models.ProductSetup;
using OneApp.Application.Models.ProductSetup.SpeakerPosition;
using OneApp.Core.Interfaces.Loading;
using OneApp.Core.Models.Product;
using static OneApp.Core.Models.Setup.TaskParams;

namespace OneApp.Application.Providers.ProductSetup.Tasks.Sound
{
    public class SkipIfChangePlacementIsNotRequestedTask : SetupTask<bool>
    {
        public SkipIfChangePlacementIsNotRequestedTask(IAppLoader appLoader)
            : base(appLoader)
        {
        }

        protected override async Task OnExecuteAsync(SetupParameters parameters, SetupExecutionContext executionContext, CancellationToken cancellationToken = default)
        {
            var roomCompensationParameter = this.GetParameter<RoomCompensationParameter>(executionContext);
            // A missing parameter counts as no request to change placement.
            if (roomCompensationParameter == null || !roomCompensationParameter.GoToChangePlacement)
            {
                executionContext.SkipCurrentPhase = true;
                return;
            }

            // If already in stereo pair, we should not display the placement setups, since the pair setup has it on the ui.
            if (parameters.Product?.ProductType.Capabilities.SetupCapabilities.SupportsMozartStereoPair == true &&
                await parameters.Product.SpeakerLink.IsInPairAsync())
            {
                executionContext.SkipCurrentPhase = true;
                return;
            }

            var productType = parameters.Product?.ProductType;
            var placements = new List<SpeakerPositionRoomCompensationItemViewModel>
            {
                new(RoomCompensationPlacement.Free, productType, false),
                new(RoomCompensationPlacement.WallCorner, productType, false),
            };

            foreach (var placement in placements)
            {
                // If the current placement is neither option, no item is selected.
                placement.IsSelected = placement.Placement == roomCompensationParameter.Placement;
            }

            parameters.SpeakerPositions = placements.Cast<ISpeakerPosition>().ToList();
        }
    }
}
