using OneApp.Application.Models.ProductSetup;
using OneApp.Cloud;
using OneApp.Core.Interfaces.Loading;
using OneApp.Core.Interfaces.Managers;

namespace OneApp.Application.Providers.ProductSetup.Tasks.ProductInformation;

/// <summary>
/// After the product is added to the account, asks the cloud whether it is eligible for the
/// extended warranty and keeps the answer on the product info. A failed lookup is only logged, so
/// the setup goes on and the answer is asked for again later.
/// </summary>
public class CheckIxnerenEligibilityTask(IRepository repository, IAccountManager accountManager, IAppLoader appLoader)
    : SetupTask<bool>(appLoader)
{
    protected override async Task OnExecuteAsync(SetupParameters parameters, SetupExecutionContext executionContext, CancellationToken cancellationToken = default)
    {
        var product = parameters.Product;
        if (product?.ProductType?.Capabilities.TypeCapabilities.SupportsIxneren != true)
        {
            return;
        }

        try
        {
            var eligibility = await repository.GetDeviceIxnerenEligibilityAsync(product.ProductInfo.Serial);
            if (eligibility is null)
            {
                return;
            }

            product.ProductInfo.IsIxnerenEligible = eligibility.IsEligible;
            await accountManager.UpdateProductLocallyAsync(product.ProductInfo);
        }
        catch (Exception e)
        {
            Logger.Error(e, "Failed to get the extended warranty eligibility");
        }
    }
}
