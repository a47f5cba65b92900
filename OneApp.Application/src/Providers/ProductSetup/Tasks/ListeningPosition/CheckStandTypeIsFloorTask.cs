/*
 * Skips the current component, and marks it as a skipped navigation task, when StandTypeHelper
 * does not classify the product's proxy link type as a floor stand; a null product changes
 * nothing.
 */
using OneApp.Application.Models.ProductSetup;
using OneApp.Core.Interfaces.Loading;
using OneApp.Core.Providers;

namespace OneApp.Application.Providers.ProductSetup.Tasks.ListeningPosition;

public class CheckStandTypeIsFloorTask(IAppLoader appLoader) : SetupTask<bool>(appLoader)
{
    protected override void OnExecute(SetupParameters parameters, SetupExecutionContext executionContext)
    {
        var product = parameters.Product;
        if (product != null)
        {
            if (!StandTypeHelper.IsFloorStand(product?.ProductInfo?.ProxyLinkType))
            {
                executionContext.SkipCurrentComponent = true;
                executionContext.CurrentComponent.SkippedNavigationTask = true;
            }
        }
    }
}
