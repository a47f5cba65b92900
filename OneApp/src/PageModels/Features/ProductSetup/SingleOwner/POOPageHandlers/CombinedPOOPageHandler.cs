/*
 * Routes ownership handling to the Baldwin or Play page handler by product type.
 * RunOwnershipFlowIfNeededAsync checks Baldwin first and returns false for any other type. Load
 * and Unload pass the product to both handlers, and each handler ignores product types it does not
 * handle.
 */
using System;
using System.Threading.Tasks;
using OneApp.Syrotec.Interfaces;
using OneApp.Application.Providers.ProductSetup;
using OneApp.Core.Interfaces;
using OneApp.Logging;
using OneApp.Play.Interfaces;

namespace OneApp.PageModels.Features.ProductSetup.SingleOwner.POOPageHandlers;

public class CombinedPOOPageHandler
{
    private static readonly ILogger _logger = LoggerFactory.CreateLogger(nameof(CombinedPOOPageHandler));
    private readonly SyrotecPOOPageHandler _syrotecPooHandler;
    private readonly PlayPOOPageHandler _playPOOHandler;

    public CombinedPOOPageHandler(Lazy<IProductSetupInitializer> setupInitializer)
    {
        _syrotecPooHandler = new SyrotecPOOPageHandler(setupInitializer);
        _playPOOHandler = new PlayPOOPageHandler(setupInitializer);
    }

    /// <summary>
    /// Returns whatever the matching handler reports, which is false when no flow ran.
    /// </summary>
    public async Task<bool> RunOwnershipFlowIfNeededAsync(IProduct product)
    {
        bool didStartOwnershipFlow = false;
        if (product is IBaldwinProduct syrotecProduct)
        {
            didStartOwnershipFlow = await _syrotecPooHandler.RunOwnershipFlowIfNeededAsync(syrotecProduct);
        }
        else if (product is IPlayProduct playProduct)
        {
            didStartOwnershipFlow = await _playPOOHandler.RunOwnershipFlowIfNeededsync(playProduct);
        }

        return didStartOwnershipFlow;
    }

    public void Load(IProduct product)
    {
        _logger.Debug(() => "Loading handlers...");
        _syrotecPooHandler.Load(product);
        _playPOOHandler.Load(product);
    }

    /// <summary>
    /// A null product returns early, so neither handler's Unload is called and LoadedProduct keeps
    /// its value.
    /// </summary>
    public void Unload(IProduct? product)
    {
        if (product == null)
        {
            return;
        }

        _logger.Debug(() => "Unloading handlers...");
        _syrotecPooHandler.Unload(product);
        _playPOOHandler.Unload(product);
    }
}
