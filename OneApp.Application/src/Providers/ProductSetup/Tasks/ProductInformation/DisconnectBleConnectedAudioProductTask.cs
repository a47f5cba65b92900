/*
 * Disconnects and disposes the BLE connected-audio product held in the setup parameters, if there
 * is one. The disconnect runs in the background and its failures are only logged as a warning. The
 * product is disposed at once, without waiting for the disconnect to finish.
 */
using OneApp.Logging;
using OneApp.Utilities.Extensions;
using OneApp.SharedPortableAudio;
using OneApp.SharedPlatforms.Interfaces.Ble;
using OneApp.Utilities.Threading;
using OneApp.Core.Interfaces.Loading;
using OneApp.Application.Interfaces;

namespace OneApp.Application.Providers.ProductSetup.Tasks.ProductInformation;

public class DisconnectBleConnectedAudioProductTask(IConnectedAudioBleConnectionHelper connectionHelper, IAppLoader appLoader, IProductFactory productFactory) : SetupTask<bool>(appLoader)
{
    readonly IConnectedAudioBleConnectionHelper _connectionHelper = connectionHelper;
    readonly IProductFactory _productFactory = productFactory;
    static readonly ILogger _logger = LoggerFactory.CreateLogger("DisconnectBleConnectedAudioProductTask");

    protected override void OnExecute(OneApp.Application.Models.ProductSetup.SetupParameters parameters, OneApp.Application.Models.ProductSetup.SetupExecutionContext executionContext)
    {
        var connectedAudioProduct = parameters?.BleConnectedAudioProduct;
        if (connectedAudioProduct != null)
        {
            // Fire-and-forget: the disconnect is awaited only until it yields false or the
            // 25-second timeout elapses, and OnExecute returns without waiting for either.
            BackgroundTask.RunNonBlocking(_connectionHelper.Disconnect(connectedAudioProduct.Device).WaitWithTimeoutAsync(x => x is false, PortableAudioConnectionTimeouts.ConnectionTimeOut25Seconds),
                ex => {
                                _logger.Warn($"Failed to disconnect the ble product. This could potentially cause connection issue if trying to reconnect later"); });
            _productFactory.DisposeProduct(parameters.BleConnectedAudioProduct);
        }
    }
}
