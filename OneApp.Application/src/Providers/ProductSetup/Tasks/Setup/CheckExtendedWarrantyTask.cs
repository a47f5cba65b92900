/*
 * Marks the current component as skipped when the product setup's capabilities report no extended
 * warranty support; because the flag is assigned outright, a supporting product or a null
 * ProductSetup sets it to false.
 */
using OneApp.Application.Models.ProductSetup;
using OneApp.Core.Interfaces.Loading;

namespace OneApp.Application.Providers.ProductSetup.Tasks.Setup;

public class CheckExtendedWarrantyTask : SetupTask<bool>
{
    public CheckExtendedWarrantyTask(IAppLoader appLoader)
        : base(appLoader)
    {
    }

    protected override void OnExecute(SetupParameters parameters, SetupExecutionContext executionContext)
    {
        executionContext.SkipCurrentComponent = parameters.ProductSetup?.Capabilities.SetupCapabilities.SupportsExtendedWarranty == false;
    }
}
