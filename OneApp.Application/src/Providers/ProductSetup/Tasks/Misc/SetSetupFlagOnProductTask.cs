/*
 * Marks the product as configured and then triggers a peripheral check, but only for products
 * whose setup capabilities report SupportsSetFTSFlag. A null product ends the task with nothing
 * done.
 */
using System.Threading;
using System.Threading.Tasks;
using OneApp.Application.Interfaces.Managers;
using OneApp.Application.Models.ProductSetup;
using OneApp.Core.Interfaces;
using OneApp.Core.Interfaces.Loading;

namespace OneApp.Application.Providers.ProductSetup.Tasks.Misc;

public class SetSetupFlagOnProductTask : SetupTask<bool>
{
    private IConnectedAudioInfoManager _connectedAudioInfoManager;
    /// <summary>
    /// Holds the product from the latest execution and is overwritten on each run.
    /// </summary>
    private IProduct _product;

    public SetSetupFlagOnProductTask(IConnectedAudioInfoManager connectedAudioInfoManager, IAppLoader appLoader)
        : base(appLoader)
    {
        _connectedAudioInfoManager = connectedAudioInfoManager;
    }

    protected override async Task OnExecuteAsync(SetupParameters parameters, SetupExecutionContext executionContext, CancellationToken cancellationToken = default)
    {
        _product = parameters.Product;

        if (_product is null)
        {
            return;
        }

        if (parameters.Product.ProductType.Capabilities.SetupCapabilities.SupportsSetFTSFlag)
        {
            // Each call is awaited in turn, so the peripheral check only runs if setting the flag
            // succeeded.
            await _product.TroubleShooting.SetConfiguredFlagAsync();
            await _connectedAudioInfoManager.CheckPeripheralsAsync(_product, true);
        }
    }
}
