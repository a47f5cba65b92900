/*
 * Checks for and installs firmware updates on a portable audio product. Each public call gets a
 * fresh update checker from the firmware update factory. An update run looks up the package,
 * checks that the product model matches where required, downloads the package and hands it to an
 * update manager whose progress states are turned into the caller's progress callback. For product
 * types with that capability, the run then waits for the Bluetooth link to drop and for the
 * product to reconnect before it records the new version. While a GVA over-the-air update is in
 * progress, no available update is reported.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Threading;
using System.Threading.Tasks;
using OneApp.Core.Enums.Device;
using OneApp.Core.Interfaces.Managers;
using OneApp.Core.Interfaces.Product;
using OneApp.Core.Interfaces.Services;
using OneApp.Core.Models.Exceptions;
using OneApp.Core.Models.Messaging.Analytics;
using OneApp.Core.Models.Product;
using OneApp.Core.Models.Product.Software;
using OneApp.Core.Models.SoftwareUpdate;
using OneApp.Core.Models.VoiceAssistant;
using OneApp.Core.Extensions;
using OneApp.Core.Managers;
using OneApp.Core.Models;
using OneApp.Logging;
using OneApp.SharedPlatforms.Interfaces.Ble;
using OneApp.SharedPlatforms.Interfaces.Software;
using OneApp.SharedPortableAudio.Interfaces;
using OneApp.SharedPortableAudio.Factories;
using OneApp.SharedPortableAudio.Models.SoftwareUpdate;
using OneApp.SharedPortableAudio.Interfaces.Connection;
using OneApp.SharedPortableAudio.Interfaces.DFU;
using OneApp.Utilities;
using OneApp.Utilities.Helpers;
using OneApp.Utilities.Time;

namespace OneApp.SharedPortableAudio.Managers;

public class PortableAudioSoftwareUpdateManager : PortableAudioProductManagerBase, IProductSoftwareUpdateManager, ISharedProductSoftwareUpdateManager
{
    private static readonly ILogger _logger = LoggerFactory.CreateLogger($"{nameof(PortableAudioSoftwareUpdateManager)}");


    private readonly IPortableProduct _product;
    private readonly ProductInfo _productInfo;
    private readonly ProductType _productType;
    private readonly IFirmwareUpdateFactory _firmwareUpdateFactory;
    private readonly ITinyMessengerHub _tinyMessengerHub;
    private readonly IAccountManager _accountManager;

    /// <summary>
    /// Polls CheckForRestablishedConnection, which sets the result to true once the product reports
    /// connected; it is reset before each post-update wait.
    /// </summary>
    private readonly ResultPoller<bool> _checkForReestablishedConnectionCountDownTimer;


    /// <summary>
    /// Together with RebootMaxAttempts, waiting for the disconnect can take up to 5000 ms × 20 =
    /// 100 seconds.
    /// </summary>
    private const int RebootCycleDelayInMs = 5000;
    private const int RebootMaxAttempts = 20;

    /// <summary>
    /// Both "Telvero A1" and "TelveRo A1" are listed because the set lookup is case-sensitive,
    /// while the later model comparison ignores case.
    /// </summary>
    private static ISet<string> _productsRequiringExtraCheck = new HashSet<string>
    {
        "Telvero H9i",
        "Telvero P2",
        "Telvero P6",
        "Beolit 17",
        "Beolit 20",
        "Telvero A2 Active",
        "Telvero A1",
        "TelveRo A1"
    };

    /// <summary>
    /// productType only decides whether to wait for a reconnect after an update, while
    /// _product.ProductType decides Force and the Baldwin wait.
    /// </summary>
    public PortableAudioSoftwareUpdateManager(IPortableProduct product, ProductInfo productInfo, IFirmwareUpdateFactory firmwareUpdateFactory, ITinyMessengerHub tinyMessengerHub, IAccountManager accountManager, ProductType productType) 
    {
        _product = product;
        _productInfo = productInfo;
        _firmwareUpdateFactory = firmwareUpdateFactory;
        _tinyMessengerHub = tinyMessengerHub;
        _accountManager = accountManager;
        _productType = productType;
        _checkForReestablishedConnectionCountDownTimer = new ResultPoller<bool>(2000D, 30, CheckForRestablishedConnection);
    }

    public bool ShouldCheckForUpdates { get; set; }

    /// <summary>
    /// The update info is fetched before the GVA check, so the lookup happens even when the result
    /// is discarded; a null info counts as no update.
    /// </summary>
    public async Task<SetupUpdateCheckState> CheckForUpdateAvailableAsync()
    {
        var firmwareUpdateChecker = _firmwareUpdateFactory.GetUpdateCheckManager(_productInfo);
        var info = await firmwareUpdateChecker.GetNewProductFirmwareUpdateInfoIfAnyAsync(_productInfo);
        
        var isGVAUpdating = await IsGVAUpdateInProgressAsync();
        if(isGVAUpdating)
        {
            return SetupUpdateCheckState.NoUpdate;
        }

        return (info?.HasUpdate ?? false) ? SetupUpdateCheckState.HasNewUpdate : SetupUpdateCheckState.NoUpdate;
    }

    /// <summary>
    /// Asks for the newest available update rather than a patch for the current version.
    /// </summary>
    public Task<FullSoftwareUpdateInfo> GetNewFullSoftwareUpdateInfoIfAnyAsync()
    {
        return GetSoftwareInfoUpdateAsync(false);
    }

    /// <summary>
    /// Looks up patch info for the version the product currently reports.
    /// </summary>
    public Task<FullSoftwareUpdateInfo> GetSpecificFullSoftwareUpdateInfoAsync()
    {
        return GetSoftwareInfoUpdateAsync(true);
    }

    /// <summary>
    /// Always returns false and changes nothing.
    /// </summary>
    public Task<bool> SetAutomaticallyUpdateAsync(bool shouldAutomaticallyUpdate)
    {
        return Task.FromResult(false);
    }

    public async Task<SoftwareUpdateResult> RunUpdateProcessAsync(Action<SoftwareUpdateProgress> progressCallback, string? softwareVersionTarget = null, bool withAnalytics = true, CancellationToken token = default)
    {
        return await RunTargetVersionUpdateProcessAsync(progressCallback,softwareVersionTarget,withAnalytics,token);
    }

    public async Task<SoftwareUpdateResult> RunLanguageUpdateProcessAsync(Action<SoftwareUpdateProgress> progressCallback,string softwareVersionTarget, string languageCode, bool withAnalytics = true, CancellationToken token = default)
    {
        return await RunTargetVersionUpdateProcessAsync(progressCallback, softwareVersionTarget, withAnalytics, token, languageCode);
    }

    public Task<(string, string)> GetSimpleSWStatusAsync() => DebugTask.ShouldNotBeCalledAsync<(string, string)>((string.Empty, string.Empty), null, nameof(GetSimpleSWStatusAsync));

    public async Task<AccessoriesSoftwareUpdateInfo> GetAccessoriesSoftwareUpdateInfoAsync(string version)
    {
        var firmwareUpdateChecker = _firmwareUpdateFactory.GetUpdateCheckManager(_productInfo);
        var updateInfo = await firmwareUpdateChecker.GetProductAccessoryFirmwareUpdateInfoAsync(_productInfo, version);
        // Returns null when the checker finds no accessory update info.
        return updateInfo == null ? null : new AccessoriesSoftwareUpdateInfo(updateInfo.Version, updateInfo.Url);
    }

    #region Override methods

    protected override Task InitAsync() => Task.FromResult(true);

    #endregion

    #region Private methods

    /// <summary>
    /// Returns null when there is no product or it reports no software version; otherwise it builds
    /// the info from the reported version and the checker's result.
    /// </summary>
    private async Task<FullSoftwareUpdateInfo> GetSoftwareInfoUpdateAsync(bool isLookingForSpecificPatch)
    {
        var ssw = this.PortableProduct?.SoftwareVersion;
        if (ssw != null)
        {
            // The reported version is stored, marked for synchronization and saved locally only
            // when it differs, so repeated calls with the same version skip the account write.
            if (_productInfo.SoftwareVersion != ssw)
            {
                _productInfo.SoftwareVersion = ssw;
                _productInfo.RegisterForSynchronization();
                await _accountManager.UpdateProductLocallyAsync(_productInfo);
            }

            // Nightly and debug builds keep the revision part, other builds drop it; if parsing
            // fails, version stays null.
            Version? version = 
                StaticBuildTypeManager.IsNightlyOrDebug
                    ? ssw.TryParseAsVersion(out Version longVersion) ? longVersion : null
                    : ssw.TryParseAsVersionWithNoRevision(out Version shortVersion) ? shortVersion : null;

            var firmwareUpdateChecker = _firmwareUpdateFactory.GetUpdateCheckManager(_productInfo);
            // By this point _productInfo.SoftwareVersion equals ssw, so the patch lookup targets
            // the version just read from the device.
            var info = isLookingForSpecificPatch
                ? await firmwareUpdateChecker.GetProductTargetVersionFirmwarePatchInfoAsync(_productInfo, _productInfo.SoftwareVersion)
                : await firmwareUpdateChecker.GetNewProductFirmwareUpdateInfoIfAnyAsync(_productInfo);
            var info2 = info == null ? null : new Core.Models.Product.Software.SoftwareVersion(info.Version, info.ReleaseNotes);

            // During a GVA update the offered version is removed, but the supported language list
            // from info is still passed on.
            var isGVAUpdate = await IsGVAUpdateInProgressAsync();
            if (isGVAUpdate)
            {
                info2 = null;
            }

            return new FullSoftwareUpdateInfo(
                version!,
                false, 
                info2, 
                false,
                info?.CustomParameters?.ListOfSupportedLanguages,
                false
            );
        }
        return null;
    }

    private async Task<SoftwareUpdateResult> RunTargetVersionUpdateProcessAsync(Action<SoftwareUpdateProgress> progressCallback, string? targetVersion, bool withAnalytics = true, CancellationToken token = default, string? languageCode = null)
    {
        var firmwareUpdateChecker = _firmwareUpdateFactory.GetUpdateCheckManager(_productInfo);

        // A language code or a target version selects the target-version patch lookup; with a
        // language code and no target version, the lookup is made with a null target. With
        // neither, the newest update is requested.
        IPortableProductFirmwareUpdateInformation? updateInfo = await (!string.IsNullOrEmpty(languageCode) || !string.IsNullOrEmpty(targetVersion)
            ? firmwareUpdateChecker.GetProductTargetVersionFirmwarePatchInfoAsync(_productInfo, targetVersion)
            : firmwareUpdateChecker.GetNewProductFirmwareUpdateInfoIfAnyAsync(_productInfo));

        if (updateInfo == null)
        {
            return SoftwareUpdateResult.NoUpdateFound;
        }

        if (!updateInfo.HasUpdate)
        {
            return SoftwareUpdateResult.AlreadyUpToDate;
        }

        // Has to be specifically checked for these PA products
        if (_productsRequiringExtraCheck.Contains(updateInfo.Name))
        {
            // A listed name must match the product's model number, ignoring case; no product
            // object fails the start, and a different model returns UpdateTargetingAnotherProduct.
            var bleProduct = _product.GetPortableProduct();
            if (bleProduct != null)
            {
                var isCorrectProductModel = string.Equals(bleProduct.ModelNumber, updateInfo.Name, StringComparison.CurrentCultureIgnoreCase);
                
                _logger.Info($"blsolleDexModel number = {bleProduct.ModelNumber},\n updateInfo.Name = ${updateInfo.Name} \n correctProductType = {isCorrectProductModel}");
                if (!isCorrectProductModel)
                {
                    return SoftwareUpdateResult.UpdateTargetingAnotherProduct;
                }
            }
            else {
                return SoftwareUpdateResult.FailedToStartUpdateProcess;
            }
        }

        var newVersionAsString = VersionHelper.ConvertVersionToString(updateInfo.Version);
        _logger.Info($"Start update from version: {_productInfo.SoftwareVersion}, to version: {newVersionAsString} on product {_product.ProductType}");
        // Force is set only for the DH5 product type and is passed to the update manager's
        // TriggerUpdateAsync.
        updateInfo.Force = _product.ProductType.Equals(PortableAudioProductTypeFactory.All.DH5);
        // Any exception from the transfer reaches the caller, so none of the steps below run.
        await StartBluetoothUpdateAsync(progressCallback, updateInfo, firmwareUpdateChecker, withAnalytics, languageCode, token);

        if (_productType.Capabilities.PortableAudioCapabilities.WaitForLostConnectionAfterSoftwareUpdate)
        {
            // If the link is still up after the wait, it is forced down; that call throws if the
            // product stays connected.
            var connectionLost = await WaitForLostConnectionAsync(PortableProduct);
            if (!connectionLost)
            {
                await ForceDisconnectProductAsync(PortableProduct);
            }

            _checkForReestablishedConnectionCountDownTimer.Reset();
            // A failed reconnect is only logged, and the run still reports success.
            var reestablishedConnection = await _checkForReestablishedConnectionCountDownTimer.StartPollForResultAsync();
            if (!reestablishedConnection)
            {
                _logger.Info("Did not reconnect after software update...");
            }
        }

        // The stored version is set to the version string of the installed package.
        _productInfo.SoftwareVersion = newVersionAsString;
        return SoftwareUpdateResult.UpdateSuccessful;
    }

    /// <summary>
    /// Reports download progress, downloads the package, runs it through a factory-made update
    /// manager and publishes analytics; it returns without doing anything when there is no product.
    /// </summary>
    private async Task StartBluetoothUpdateAsync(Action<SoftwareUpdateProgress> progressCallback,
        IPortableProductFirmwareUpdateInformation updateInfo, 
        IFirmwareUpdateCheckManager firmwareUpdateChecker,
        bool withAnalytics = true, string? languageCode = null, CancellationToken token = default)
    {
        if (PortableProduct == null)
        {
            _logger.Error("No product, no StartBluetoothUpdateAsync");
            return;
        }

        //PA products dont supports state updates, as they handle the progress by them self.
        progressCallback?.Invoke(new SoftwareUpdateProgress(CommonSoftwareUpdateStatesEnum.DownloadingSoftware, -1,-1));

        if (withAnalytics)
        {
            _tinyMessengerHub.Publish(SoftwareUpdateAnalyticsMessageBase.Started(_productInfo));
        }

        // An empty language code is replaced by the device's voice language or a default, so the
        // download always gets a code.
        languageCode = GetCurrentVoiceLanguageIfNeeded(languageCode);

        var package = await firmwareUpdateChecker.DownloadUpdatePackageAsync(updateInfo, languageCode);

        // Products without Baldwin support must have their firmware update info loaded before an
        // update manager is created.
        if (!_product.ProductType.Capabilities.TypeCapabilities.SupportsBaldwin)
        {
            await PortableProduct.FirmwareUpdateInfo.ValueTask;
        }

        // The using declaration disposes the manager when the method ends, which is after the
        // finally block has removed the handler.
        using var manager = _firmwareUpdateFactory.GetUpdateManager(_productInfo, PortableProduct,_product.ConnectionManager as IPortableProductConnector);
        // A missing update manager ends the method with an exception, so the caller does not go on
        // as if the transfer had happened.
        if (manager == null)
        {
            _logger.Error("No update manager, no StartBluetoothUpdateAsync");
            throw new SetupTaskException("No firmware update manager available for the product");
        }

        //this is only used to hand over progress callback. Since other models uses the default one..
        void ProgressCallback(object sender, EventArgs e)
        {
            // Maps the manager's state to common states. Downloading passes the transfer fraction
            // as a percent, for example 0.42 → 42, plus the remaining time; rebooting and flash
            // upload report installing with no figures, and other states report nothing.
            switch (manager.CurrentUpdateState)
            {
                case PortableSoftwareUpdateStatesEnum.Downloading:
                    progressCallback?.Invoke(new SoftwareUpdateProgress(CommonSoftwareUpdateStatesEnum.TransferingUpdatePackageToGroup,
                        manager.TransferringProgressInDecimals * 100, 
                        manager.EstimatedRemainingTimeInSec, 
                        manager.DeveloperSoftwareProgressInfo));
                    break;
                // The Syrotec coordinator's apply-and-reboot step: the device installs its new bank.
                case PortableSoftwareUpdateStatesEnum.Rebooting:
                case PortableSoftwareUpdateStatesEnum.UploadingToFlash:
                    progressCallback?.Invoke(new SoftwareUpdateProgress(CommonSoftwareUpdateStatesEnum.InstallingDfu, -1,-1));
                    break;
            }
        }

        manager.UpdateProgress += ProgressCallback;

        try
        {
            // Success is published only after both the trigger and the manager's UpdateTask have
            // completed without an exception.
            await manager.TriggerUpdateAsync(package, token, updateInfo.Force);
            await manager.UpdateTask;

            _tinyMessengerHub.Publish(SoftwareUpdateAnalyticsMessageBase.Success(_productInfo));
        }
        catch (Exception e)
        {
            _logger.Error(e, "Error updating software update");
            // Rethrowing keeps the original exception for the caller after it has been logged.
            throw;
        }
        finally
        {
            // Removing the handler stops a finished manager from calling back into the caller's
            // progress callback.
            manager.UpdateProgress -= ProgressCallback;
        }
    }

    /// <summary>
    /// A blank code is replaced by the device's voice language; if that is null too, "en-US" is
    /// used. A whitespace-only device code is returned as it is.
    /// </summary>
    private string GetCurrentVoiceLanguageIfNeeded(string? toLanguageCode)
    {
        if (string.IsNullOrWhiteSpace(toLanguageCode))
        {
            toLanguageCode = _product?.GetPortableProduct()?.VoiceLanguageCode;
        }
        return toLanguageCode ?? "en-US";
    }

    /// <summary>
    /// Returns true at once if the product is already disconnected. Otherwise it checks again every
    /// 5000 ms and returns false after the 20th delay without checking once more, about 100 seconds
    /// in all.
    /// </summary>
    private async Task<bool> WaitForLostConnectionAsync(IBlePortableAudioProduct product)
    {
        if (product == null)
        {
            _logger.Error("No product, no WaitForLostConnectionAsync");
            return false;
        }

        int attempt = 0;
        while (product.IsBleConnected)
        {
            _logger.Debug(() => $"Attempt: {attempt}, waiting for losing connection");
            await Task.Delay(RebootCycleDelayInMs);
            
            if (++attempt >= RebootMaxAttempts)
            {
                _logger.Warn("App did not lost connection, which it should");
                return false;
            }

        }
        _logger.Info("Did lose connection as expected");
        return true;
    }

    private async Task ForceDisconnectProductAsync(IBlePortableAudioProduct product)
    {
        if (product == null)
        {
            _logger.Error("No product, no ForceDisconnectProductAsync");
            return;
        }

        _logger.Warn("Did not lose connection, and therefore we force it.");
            
        // The connection state is read right after DisconnectAsync completes, with no further
        // wait.
        await product.DisconnectAsync();
            
        if (product.IsBleConnected)
        {
            throw new SetupTaskException("Failed to force disconnecting the product");
        }
    }

    /// <summary>
    /// Returns false when there is no product or the product type does not support GVA; any OTA
    /// status other than None counts as in progress.
    /// </summary>
    private async Task<bool> IsGVAUpdateInProgressAsync()
    {
        if (PortableProduct == null)
        {
            _logger.Error("No product, no IsGVAUpdateInProgressAsync");
            return false;
        }

        if (_product.FeatureCapabilities.SupportsGVA)
        {
            var gvaInfo = await PortableProduct!.VoiceAssistantInfo.ValueTask;
            if (gvaInfo!.Value.GVAOTAStatus != GVAOTAStatus.None)
            {
                return true;
            }
        }
        return false;
    }

    /// <summary>
    /// Called by the poller on each poll; it only ever sets true, so no reconnect is left for the
    /// poller to end on its own terms.
    /// </summary>
    private void CheckForRestablishedConnection()
    {
        if (_product.IsConnected)
        {
            _checkForReestablishedConnectionCountDownTimer.SetResult(true);
        }
    }

    #endregion
}
