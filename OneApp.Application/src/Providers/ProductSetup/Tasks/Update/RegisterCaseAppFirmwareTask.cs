/*
 * Finishes a charging-case firmware update by recording the target version locally and then
 * registering it with the cloud repository. The steps run in a fixed order, and each is announced
 * to the update monitor. Updating is shown while the case version in the product info is set and
 * saved and the update session is refreshed. Registering is shown while the repository call runs,
 * and Success follows after a one-second pause. An analytics success message is published last.
 */
using OneApp.Syrotec.Managers.Session;
using OneApp.Syrotec.Models;
using OneApp.Application.Models.ProductSetup;
using OneApp.Application.Providers.ProductSetup.Tasks.Update.Base;
using OneApp.Application.SoftwareUpdate.Monitors;
using OneApp.Cloud;
using OneApp.Cloud.DTO.SoftwareUpdate;
using OneApp.Core.Interfaces;
using OneApp.Core.Interfaces.Loading;
using OneApp.Core.Interfaces.Managers;
using OneApp.Core.Interfaces.Services;
using OneApp.Core.Models.Messaging;
using OneApp.Core.Models.Messaging.Analytics;
using OneApp.Core.Models.Product.Software;
using OneApp.Logging;

namespace OneApp.Application.Providers.ProductSetup.Tasks.Update;

/// <summary>
/// This task will take care of synching the current case version back to the server
/// </summary>
public class RegisterCaseAppFirmwareTask : SoftwareUpdateSetupTaskBase
{
    static readonly ILogger _logger = LoggerFactory.CreateLogger(nameof(RegisterCaseAppFirmwareTask));

    private readonly IRepository _repository;
    private readonly IProductList _productList;
    private readonly ISessionManager _sessionManager;
    private readonly ITinyMessengerHub _tinyMessengerHub;

    public RegisterCaseAppFirmwareTask(IRepository repository, 
        IProductList productList, 
        ISessionManager sessionManager, 
        IAppLoader appLoader, 
        ISoftwareUpdateMonitor softwareUpdateMonitor,
        ITinyMessengerHub tinyMessengerHub) : base(appLoader, softwareUpdateMonitor)
    {
        _repository = repository;
        _productList = productList;
        _sessionManager = sessionManager;
        _tinyMessengerHub = tinyMessengerHub;
    }

    protected override async Task OnExecuteAsync(SetupParameters parameters, SetupExecutionContext executionContext, CancellationToken cancellationToken = default(CancellationToken))
    {
        _logger.Info("registering case successful update with the cloud");
        // Built from the target version, not from a version read back from the case; the serial
        // fills both of its first two arguments and the status is the literal Updated.
        var dto = new RegisterAccessorySoftwareDto(parameters.ProductInfo.Serial, parameters.ProductInfo.Serial, parameters.SoftwareVersionTarget, "Updated");

        var productInfo = parameters.ProductInfo;
        var product = parameters.Product;

        UpdateMonitorWithStateOnly(CommonSoftwareUpdateStatesEnum.Updating);

        //lets update the case version right away so that the UX drops its update note
        productInfo.CaseSoftwareVersion = parameters.SoftwareVersionTarget;
        // Saved before the cloud call, so if registration throws, the local info already holds the
        // target version.
        await _productList.UpdateProductInfoAsync(productInfo);

        //lets also already refresh the session manager with this fact, so we dont need to wait with the synching of the update to have completed
        _logger.Info("let's refresh UpdateSession and also try to connect to the case");
        // Both flags are true here, unlike the false, false call made after a product reboot.
        await _sessionManager.UpdateSession.DoesThisProductHaveAnUpdateAsync(product, true, true);
        _logger.Info("update session was refreshed");

        UpdateMonitorWithStateOnly(CommonSoftwareUpdateStatesEnum.Registering);

        // The accessory type id is looked up from the product type.
        await _repository.RegisterAccessorySoftwareAsync(AccessoryTypeConstants.GetAccessoryTypeId(product.ProductType), dto);

        await Task.Delay(1000);
        // Success is reported only after registration has completed without throwing.
        UpdateMonitorWithStateOnly(CommonSoftwareUpdateStatesEnum.Success);

        _logger.Info("done registering case successful update with the cloud");
        _tinyMessengerHub.Publish(ChargingCaseSoftwareUpdateAnalyticsMessage.Success(parameters.Product.ProductInfo.Serial));
    }
}
