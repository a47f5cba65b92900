/*
 * Sets the product's region through the region manager during setup. OnExecuteAsync checks that
 * the product supports BNR and hands off to SetProductInformationAsync. That method pings the
 * product first and throws SetupTaskException, with a connection-failed ErrorMessage, if the
 * product does not answer. Products without BNR support, or a null product, end the task with
 * nothing done.
 */
using System.Threading;
using System.Threading.Tasks;
using OneApp.Application.Factories;
using OneApp.Application.Interfaces.Managers;
using OneApp.Application.Models.ProductSetup;
using OneApp.Core.Interfaces;
using OneApp.Core.Interfaces.Loading;
using OneApp.Core.Models.Exceptions;
using OneApp.Core.Models.Messaging;
using OneApp.Logging;
using OneApp.Strings;
using OneApp.Utilities.Extensions;
using OneApp.Utilities.Factories;

namespace OneApp.Application.Providers.ProductSetup.Tasks.Misc;

public class SetRegionOnProductTask : SetupTask<bool>
{
    private readonly IRegionManager _regionManager;

    public SetRegionOnProductTask(IRegionManager regionManager, IAppLoader appLoader)
        : base(appLoader)
    {
        _regionManager = regionManager;
    }

    protected override async Task OnExecuteAsync(SetupParameters parameters, SetupExecutionContext executionContext,
        CancellationToken cancellationToken = default)
    {
        var product = parameters.Product;
        product?.ThrowSetupExceptionIfParameterIsNull("Product", "Needed parameter was null for SetRegionOnProductTask");

        var selectedProduct = parameters.Product;
        // ProductType is null-checked here too, so a product with no type is skipped rather than
        // throwing.
        if (selectedProduct?.ProductType?.Capabilities.BnrCapabilities.SupportsBnr ?? false)
        {
            await SetProductInformationAsync(selectedProduct, parameters.IsFromSettings);
        }
    }

    /// <summary>
    /// Precondition: product is non-null; it is only called after the capability check above has
    /// passed.
    /// </summary>
    private async Task SetProductInformationAsync(IProduct product, bool isFromSettings)
    {
        if (!await product.ConnectionManager.PingAsync())
        {
            ErrorMessage = SetupErrorMessageFactory.GeneralErrorMessageFactory.ConstructConnectionFailedMessage();
            throw new SetupTaskException("Ping to product failed");
        }

        if (isFromSettings)
        {
            ProgressMessage = new MessageBlock(FeatureResources.ProductSetupSettingRegion);
        }
        // Errors from the region manager are not caught, so they fail the task.
        await _regionManager.SetRegionAsync(product);
    }
}
