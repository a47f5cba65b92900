/*
 * Refreshes a product's terms and conditions during setup, but only when the product is present
 * and its product type's BNR capabilities report both support for BNR and that the terms should be
 * updated; otherwise the task does nothing.
 */
using System.Threading;
using System.Threading.Tasks;
using OneApp.Application.Models.ProductSetup;
using OneApp.Core.Interfaces.Loading;

namespace OneApp.Application.Providers.ProductSetup.Tasks.Setup
{
    public class AcceptTermsOnProductTask : SetupTask<bool>
    {
        public AcceptTermsOnProductTask(IAppLoader appLoader)
            : base(appLoader)
        {
        }

        protected override async Task OnExecuteAsync(SetupParameters parameters, SetupExecutionContext executionContext, CancellationToken cancellationToken = default)
        {
            // Always make sure bnr is updated before sign in if bnr is in setup
            var productType = parameters.Product?.ProductType;
            // The == true comparisons make a null product type count as not needing the update.
            if (parameters.Product != null &&
                productType?.Capabilities.BnrCapabilities.SupportsBnr == true &&
                productType?.Capabilities.BnrCapabilities.ShouldUpdateTermsAndConditions == true)
            {
                await parameters.Product.Terms.UpdateTermsAndConditionsAsync();
            }
        }
    }
}
