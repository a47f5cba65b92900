using OneApp.Application.Models.ProductSetup;
using OneApp.Core.Interfaces.Loading;

namespace OneApp.Application.Providers.ProductSetup.Tasks.ProductInformation;

/// <summary>
/// Once the tasks before it have worked out the product type (the setup category is no longer
/// undetermined), the rest of the phase is skipped; otherwise the next component tries another way.
/// </summary>
public class CheckTypeDiscoveryTask(IAppLoader appLoader) : SetupTask<bool>(appLoader)
{
    protected override void OnExecute(SetupParameters parameters, SetupExecutionContext executionContext)
    {
        if (parameters.SetupCategory is { } setupCategory && !setupCategory.IsUndetermined())
        {
            Logger.Info($"Product type found, setup category {setupCategory}");
            executionContext.SkipCurrentPhase = true;
        }
    }
}
