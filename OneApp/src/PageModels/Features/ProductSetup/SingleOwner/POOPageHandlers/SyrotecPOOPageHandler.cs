/*
 * Starts the ownership setup flow for Baldwin products that require a single owner, either on
 * request during setup or when a loaded product raises its unauthorized event.
 * IsCheckingForOwnership is set while the flow runs, and the request path skips products already
 * being checked.
 */
using System;
using System.Threading.Tasks;
using OneApp.Syrotec.Interfaces;
using OneApp.Application.Providers.ProductSetup;
using OneApp.Core.Interfaces;

namespace OneApp.PageModels.Features.ProductSetup.SingleOwner.POOPageHandlers;

public class SyrotecPOOPageHandler : POOPageHandlerBase
{
    public SyrotecPOOPageHandler(Lazy<IProductSetupInitializer> setupInitializer) : base(setupInitializer)
    {
    }

    /// <summary>
    /// Every condition must hold: connected, single owner required for this software version, proof
    /// missing and no check in progress. The flow runs only when the ownership check says the user
    /// is not the owner; otherwise the result is false.
    /// </summary>
    public async Task<bool> RunOwnershipFlowIfNeededAsync(IBaldwinProduct baldwinProduct)
    {
        if (baldwinProduct.IsConnected &&
            baldwinProduct.ProductType.Capabilities.SetupCapabilities.RequiresSingleOwner(
                baldwinProduct.ProductInfo.ProductSoftwareVersion()))
        {
            if (baldwinProduct.Ownership.IsMissingProofOfOwnership)
            {
                if (!baldwinProduct.Ownership.IsCheckingForOwnership)
                {
                    bool isOwner = await baldwinProduct.Ownership.CheckIfUserHasOwnershipForProductAsync();
                    if (!isOwner)
                    {
                        return await RunOwnershipFlowAsync(baldwinProduct);
                    }
                }
            }
        }

        return false;
    }

    protected override void OnLoad(IProduct product)
    {
        if (product is IBaldwinProduct baldwinProduct)
        {
            // Removing before adding keeps a single subscription across repeated Load calls.
            baldwinProduct.Ownership.UnauthorizedEvent -= OwnershipIsNeededForProductEvent;
            baldwinProduct.Ownership.UnauthorizedEvent += OwnershipIsNeededForProductEvent;
        }
    }

    protected override void OnUnload(IProduct product)
    {
        if (product is IBaldwinProduct baldwinProduct)
        {
            baldwinProduct.Ownership.UnauthorizedEvent -= OwnershipIsNeededForProductEvent;
        }
    }

    /// <summary>
    /// The event path skips the single-owner and missing-proof checks and runs the flow for the
    /// loaded product directly.
    /// </summary>
    private async void OwnershipIsNeededForProductEvent(object? sender, EventArgs e)
    {
        if (LoadedProduct != null)
        {
            await RunOwnershipFlowAsync(LoadedProduct);
        }
    }

    private async Task<bool> RunOwnershipFlowAsync(IProduct product)
    {
        if (product is IBaldwinProduct baldwinProduct)
        {
            // Checking is enabled and the checking flag raised before the flow, so
            // RunOwnershipFlowIfNeededAsync will not start a second flow while this one runs.
            baldwinProduct.Ownership.AreCheckingAllowed = true;

            baldwinProduct.Ownership.IsCheckingForOwnership = true;
            bool isOwner = await SetupInitializer.RunFlowAsync((s) => s.InitializeOwnershipAsync(baldwinProduct));
            baldwinProduct.Ownership.IsCheckingForOwnership = false;
            return isOwner;
        }

        return false;
    }
}
