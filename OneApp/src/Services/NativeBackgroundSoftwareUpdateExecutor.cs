/*
 * Runs a product's background software updates and reports when their downloads finish. The
 * charger update always starts. For products whose type supports combined OTA, the case update
 * starts alongside it and both are awaited together. If that joint run fails with an exception,
 * both transfers are force-stopped before the error is rethrown. After a successful run, a local
 * notification is sent only when every relevant update reports Downloaded.
 */
using OneApp.Syrotec.Interfaces;
using OneApp.Core.Branding;
using OneApp.Core.Interfaces.Managers.InAppNotificationManager;
using OneApp.Core.Models;
using OneApp.Core.Models.Product.Software;
using OneApp.Logging;
using OneApp.Utilities.Threading;

namespace OneApp.Services;

public class NativeBackgroundSoftwareUpdateExecutor
{
    private static readonly ILogger _logger = LoggerFactory.CreateLogger(nameof(NativeBackgroundSoftwareUpdateExecutor));
    private readonly LocalNotificationHandler _localNotificationHandler;
        
    private Task<string> _notificationId;

    public NativeBackgroundSoftwareUpdateExecutor(ILocalNotificationManager localNotificationManager)
    {
        _localNotificationHandler = new LocalNotificationHandler(localNotificationManager);
    }

    public async Task StartUpdatingProductInBackgroundAsync(
        ISyrotecProduct syrotecProduct)
    {
        try
        {
            Task? speakerBackgroundSoftwareTask = null;

            // A null ProductType, or a false flag, leaves the speaker task null, so only the
            // charger path runs.
            if (syrotecProduct.ProductType?.Capabilities.PortableAudioCapabilities.SupportsCombinedOTA == true)
            {
                speakerBackgroundSoftwareTask =
                    syrotecProduct.SyrotecProductCaseManager.ProductCase.BackgroundSoftwareUpdateManager.StartOrResumeUpdateIfNeededAsync();
            }
                
            // Started before anything is awaited, so the charger and speaker updates run at the
            // same time.
            var chargerBackgroundSoftwareTask = syrotecProduct.SyrotecBackgroundSoftwareUpdate.StartOrResumeUpdateIfNeededAsync();

            if (speakerBackgroundSoftwareTask is not null)
            {
                var resultBlock = await BackgroundTask.WhenAllWithErrorHandlingAsync(speakerBackgroundSoftwareTask, chargerBackgroundSoftwareTask);
                
                // Only a failure that carries an exception stops the transfers and throws. A
                // failed result with a null Exception falls through to the notification check.
                if (!resultBlock.IsSuccess && resultBlock.Exception is not null)
                {
                    ForceStopAllUpdates(syrotecProduct);
                    
                    throw resultBlock.Exception!;
                }
            }
            else
            {
                await chargerBackgroundSoftwareTask;
            }

            await TrySendNotificationOnDownloadSuccessAsync(syrotecProduct);
        }
        catch (Exception e)
        {
            _logger.Error(e, "Failed to finish one of the updates");
            throw;
        }
    }
        
    private void ForceStopAllUpdates(ISyrotecProduct syrotecProduct)
    {
        syrotecProduct.SyrotecBackgroundSoftwareUpdate.ForceStopSoftwareUpdateTransfer();

        if (syrotecProduct.SyrotecBackgroundSoftwareUpdate.SupportsCombinedOta)
        {
            syrotecProduct.SyrotecProductCaseManager.ProductCase.BackgroundSoftwareUpdateManager.ForceStopSoftwareUpdateTransfer();
        }
    }

    private async Task TrySendNotificationOnDownloadSuccessAsync(ISyrotecProduct syrotecProduct)
    {
        // Charger first. If it is not Downloaded, no notification is sent, whatever state the
        // speaker is in.
        var chargerAreAllPartsDownloaded = syrotecProduct.SyrotecBackgroundSoftwareUpdate.CurrentUpdateState ==
                                           CommonSoftwareUpdateStatesEnum.Downloaded;

        if (!chargerAreAllPartsDownloaded)
        {
            return;
        }

        if (syrotecProduct.SyrotecBackgroundSoftwareUpdate.SupportsCombinedOta)
        {
            var speakerAreAllPartsDownloaded = syrotecProduct.SyrotecProductCaseManager.ProductCase.BackgroundSoftwareUpdateManager.CurrentUpdateState ==
                                               CommonSoftwareUpdateStatesEnum.Downloaded;

            if (!speakerAreAllPartsDownloaded)
            {
                return;
            }
        }

        var notificationId = await _localNotificationHandler.SendTransferCompletedNotificationAsync(syrotecProduct.ProductInfo);
        
        // The returned id is logged as is. The message treats an id of -1 as a notification that
        // failed to launch.
        _logger.Info("Sending download complete notification id - " + notificationId + " (Value of '-1' means notification failed to launch)");
    }
}
