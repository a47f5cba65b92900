using OneApp.Core.Interfaces;
using OneApp.Core.Models.Exceptions;
using OneApp.Core.Models.Messaging;
using static OneApp.Core.Models.Setup.TaskParams;
using OneApp.Application.Models.ProductSetup;
using OneApp.Core.Interfaces.Loading;
using OneApp.Zenith;
using OneApp.Strings;
using System.Collections.Generic;
using System.Linq;
using System.Threading;
using System.Threading.Tasks;
using OneApp.Logging;

namespace OneApp.Application.Providers.ProductSetup.Tasks.Remote;

/// <summary>
/// Attaches the products the user selected to the remote product.
/// </summary>
public class SetRemoteProductTask : SetupTask<bool>
{
    private     static readonly   ILogger          _logger = LoggerFactory.CreateLogger(nameof(SetRemoteProductTask));
    private SetupParameters       _parameters;
    private IProduct              _remoteProduct;
    private List<IProduct>        _selectedProducts;


    public SetRemoteProductTask(IAppLoader appLoader)  : base(appLoader)
    {
    }
    protected override async Task OnExecuteAsync(SetupParameters parameters, SetupExecutionContext executionContext, CancellationToken cancellationToken = default)
    {
        _parameters = parameters;
        _remoteProduct = parameters.Product;
        // The selection comes from an earlier task through the executor parameters.
        var parameter = GetParameter<SelectedRemoteCandidateParameter>(executionContext);
        _selectedProducts = parameter.SelectedProducts;

        // With no remote product, nothing is attached and no error is raised.
        if(_remoteProduct != null)
        {
            await SetProductOnRemoteAsync();
        }
    }

    private async Task SetProductOnRemoteAsync()
    {
        ProgressMessage = new MessageBlock(FeatureResources.SetupProductOnRemoteProgressLabel);
        try
        {
            // Products that are not ZenithProduct are skipped without error.
            if (_remoteProduct is ZenithProduct zenithProduct)
            {
                var success = await zenithProduct.DeviceMediaManager.SetDeviceMediaItemAsync(_selectedProducts);
                // A false result is treated like an exception: the error is shown and the task
                // fails.
                if (!success)
                {
                    _logger.Warn("Something went wrong when attaching products");
                    _logger.Warn("products: " + string.Join(", ", _selectedProducts?.Select(x => x.FriendlyName)));
                    ShowErrorMessage();
                }
            }
        }
        catch (System.Exception e)
        {
            _logger.Warn($"Something went wrong when trying to attach a product {e}");
            ShowErrorMessage();
        }
    }

    /// <summary>
    /// Sets the error text shown to the user, then always throws, so setup stops at this task.
    /// </summary>
    private void ShowErrorMessage()
    {
        ErrorMessage = new ErrorMessageBlock(FeatureResources.SetupProductOnRemoteErrorTitle, FeatureResources.SetupProductOnRemoteErrorBody);
        throw new SetupTaskException($"Add product on remote failed for product of type {_parameters?.ProductSetup}");
    }
}
