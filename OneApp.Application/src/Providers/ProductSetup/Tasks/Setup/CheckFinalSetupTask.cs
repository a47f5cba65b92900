/*
 * Skips the current setup phase when the product type supports modular setup or has
 * SupportsAlexaSetup set.
 */
using OneApp.Application.Models.ProductSetup;
using OneApp.Core.Interfaces.Loading;

namespace OneApp.Application.Providers.ProductSetup.Tasks.Setup
{
    public class CheckFinalSetupTask : SetupTask<bool>
    {
        public CheckFinalSetupTask(IAppLoader appLoader)
            : base(appLoader)
        {
        }

        protected override void OnExecute(SetupParameters parameters, SetupExecutionContext executionContext)
        {
            var productType = parameters.Product?.ProductType;

            // With no product, both comparisons against true fail, so the phase runs.
            if (productType?.Capabilities.SetupCapabilities.SupportsModularSetup == true ||
                productType?.Capabilities.SetupCapabilities.SupportsAlexaSetup == true)
            {
                executionContext.SkipCurrentPhase = true;
            }
        }
    }
}
