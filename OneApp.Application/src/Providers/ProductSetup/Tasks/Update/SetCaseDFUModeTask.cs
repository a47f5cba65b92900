/*
 * Puts the charging case into firmware-update mode before its firmware is sent. If the case's
 * friendly name or BLE name already carries the FOTA marker, the task marks the current component
 * as skipped and returns. Otherwise it connects over BLE if needed and asks the case to enter DFU
 * mode. When a case is present, each failure goes through ShowError, which publishes an analytics
 * error, sets the error message and throws a SetupTaskException.
 */
using OneApp.Application.Interfaces.Managers;
using OneApp.Application.Models.ProductSetup;
using OneApp.Application.Providers.ProductSetup.Tasks.Update.Base;
using OneApp.Application.SoftwareUpdate.Monitors;
using OneApp.Core.Interfaces.Loading;
using OneApp.Core.Models.Exceptions;
using OneApp.Core.Models.Messaging;
using OneApp.Core.Models.Messaging.Analytics;
using OneApp.Core.Models.Product;
using OneApp.Logging;
using OneApp.Play.Interfaces;
using OneApp.Core.Models.Product.Software;
using OneApp.Utilities.Factories;
using OneApp.Core.Interfaces.Services;
using OneApp.Core.Interfaces;
using OneApp.Core.Extensions;
using OneApp.Strings;

namespace OneApp.Application.Providers.ProductSetup.Tasks.Update;

/// <summary>
/// This task is used to make sure that the case will go into DFU - Device firmware update - mode so that we can update the firmware
/// </summary>
public class SetCaseDFUModeTask : SoftwareUpdateSetupTaskBase
{
    static readonly ILogger _logger = LoggerFactory.CreateLogger(nameof(SetCaseDFUModeTask));
    private readonly ICaseManager _caseManager;
    private readonly ITinyMessengerHub _tinyMessengerHub;
    /// <summary>
    /// One token source with a 30-second timeout that starts counting when the task is constructed,
    /// not when it runs. The connect and the DFU request share it, so both together must finish
    /// within that window.
    /// </summary>
    private readonly CancellationTokenSource _cancellationTokenSource;

    public SetCaseDFUModeTask(ICaseManager caseManager, IAppLoader appLoader, ISoftwareUpdateMonitor softwareUpdateMonitor, ITinyMessengerHub tinyMessengerHub) : base(appLoader, softwareUpdateMonitor)
    {
        _caseManager = caseManager;
        _tinyMessengerHub = tinyMessengerHub;

        _cancellationTokenSource = new CancellationTokenSource(30 * 1000);
    }

    protected override async Task OnExecuteAsync(SetupParameters parameters, SetupExecutionContext executionContext,CancellationToken cancellationToken = default(CancellationToken))
    {
        UpdateMonitorWithStateOnly(CommonSoftwareUpdateStatesEnum.FindingDevice);

        _logger.Info("Preparing software update 1/2");
        // If the case manager has no case, or the case is not an IPlayCaseBleProduct, the cast
        // yields null and the task returns without doing anything or reporting an error.
        var caseProduct = _caseManager.CaseProduct as IPlayCaseBleProduct;

        //sanity check
        if (caseProduct != null)
        {
            //in case it was restored after a reboot, we should already be in fota mode, so lets confirm this
            if ((caseProduct.FriendlyName?.Contains(SharedPlatforms.Models.BleCommonConstants.FotaMode) == true) || (caseProduct.BLEName?.Contains(SharedPlatforms.Models.BleCommonConstants.FotaMode) == true))
            {
                _logger.Info("case is already in FOTA mode, no need to find it again");
                _tinyMessengerHub.Publish(ChargingCaseSoftwareUpdateAnalyticsMessage.CaseWasAlreadyInDFUMode(parameters.Product.ProductInfo.Serial));
                // Tells the setup flow to skip the current component instead of asking the case to
                // enter DFU mode again.
                executionContext.SkipCurrentComponent = true;
                return;
            }

            try
            {
                // A connect failure or a cancellation lands in the catch, where ShowError throws,
                // so the IsBleConnected check below runs only after a connect call that returned.
                if (!caseProduct.IsBleConnected)
                {
                   
                    //try to connect to the case ble product
                    await caseProduct.ConnectAsync((d) => true, _cancellationTokenSource.Token);
                }
            }
            catch (Exception ex)
            {
                _logger.Error(ex, $"could not find case in FOTA mode {ex}");
                ShowError(FeatureResources.GeneralChargingCase.SafeFormat(parameters.Product.ProductType.DisplayName), parameters.Product.ProductInfo.Serial);
            }

            if (caseProduct.IsBleConnected)
            {
                try
                {
                    // A true result means the case accepted the request; the one-second pause
                    // comes before returning.
                    if (await caseProduct.EnterDFUModeAsync(_cancellationTokenSource.Token))
                    {
                        _tinyMessengerHub.Publish(ChargingCaseSoftwareUpdateAnalyticsMessage.EnteringDFUMode(caseProduct.Serial ?? "Unknown"));
                        await Task.Delay(1000);
                        //successfully entered DFU mode
                        return;
                    }
                    else
                    {
                        ShowError(FeatureResources.GeneralChargingCase.SafeFormat(parameters.Product.ProductType.DisplayName), parameters.Product.ProductInfo.Serial);
                    }
                }
                catch (Exception ex)
                {
                    _logger.Error("EnterDFUModeAsync did not work " + ex.Message + " " + ex.StackTrace);
                    ShowError(FeatureResources.GeneralChargingCase.SafeFormat(parameters.Product.ProductType.DisplayName), parameters.Product.ProductInfo.Serial);
                }
            }
            else
            {
                // Reached when the connect call returned but the case still reports no BLE
                // connection.
                ShowError(FeatureResources.GeneralChargingCase.SafeFormat(parameters.Product.ProductType.DisplayName), parameters.Product.ProductInfo.Serial);
            }

        }
    }

    /// <summary>
    /// Never returns normally: it always throws SetupTaskException, so code after a call to it is
    /// not reached. Callers pass in the charging-case text with the display name already formatted
    /// in.
    /// </summary>
    private void ShowError(string productName, string serialNumber)
    {
        _tinyMessengerHub.Publish(ChargingCaseSoftwareUpdateAnalyticsMessage.ErrorEnteringDFUMode(serialNumber));
        ErrorMessage = SetupErrorMessageFactory.BluetoothErrorMessagesFactory.ConstructBluetoothCaseDiscoveryFailed(productName);
        throw new SetupTaskException("Failed to find case SetCaseDFUModeTask");
    }
}
