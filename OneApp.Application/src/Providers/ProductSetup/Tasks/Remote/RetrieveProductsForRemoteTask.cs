using System.Collections.Generic;
using System.Threading;
using System.Threading.Tasks;
using OneApp.Application.Models.ProductSetup;
using OneApp.Core.Interfaces;
using OneApp.Core.Interfaces.Loading;
using OneApp.Core.Interfaces.Managers;
using OneApp.Logging;
using OneApp.Zenith;

namespace OneApp.Application.Providers.ProductSetup.Tasks.Remote;

/// <summary>
/// Loads the products already attached to a remote and stores them in the parameters for later
/// tasks.
/// </summary>
public class RetrieveProductsForRemoteTask : SetupTask<bool>
{
    private     static readonly   ILogger     _logger = LoggerFactory.CreateLogger(nameof(RetrieveProductsForRemoteTask));
    private readonly IAppManagers             _appManagers;
    private          IProduct                 _remoteProduct;


    public RetrieveProductsForRemoteTask(IAppManagers appManagers, IAppLoader appLoader) : base(appLoader)
    {
        _appManagers = appManagers;
    }

    protected override async Task OnExecuteAsync(SetupParameters parameters, SetupExecutionContext executionContext, CancellationToken cancellationToken = default)
    {
        _remoteProduct = parameters.Product;
        // Later tasks always get a list here, never null, because the helper returns an empty list
        // on failure.
        parameters.RemoteAttachedProducts = await RetrieveAttachedProductsAsync();
    }



    private async Task<List<string>> RetrieveAttachedProductsAsync()
    {
        try
        {
            // Only ZenithProduct has a device media list; any other product gives an empty list.
            if (_remoteProduct is ZenithProduct zenithProduct)
            {
                return await zenithProduct.DeviceMediaManager.GetDeviceMediaListAsync();
            }
        }
        catch (System.Exception e)
        {
            _logger.Warn($"Something went wrong when trying retrieving attached products: {e}");
        }
        return new List<string>();
    }
}
