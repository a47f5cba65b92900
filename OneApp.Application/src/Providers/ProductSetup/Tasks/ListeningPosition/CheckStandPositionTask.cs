/*
 * Decides whether the stand-move step is needed by comparing the stand's current angle with the
 * target in StandMoveToPosition, and skips the component when the stand already satisfies that
 * target. A missing product, a missing target or a disconnected stand also marks the skip, and
 * nothing here clears a skip once it is set.
 */
using OneApp.Application.Models.ProductSetup;
using OneApp.Core.Interfaces.Loading;
using OneApp.Core.Models.Product.TVStand;

namespace OneApp.Application.Providers.ProductSetup.Tasks.ListeningPosition;

public class CheckStandPositionTask(IAppLoader appLoader) : SetupTask<bool>(appLoader)
{
    /// <summary>
    /// Tolerance in the same units as the stand angle; every bound below is the target plus or
    /// minus this value, and all comparisons are strict.
    /// </summary>
    private float _threshold = 3.0f;

    protected override async Task OnExecuteAsync(SetupParameters parameters, SetupExecutionContext executionContext, CancellationToken cancellationToken = default)
    {
        var product = parameters.Product;
        if (product != null)
        {
            if (parameters.StandMoveToPosition is { } moveModel)
            {
                if (!await product.TvStand.StandConnectedAsync())
                {
                    executionContext.SkipCurrentComponent = true;
                }

                var currentStandChangeModel = await product.TvStand.GetAngleAsync();
                var currentStandPosition = currentStandChangeModel.CurrentAngle;

                // Example with a target of 40: Undefined skips for angles strictly between 37 and
                // 43, North skips above 43, and South skips below 37.
                switch (moveModel.Direction)
                {
                    case SetupStandMoveDirection.Undefined:
                        if (currentStandPosition < moveModel.Angle + _threshold &&
                            currentStandPosition > moveModel.Angle - _threshold)
                        {
                            executionContext.SkipCurrentComponent = true;
                        }
                        break;
                    case SetupStandMoveDirection.North:
                        if (currentStandPosition > moveModel.Angle + _threshold)
                        {
                            executionContext.SkipCurrentComponent = true;
                        }
                        break;
                    case SetupStandMoveDirection.South:
                        if (currentStandPosition < moveModel.Angle - _threshold)
                        {
                            executionContext.SkipCurrentComponent = true;
                        }
                        break;
                }
            }
            else
            {
                executionContext.SkipCurrentComponent = true;
            }
        }
        else
        {
            executionContext.SkipCurrentComponent = true;
        }

        // The base step runs on every path, after the skip decision.
        await base.OnExecuteAsync(parameters, executionContext, cancellationToken);
    }
}
