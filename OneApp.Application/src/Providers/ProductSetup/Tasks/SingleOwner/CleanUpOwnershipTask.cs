/*
 * Ends the ownership stage for IBaldwinProduct products. When the product type requires a single
 * owner for the product's software version, ownership checking is switched off again. In every
 * case, ContinueAfterOwnership is then called for such a product. Other products are left
 * untouched.
 */
using OneApp.Syrotec.Interfaces;
using OneApp.Application.Models.ProductSetup;
using OneApp.Core.Interfaces.Loading;
using OneApp.Logging;

namespace OneApp.Application.Providers.ProductSetup.Tasks.SingleOwner
{
    public class CleanUpOwnershipTask : SetupTask<bool>
    {
        public CleanUpOwnershipTask(IAppLoader appLoader)
            : base(appLoader)
        {
        }

        protected override void OnExecute(SetupParameters parameters, SetupExecutionContext executionContext)
        {
            if (parameters.Product is IBaldwinProduct baldwinProduct)
            {
                var productType = baldwinProduct.ProductType;
                if (productType.Capabilities.SetupCapabilities.RequiresSingleOwner(baldwinProduct.ProductInfo.ProductSoftwareVersion()))
                {
                    // The property pattern skips the assignment when Ownership is null.
                    if (baldwinProduct.Ownership is { } ownership)
                    {
                        ownership.AreCheckingAllowed = false;
                    }
                }

                baldwinProduct.ContinueAfterOwnership();
            }
        }
    }
}
