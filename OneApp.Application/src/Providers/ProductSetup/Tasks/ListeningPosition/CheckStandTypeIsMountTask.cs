/*
 * Counterpart of the floor-stand check: skips the current component and marks it as a skipped
 * navigation task when StandTypeHelper does not classify the proxy link type as a wall mount; a
 * null product changes nothing.
 */
using OneApp.Application.Models.ProductSetup;
using OneApp.Core.Interfaces.Loading;
using OneApp.Core.Providers;

namespace OneApp.Application.Providers.ProductSetup.Tasks.ListeningPosition;

public class CheckStandTypeIsMountTask(IAppLoader appLoader) : SetupTask<bool>(appLoader)
{
    protected override void OnExecute(SetupParameters parameters, SetupExecutionContext executionContext)
    {
        var product = parameters.Product;
        if (product != null)
        {
            if (!StandTypeHelper.IsWallMount(product.ProductInfo.ProxyLinkType))
            {
                executionContext.SkipCurrentComponent = true;
                executionContext.CurrentComponent.SkippedNavigationTask = true;
            }
        }
    }
}
