/*
 * Tears down BLE connections left over from setup by starting two independent background jobs, so
 * OnExecute returns at once. One job disconnects the setup product through
 * PortableProductConnectionExecutor and then disposes the BLE portable-audio product. The other
 * first disconnects a connected case through the product's case manager, then disconnects and
 * forgets every case product the BLE discovery manager has found. Errors from either job are
 * logged and do not fail the task, and the two jobs are not ordered relative to each other.
 */
using System;
using System.Reactive.PlatformServices;
using System.Threading;
using System.Threading.Tasks;
using OneApp.Application.Developer.Bluetooth;
using OneApp.Core.Interfaces;
using OneApp.Core.Interfaces.Loading;
using OneApp.Logging;
using OneApp.SharedPortableAudio;
using OneApp.SharedPortableAudio.Factories;
using OneApp.SharedPlatforms.Extensions;
using OneApp.SharedPlatforms.Interfaces.Ble;
using OneApp.SharedPlatforms.Interfaces.TelveRo;
using OneApp.SharedPlatforms.Interfaces.Discovery;
using OneApp.SharedPlatforms.Interfaces.Product;
using OneApp.Utilities.Threading;
using OneApp.SharedPortableAudio.Connection;
using OneApp.Syrotec.Managers.Connection;
using OneApp.Syrotec.Interfaces;
using OneApp.Application.Interfaces;

namespace OneApp.Application.Providers.ProductSetup.Tasks.ProductInformation;

public class DisconnectBlePortableAudioProductTask(IConnectedAudioBleConnectionHelper connectionHelper, IBleDiscoveryManager bleDiscoveryManager, IProductFactory productFactory,  IAppLoader appLoader) : SetupTask<bool>(appLoader)
{
    readonly IConnectedAudioBleConnectionHelper _connectionHelper = connectionHelper;
    readonly IBleDiscoveryManager _bleDiscoveryManager = bleDiscoveryManager;
    readonly IProductFactory _productFactory = productFactory;
    static readonly ILogger _logger = LoggerFactory.CreateLogger("DisconnectBlePortableAudioProductTask");

    protected override void OnExecute(OneApp.Application.Models.ProductSetup.SetupParameters parameters, OneApp.Application.Models.ProductSetup.SetupExecutionContext executionContext)
    {
        BackgroundTask.RunNonBlocking(DisconnectProductToSetupAsync(parameters), ex =>
        {
            _logger.Error(ex, "Failed to disconnect product");
        });

        BackgroundTask.RunNonBlocking(DisconnectCasesAsync(parameters), ex =>
        {
            _logger.Error(ex, "Failed to disconnect case");
        });
    }

    /// <summary>
    /// Returns early on null parameters and for the FtsSetup and FtsUpdate start types. Otherwise
    /// it waits for parameters.Product to disconnect before disposing
    /// parameters.BlePortableAudioProduct.
    /// </summary>
    private async Task DisconnectProductToSetupAsync(Models.ProductSetup.SetupParameters parameters)
    {
        if(parameters == null)
        {
            _logger.Info("parameter is null");
            return;
        }

        if (parameters.StartType is Core.Models.Enums.SetupStartType.FtsSetup or Core.Models.Enums.SetupStartType.FtsUpdate)
        {
            _logger.Info("avoid disconnect since not a FTS");
            return;
        }

        await PortableProductConnectionExecutor.DisconnectProductAsync(parameters.Product);
        _productFactory.DisposeProduct(parameters.BlePortableAudioProduct);
    }

    private async Task DisconnectCasesAsync(Models.ProductSetup.SetupParameters parameters)
    {
        // The case known to the product manager is disconnected and awaited first, before the
        // sweep over all discovered cases starts.
        await DisconnectCaseFromProductManagerIfAnyAsync(parameters);
        DisconnectAllConnectedCases(parameters);
    }

    private async Task DisconnectCaseFromProductManagerIfAnyAsync(Models.ProductSetup.SetupParameters parameters)
    {
        // Only Syrotec products carry a case manager, so for any other product, or for null
        // parameters, there is no case to disconnect here.
        if (parameters?.Product is not ISyrotecProduct product)
        {
            return;
        }

        if (!product.SyrotecProductCaseManager.ProductCase.IsConnected)
        {          
            return;
        }

        // The wait happens only when the connection manager is a ProductCaseConnectionManager.
        // Other managers are left untouched, but the connected-devices dump below is still logged.
        if (product.SyrotecProductCaseManager.ProductCase.ConnectionManager is ProductCaseConnectionManager productCaseConnectionManager)
        {
            _logger.Info("Disconnecting case from product if any");
            await productCaseConnectionManager.DisconnectAndWaitForResultAsync();
        }

        _logger.Debug(DeveloperBlePluginHelper.GetAllConnectedDevicesAsText);
    }

    private void DisconnectAllConnectedCases(Models.ProductSetup.SetupParameters parameters)
    {
        // A null CaseProduct skips the sweep, but when it is set the sweep covers every discovered
        // case, not just that one.
        if(parameters?.CaseProduct == null)
        {
            return;
        }

        // One 25-second token source is shared by all the case disconnects started in the loop, so
        // they all run against the same deadline.
        CancellationTokenSource cancellation = new(PortableAudioConnectionTimeouts.ConnectionTimeOut25Seconds);
        var caseProducts = _bleDiscoveryManager.DiscoveredCaseProducts;

        foreach(var product in caseProducts)
        {
            if (product.IsBleConnected)
            {
                BackgroundTask.RunNonBlocking(product.DisconnectAsync(cancellation.Token),
                                                  ex => { _logger.Warn($"Failed to disconnect the case ble product. This could potentially cause connection issue if trying to reconnect later"); });

            }

            // Each discovered case is removed from the discovery manager whether or not it was
            // connected, and before its background disconnect has completed.
            _bleDiscoveryManager.RemoveCase(product.Serial);
        }
    }
}
