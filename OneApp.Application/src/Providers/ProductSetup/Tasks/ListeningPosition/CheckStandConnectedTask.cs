/*
 * Skips the current setup component when the product's TV stand reports that it is not connected;
 * with no product in the parameters, the flags stay as they were.
 */
using OneApp.Application.Models.ProductSetup;
using OneApp.Core.Interfaces.Loading;

namespace OneApp.Application.Providers.ProductSetup.Tasks.ListeningPosition;

public class CheckStandConnectedTask(IAppLoader appLoader) : SetupTask<bool>(appLoader)
{
    protected override async Task OnExecuteAsync(SetupParameters parameters, SetupExecutionContext executionContext, CancellationToken cancellationToken = default)
    {
        var product = parameters.Product;
        if (product != null)
        {

            if (!await product.TvStand.StandConnectedAsync())
            {
                executionContext.SkipCurrentComponent = true;
            }
        }
    }
}
