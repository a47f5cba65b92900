/*
 * Sets SkipCurrentComponent on the execution context when the parameters' ShowBrandProtection is
 * false. When ShowBrandProtection is true, it leaves the context unchanged.
 */
using OneApp.Application.Models.ProductSetup;
using OneApp.Core.Interfaces.Loading;

namespace OneApp.Application.Providers.ProductSetup.Tasks.Account;

public class ShouldShowBrandProtectionTask : SetupTask<bool>
{
    public ShouldShowBrandProtectionTask(IAppLoader appLoader) : base(appLoader)
    {
    }

    protected override void OnExecute(SetupParameters parameters, SetupExecutionContext executionContext)
    {
        if (!parameters.ShowBrandProtection)
        {
            executionContext.SkipCurrentComponent = true;
        }
    }
}
