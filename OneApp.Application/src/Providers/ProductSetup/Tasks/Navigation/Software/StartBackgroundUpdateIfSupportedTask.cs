/*
 * Starts a background software update during setup when the product supports one, and shows a
 * notification if an update actually began. Only Syrotec products that report background update
 * support qualify. A qualifying product that needs a critical update skips just the current
 * component so the rest of the phase still runs. In every other case, including unsupported or
 * null products, the whole current phase is skipped after this task.
 */
using System;
using System.Threading;
using System.Threading.Tasks;
using OneApp.Syrotec.Interfaces;
using OneApp.Syrotec.Managers.SoftwareUpdate;
using OneApp.Application.Extensions;
using OneApp.Application.Factories;
using OneApp.Application.Models.ProductSetup;
using OneApp.Core.Interfaces.Loading;
using OneApp.Core.Interfaces.Managers;
using OneApp.Core.Models.Messaging;
using Product = OneApp.Application.Factories.ProductTypeFactory;

namespace OneApp.Application.Providers.ProductSetup.Tasks.Navigation.Software;

public class StartBackgroundUpdateIfSupportedTask : SetupTask<bool>
{
    private readonly IBackgroundSoftwareUpdateExecutor _updateExecutor;
    private readonly INotificationManager _notificationManager;
    private readonly IBackgroundSoftwareUpdateTransferHandler _transferHandler;

    public StartBackgroundUpdateIfSupportedTask(IAppLoader appLoader, IBackgroundSoftwareUpdateExecutor updateExecutor, INotificationManager notificationManager, IBackgroundSoftwareUpdateTransferHandler transferHandler)
        : base(appLoader)
    {
        _updateExecutor = updateExecutor;
        _notificationManager = notificationManager;
        _transferHandler = transferHandler;
    }

    protected override async Task OnExecuteAsync(SetupParameters parameters, SetupExecutionContext executionContext,
        CancellationToken cancellationToken = default)
    {
        var product = parameters.Product;

        // Null when there is no product, so the == true check below treats that case as
        // unsupported.
        var supportsBackgroundUpdate = product?.ProductInfo.SupportsBackgroundUpdates();
        if (product is ISyrotecProduct syrotecProduct && supportsBackgroundUpdate == true)
        {
            if (ProductRequiresCriticalUpdate(product))
            {
                executionContext.SkipCurrentComponent = true;
                return;
            }
            // Background update requests stop being ignored before the executor is asked to start
            // one.
            _transferHandler.ShouldIgnoreBackgroundUpdateRequestsDuringFTS = false;
            // The notification is shown only when the executor reports that it started an update.
            if (await _updateExecutor.StartUpdateIfNeededAsync(syrotecProduct))
            {
                _notificationManager.ShowNotification(new NotificationMessage(
                    Strings.FeatureResources.GeneralNewSoftwareDownloading,
                    NotificationType.Information));
            }
        }

        executionContext.SkipCurrentPhase = true;
    }

    /// <summary>
    /// Checked per product type; any type not matched below returns false.
    /// </summary>
    private bool ProductRequiresCriticalUpdate(OneApp.Core.Interfaces.IProduct product)
    {
        if (product.ProductType?.Equals(Product.AllProducts.DH14) == true)
        {
            // Only exactly version 1.0.7 needs the critical update; any other version, or a
            // missing ProductInfo, compares unequal and returns false.
            return product.ProductInfo?.ProductSoftwareVersion() == new Version(1, 0, 7);
        }

        if (product.ProductType?.Equals(Product.AllProducts.DE16) == true)
        {
            // A missing ProductInfo or version falls back to new Version(), which is 0.0; the
            // product needs the critical update whenever HasZeroDayUpdate returns false for that
            // version.
            var productVersion = product.ProductInfo?.ProductSoftwareVersion() ?? new Version();
            return !product.ProductType.Capabilities.PortableAudioCapabilities.HasZeroDayUpdate(productVersion);
        }

        return false;
    }
}
