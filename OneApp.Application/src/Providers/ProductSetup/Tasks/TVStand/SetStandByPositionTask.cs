using OneApp.Application.Models.ProductSetup;
using OneApp.Core.Interfaces.Loading;
using static OneApp.Core.Models.Setup.TaskParams;

namespace OneApp.Application.Providers.ProductSetup.Tasks.TVStand;

/// <summary>
/// Stores on the stand the standby angle chosen on the previous screen.
/// </summary>
public class SetStandByPositionTask(IAppLoader appLoader) : SetupTask<bool>(appLoader)
{
    protected override async Task OnExecuteAsync(SetupParameters parameters, SetupExecutionContext executionContext, CancellationToken cancellationToken = default)
    {
        var product = parameters.Product;
        var angleParameter = GetParameter<StandPositionAngleParameter>(executionContext);
        if (product != null && angleParameter != null)
        {
            if (!await product.TvStand.SetStandbyPositionAsync(angleParameter.StandByAngle))
            {
                Logger.Warn($"Can't save standby position {angleParameter.StandByAngle}");
            }
        }
    }
}
