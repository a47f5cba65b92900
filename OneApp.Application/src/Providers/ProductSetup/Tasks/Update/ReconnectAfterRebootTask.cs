/*
 * Brings a product back onto its connection after a software update reboot and records the version
 * it then reports. OnExecuteAsync returns at once if the product is still connected. Otherwise it
 * shows a connecting message, waits, and leaves the retries to TryToConnectAsync. The version is
 * stored only when the connection succeeds and the current BLE product reports a non-empty
 * version; UpdateSoftwareVersionAsync then saves it and asks the update session to check the
 * product again. A failed reconnect only logs a warning and does not throw.
 */
using OneApp.Syrotec.Managers.Session;
using OneApp.Application.Factories;
using OneApp.Application.Models.ProductSetup;
using OneApp.Application.Providers.ProductSetup.Tasks.Update.Base;
using OneApp.Application.SoftwareUpdate.Monitors;
using OneApp.Core.Extensions;
using OneApp.Core.Interfaces;
using OneApp.Core.Interfaces.Loading;
using OneApp.Core.Interfaces.Managers;
using OneApp.Core.Interfaces.Product;
using OneApp.Core.Interfaces.Storage;
using OneApp.Core.Models.Messaging;
using OneApp.Core.Models.Product;
using OneApp.Logging;
using OneApp.SharedPortableAudio;
using OneApp.SharedPortableAudio.Interfaces;
using OneApp.Strings;
using OneApp.Utilities.Extensions;

namespace OneApp.Application.Providers.ProductSetup.Tasks.Update;

/// <summary>
/// This task will make sure to reconnect to the product
/// </summary>
public class ReconnectAfterRebootTask : SoftwareUpdateSetupTaskBase
{
    static readonly ILogger _logger = LoggerFactory.CreateLogger(nameof(ReconnectAfterRebootTask));

    /// <summary>
    /// Default attempt count for TryToConnectAsync; if every attempt fails this gives three connect
    /// calls with a 200 ms pause after each.
    /// </summary>
    const int MaxConnectAttempts = 3;

    private readonly IProductList _productList;
    private readonly ISessionManager _sessionManager;
    private readonly IStorageService _storageService;

    public ReconnectAfterRebootTask(IProductList productList, ISessionManager sessionManager, IAppLoader appLoader, IStorageService storageService, ISoftwareUpdateMonitor softwareUpdateMonitor) : base(appLoader, softwareUpdateMonitor)
    {
        _productList = productList;
        _sessionManager = sessionManager;
        _storageService = storageService;
    }

    protected override async Task OnExecuteAsync(SetupParameters parameters, SetupExecutionContext executionContext, CancellationToken cancellationToken)
    {
        var blePortableProduct = parameters.BlePortableAudioProduct;
        // The product's BLE product of the present connection: a product may build a new one for each connection.
        IBlePortableAudioProduct Connected() => (parameters.Product as IPortableProduct)?.GetPortableProduct() ?? blePortableProduct;
        Logger.Info($"Product version before reconnected: {blePortableProduct.SoftwareVersion}");
        // Already connected means no reconnect was needed, so the stored version is left as it is.
        if (parameters.Product.ConnectionManager.IsConnected)
        {
            Logger.Info($"Is already connected, current version: {Connected().SoftwareVersion}");
            return;
        }
        // Falls back to the default product name when the service name is null or empty.
        var productName = string.IsNullOrEmpty(parameters.ProductInfo.ServiceName) ? FeatureResources.ProductDefaultName : parameters.ProductInfo.ServiceName;
        var progressMessage = FeatureResources.ProductControlViewConnectingToProduct.SafeFormat(productName);

        ProgressMessage = new MessageBlock(progressMessage);
        
        // Captured before reconnecting and used only in the log lines that compare it with the
        // version seen afterwards.
        var oldVersion = blePortableProduct.SoftwareVersion;
        await Task.Delay(2000);

        await TryToConnectAsync(parameters.Product);
        // Read again because the connection may have produced a different BLE product object that
        // carries the fresh version.
        blePortableProduct = Connected();

        // Neither this case nor the empty-version case throws, so the setup flow carries on after
        // a failed reconnect.
        if (!parameters.Product.ConnectionManager.IsConnected)
        {
            Logger.Warn($"Did not reconnect, current version: {blePortableProduct.SoftwareVersion}, oldVersion: {oldVersion}");
            return;
        }

        if (string.IsNullOrEmpty(blePortableProduct.SoftwareVersion))
        {
            Logger.Warn($"Did reconnect, but no new software version available, oldVersion: {oldVersion}");
            return;
        }

        Logger.Info($"Did reconnect, current version: {blePortableProduct.SoftwareVersion}, oldVersion: {oldVersion}");

        await UpdateSoftwareVersionAsync(parameters.Product, parameters.ProductInfo, blePortableProduct.SoftwareVersion);
    }

    /// <summary>
    /// Recursive retry: each failed attempt waits 200 ms and calls itself with one attempt fewer.
    /// At zero it returns without throwing, so the caller must check IsConnected itself. For
    /// example, 3 gives attempts while the count is 3, 2 and 1, and then the call with 0 stops.
    /// </summary>
    private async Task TryToConnectAsync(IProduct product, int maxAttempts = MaxConnectAttempts)
    {
        if (maxAttempts < 1) return;

        // Per-product timeout: TelveRoEQ waits 55 s, DH14 120 s, all others 25 s; with 3
        // attempts a DH14 can block for about six minutes.
        var connectionTimeout = product.ProductType == ProductTypeFactory.AllProducts.TelveRoEQ ?
            PortableAudioConnectionTimeouts.ConnectionTimeOut55Seconds :
            product.ProductType == ProductTypeFactory.AllProducts.DH14 ?
                PortableAudioConnectionTimeouts.ConnectionTimeOut120Seconds :
                PortableAudioConnectionTimeouts.ConnectionTimeOut25Seconds;

        // The connect result itself is the success value, and a false result leads to the next
        // attempt.
        if (!await product.ConnectionManager.Connect().WaitWithTimeoutAsync(x => x, connectionTimeout))
        {
            await Task.Delay(200);
            await TryToConnectAsync(product, maxAttempts - 1);
        }
    }

    /// <summary>
    /// With null product info, nothing is stored and the update session is not refreshed.
    /// </summary>
    private async Task UpdateSoftwareVersionAsync(IProduct product, ProductInfo productInfo, string newVersion)
    {
        if (productInfo is not null)
        {
            productInfo.SoftwareVersion = newVersion;
            await _productList.UpdateProductInfoAsync(productInfo);

            // Runs only after the new version has been saved to the product list; both flags are
            // false here.
            await _sessionManager.UpdateSession.DoesThisProductHaveAnUpdateAsync(product, false, false);
        }
    }
}
