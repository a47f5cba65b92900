/*
 * Looks up the listening position for the stored id and, when it is found, sets
 * StandMoveToPosition to its stand angle with an Undefined direction, which CheckStandPositionTask
 * treats as a within-tolerance check. A missing position leaves the target unchanged.
 */
using OneApp.Application.Models.ProductSetup;
using OneApp.Core.Interfaces.Loading;
using OneApp.Core.Models.Product.TVStand;

namespace OneApp.Application.Providers.ProductSetup.Tasks.ListeningPosition;

public class GetListeningPositionStandPositionTask(IAppLoader appLoader) : SetupTask<bool>(appLoader)
{
    protected override async Task OnExecuteAsync(SetupParameters parameters, SetupExecutionContext executionContext, CancellationToken cancellationToken = default)
    {
        var lp = await parameters.Product.ListeningPosition.GetListeningPositionBySceneAsync(parameters.ListeningPositionId);
        if (lp != null)
        {
            parameters.StandMoveToPosition = new SetupStandMove((float)lp.StandAngle, SetupStandMoveDirection.Undefined);
        }
    }
}
