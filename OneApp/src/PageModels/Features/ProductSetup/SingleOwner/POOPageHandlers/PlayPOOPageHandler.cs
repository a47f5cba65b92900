/*
 * Starts the ownership setup flow for Play products, either on request during setup or when a
 * loaded product raises its failed-proof event. The flow runs only when the product supports proof
 * of ownership. On the request path, a successful automatic attempt skips the flow.
 */
using System;
using System.Threading;
using System.Threading.Tasks;
using OneApp.Application.Providers.ProductSetup;
using OneApp.Core.Interfaces;
using OneApp.Logging;
using OneApp.Play.Interfaces;

namespace OneApp.PageModels.Features.ProductSetup.SingleOwner.POOPageHandlers;

public class PlayPOOPageHandler : POOPageHandlerBase
{
    private static readonly ILogger _logger = LoggerFactory.CreateLogger(nameof(PlayPOOPageHandler));
    public PlayPOOPageHandler(Lazy<IProductSetupInitializer> setupInitializer) : base(setupInitializer)
    {
    }

    /// <summary>
    /// Requires a connected product that supports proof of ownership. The automatic attempt runs
    /// first, and the flow's result is returned only if that attempt fails; otherwise false.
    /// </summary>
    public async Task<bool> RunOwnershipFlowIfNeededsync(IPlayProduct playProduct)
    {
        bool didRunFlow = false;
        if (playProduct.IsConnected)
        {
            if (playProduct.ProofOfOwnership.IsSupported)
            {
                if (!await playProduct.ProofOfOwnership.TryPerformProofOfOwnershipIfNeededAsync(CancellationToken.None))
                {
                    didRunFlow = await RunOwnershipFlowAsync(playProduct);
                }
            }
        }

        return didRunFlow;
    }

    protected override void OnLoad(IProduct product)
    {
        if (product is IPlayProduct playProduct)
        {
            // Removing before adding leaves exactly one subscription from this handler, even if
            // Load is called repeatedly.
            playProduct.ProofOfOwnership.FailedProofOfOwnership -= OnProductFailedProofOfOwnership;
            playProduct.ProofOfOwnership.FailedProofOfOwnership += OnProductFailedProofOfOwnership;
        }
    }

    protected override void OnUnload(IProduct product)
    {
        if (product is IPlayProduct playProduct)
        {
            playProduct.ProofOfOwnership.FailedProofOfOwnership -= OnProductFailedProofOfOwnership;
        }
    }

    /// <summary>
    /// This is async void because it is an event handler. It acts on LoadedProduct rather than the
    /// sender, and the flow result is discarded.
    /// </summary>
    private async void OnProductFailedProofOfOwnership(object? sender, EventArgs e)
    {
        if (LoadedProduct is IPlayProduct playProduct)
        {
            _logger.Debug(() => "Failed proof of ownership");
            await RunOwnershipFlowAsync(playProduct);
        }
    }

    private async Task<bool> RunOwnershipFlowAsync(IPlayProduct playProduct)
    {
        bool didRunflow = false;
        if (playProduct.ProofOfOwnership.IsSupported)
        {
            // The setup initializer runs the ownership step for this product, and its boolean is
            // returned as the result.
            didRunflow = await SetupInitializer.RunFlowAsync((s) => s.InitializeOwnershipAsync(playProduct));
        }

        return didRunflow;
    }
}
