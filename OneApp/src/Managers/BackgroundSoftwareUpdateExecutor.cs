using System.Threading.Tasks;
using OneApp.Syrotec;
using OneApp.Syrotec.Interfaces;
using OneApp.Syrotec.Managers.Case;
using OneApp.Syrotec.Managers.Session;
using OneApp.Syrotec.Managers.SoftwareUpdate;
using OneApp.Application.Extensions;
using OneApp.Application.Factories;
using OneApp.Application.Interfaces.Managers;
using OneApp.Application.Interfaces.Services;
using OneApp.Application.SoftwareUpdate;
using OneApp.Application.SoftwareUpdate.UpdateChecking;
using OneApp.Cloud;
using OneApp.Core.Default;
using OneApp.Core.Interfaces;
using OneApp.Core.Interfaces.Managers.InAppNotificationManager;
using OneApp.Core.Managers;
using OneApp.Core.Models.Product.Software;
using OneApp.Logging;
using OneApp.SharedPlatforms.Interfaces.Software;
using OneApp.Syrotec.Interfaces;
using OneApp.Utilities.Threading;
using OneApp.Services;
using OneApp.Core.Interfaces.Managers;
using OneApp.Utilities.Helpers;
using VersionHelper = OneApp.Utilities.Helpers.VersionHelper;

namespace OneApp.Managers;

/// <summary>
/// Executor for the background software update.
/// Manages logic related to the background software update.
/// </summary>
internal class BackgroundSoftwareUpdateExecutor : IBackgroundSoftwareUpdateExecutor
{
    #region Private Fields

    /// <summary>
    /// Logger.
    /// </summary>
    private static readonly ILogger _logger = LoggerFactory.CreateLogger(nameof(BackgroundSoftwareUpdateExecutor));

    /// <summary>
    /// Case manager.
    /// </summary>
    private readonly ICaseManager _caseManager;

    /// <summary>
    /// Background software update transfer handler.
    /// </summary>
    private readonly IBackgroundSoftwareUpdateTransferHandler _transferHandler;

    /// <summary>
    /// Feature flag manager.
    /// </summary>
    private readonly IFeatureFlagManager _featureFlagManager;

    /// <summary>
    /// Software update requirement checker.
    /// </summary>
    private readonly SoftwareUpdateRequirementChecker _syrotecEarbudsProductChecker;

    /// <summary>
    /// Updates info retriever.
    /// </summary>
    private readonly SoftwareUpdateInfoRetriever _updateInfoRetriever;

    /// <summary>
    /// Background update preference checker.
    /// </summary>
    private readonly BackgroundUpdatePreferenceChecker _backgroundUpdatePreferenceChecker;

    /// <summary>
    /// Handler for sending local notifications.
    /// </summary>
    private readonly LocalNotificationHandler _localNotificationHandler;

    /// <summary>
    /// Notification id.
    /// </summary>
    private Task<string> _notificationId;

    #endregion Private Fields

    /// <summary>
    /// Initializes a new instance of the <see cref="BackgroundSoftwareUpdateExecutor"/> class.
    /// </summary>
    /// <param name="appServices">App services.</param>
    /// <param name="repository">Telvero cloud client repository.</param>
    /// <param name="sessionManager">Session manager.</param>
    /// <param name="caseManager">Case manager.</param>
    /// <param name="transferHandler">Background software update transfer handler.</param>
    /// <param name="localNotificationManager">Local notification manager instance.</param>
    /// <param name="featureFlagManager">Feature flag manager.</param>
    public BackgroundSoftwareUpdateExecutor(IAppServices appServices,
                                            IRepository repository,
                                            ISessionManager sessionManager,
                                            ICaseManager caseManager,
                                            IBackgroundSoftwareUpdateTransferHandler transferHandler,
                                            ILocalNotificationManager localNotificationManager,
                                            IFeatureFlagManager featureFlagManager)
    {
        _caseManager = caseManager;
        _transferHandler = transferHandler;
        _featureFlagManager = featureFlagManager;

        _localNotificationHandler = new LocalNotificationHandler(localNotificationManager);
        _updateInfoRetriever = new SoftwareUpdateInfoRetriever(appServices, repository, sessionManager);
        _syrotecEarbudsProductChecker = new SoftwareUpdateRequirementChecker(appServices.Network);
        _backgroundUpdatePreferenceChecker = new BackgroundUpdatePreferenceChecker(appServices.Storage);
    }

    #region Public Logic

    /// <summary>
    /// Runs the checks in order: user preference, then feature flags, then product support, then
    /// whether a transfer is already running. The first failing check decides the result. A
    /// transfer that is already running counts as success, so the method returns true without
    /// starting another one.
    /// </summary>
    public async Task<bool> StartUpdateIfNeededAsync(ISyrotecProduct syrotecProduct)
    {
        // Check if background update is enabled for this product
        if (!_backgroundUpdatePreferenceChecker.IsBackgroundUpdateEnabledForProduct(syrotecProduct.ProductInfo, true))
        {
            _logger.Debug(() => "Background update is disabled for product");
            return false;
        }

        // Feature flags are loaded before anything else can start. If loading fails, the method
        // returns false rather than guessing that background update is allowed.
        if (!await LoadFeatureFlagsAsync())
        {
            _logger.Warn($"We could not load feature flags, and therefore we cannot be certain, that bg update is allowed.");
            return false;
        }

        if (!syrotecProduct.ProductInfo.SupportsBackgroundUpdates())
        {
            _logger.Debug(() => $"Background update couldn't start - product doesnt support background updates");
            return false;
        }

        if (_transferHandler.IsTransferInProgress)
        {
            _logger.Debug(() => $"Background update couldn't start - another one already in progress");
            // Returns true because an update is already under way for some product, which the
            // caller treats the same as an update that can start.
            return true;
        }

        bool updateCanBeOrAlreadyCanStart;

        if (syrotecProduct.SyrotecBackgroundSoftwareUpdate.SupportsCombinedOta)
        {
            updateCanBeOrAlreadyCanStart = await RunCombinedOtaAsync(syrotecProduct);
        }
        else
        {
            updateCanBeOrAlreadyCanStart = await RunSingleProductOtaAsync(syrotecProduct);
        }

        return updateCanBeOrAlreadyCanStart;
    }

    private async Task<bool> LoadFeatureFlagsAsync()
    {
        return await _featureFlagManager.LoadFeatureFlagsAsync();
    }

    /// <inheritdoc />
    public void StopUpdateTransfer(ISyrotecProduct syrotecProduct)
    {
        _logger.Debug(() => "Attempting to stop background update transfer");

        if (_transferHandler.UpdatingProduct is null)
        {
            _logger.Debug(() => $"Background update couldn't stop - Updating product is null");
            return;
        }

        // Only the product that owns the running transfer may stop it. A request for any other
        // product is ignored.
        if (!_transferHandler.UpdatingProduct!.Equals(syrotecProduct))
        {
            _logger.Debug(() => $"Background update couldn't stop - currently updating product is different than the selected product");
            return;
        }

        if (!_transferHandler.IsTransferInProgress)
        {
            _logger.Debug(() => $"Background update couldn't stop - update is not running");
            return;
        }

        // Since earbuds should be taken off their cradle, we can't initiate new download because
        // continued transfer of downloaded firmware could still be running
        _transferHandler.StopUpdateTransfer(false);
    }

    /// <inheritdoc />
    public async Task<bool> InstallCombinedUpdateAsync(ISyrotecProduct syrotecProduct)
    {
        // Installation goes through the same requirement and update-availability checks as the
        // transfer. If either the earbuds or the case has no update, nothing is installed.
        if (!await CanStartCombinedOtaAsync(syrotecProduct))
        {
            _logger.Info("Couldn't start combined background OTA installation");
            return false;
        }

        // Check if installation of new firmware should be started for combined OTA and start it
        bool shouldStartUpdateTransfer = CheckShouldStartInstallationForCombinedOta(syrotecProduct);
        // Installation starts only when both the earbuds and the case are in ToInstall. If only
        // one is ready, the method skips installing but still returns true.
        if (shouldStartUpdateTransfer)
        {
            var productInstallTask = syrotecProduct.SyrotecBackgroundSoftwareUpdate.InstallUpdateAsync();
            var caseInstallTask = syrotecProduct.SyrotecProductCaseManager.ProductCase.BackgroundSoftwareUpdateManager.InstallUpdateAsync();

            // Both installs run at the same time and are awaited together. A failure that carries
            // an exception is rethrown to the caller. A failure without an exception falls through
            // and returns true.
            var resultWithException = await BackgroundTask.WhenAllWithErrorHandlingAsync(productInstallTask, caseInstallTask);
            if (!resultWithException.IsSuccess && resultWithException.Exception is not null)
            {
                // Bubble up the exception - since installation failure is significant
                _logger.Error(resultWithException.Exception, "Failed to install combined software update");
                throw resultWithException.Exception;
            }
        }
        else
        {
            _logger.Debug(() => "Update has already started, or something went wrong");
        }
        
        return true;
    }

    #endregion Public Logic

    #region Private Methods

    /// <summary>
    /// Combined OTA needs two things: no unmet requirement for the earbuds and case together, and
    /// an available update for both. If either one lacks an update, the whole combined update is
    /// refused.
    /// </summary>
    private async Task<bool> CanStartCombinedOtaAsync(ISyrotecProduct syrotecProduct)
    {
        PortableSoftwareUnfullfilledRequirementsEnum canStartBackgroundUpdateForCombinedOta =
            await _syrotecEarbudsProductChecker.PortableChecker.GetProductUpdateRequirementIfAnyAsync(
                syrotecProduct, _caseManager, true);

        if (canStartBackgroundUpdateForCombinedOta != PortableSoftwareUnfullfilledRequirementsEnum.None)
        {
            _logger.Debug(() => $"Background update couldn't start because the requirement state is of type {canStartBackgroundUpdateForCombinedOta}");
            return false;
        }

        // Load latest info for software update, and start the process, or check if update is already on the go
        Task<bool> productUpdateTask = LoadLatestUpdateInfoAsync(syrotecProduct);
        Task<bool> caseUpdateTask = LoadLatestCaseUpdateInfoAsync(syrotecProduct);
        // The earbud and case lookups run at the same time. The awaits that follow only read the
        // results, which have already completed.
        await Task.WhenAll(productUpdateTask, caseUpdateTask);

        bool hasAvailableProductUpdate = await productUpdateTask;
        bool caseHasAvailableUpdate = await caseUpdateTask;

        if (!hasAvailableProductUpdate || !caseHasAvailableUpdate)
        {
            _logger.Debug(() => $"Background update couldn't start because one of the products doesn't have an update available. " +
                                $"ProductHasUpdate - {hasAvailableProductUpdate}. CaseHasUpdate - {caseHasAvailableUpdate} ");
            
            return false;
        }

        return true;
    }

    private async Task<bool> RunCombinedOtaAsync(ISyrotecProduct syrotecProduct)
    {
        // Returns true even when no new transfer is started, for example when both updates are
        // already downloaded. True means "can start or already started", not "started now".
        if (!await CanStartCombinedOtaAsync(syrotecProduct))
        {
            _logger.Info("Couldn't start combined background OTA transfer");
            return false;
        }

        // Both products can start update, now we only check first one for product and case
        // Download tasks for both products are started from the
        // IBackgroundSoftwareUpdateTransferHandler, with the product passed in
        bool shouldStartUpdateTransfer = await CheckShouldStartTransferAsync(syrotecProduct);
        // A single StartUpdateTransfer call with the product starts the downloads for both earbuds
        // and case.
        if (shouldStartUpdateTransfer)
        {
            _logger.Info("Starting update transfer");
            _transferHandler.StartUpdateTransfer(syrotecProduct);
        }
        else
        {
            _logger.Debug(() => "Update has already started, or something went wrong");
        }

        return true;
    }

    private async Task<bool> RunSingleProductOtaAsync(ISyrotecProduct syrotecProduct)
    {
        // We check the product only if it doesn't support combined OTA
        // Otherwise, both for product and for case
        // so we check if we can start update on the product internals
        bool productCanStartUpdate =
            await _syrotecEarbudsProductChecker.PortableChecker.CanStartUpdate(syrotecProduct);

        if (!productCanStartUpdate)
        {
            _logger.Debug(() => "Background update couldn't start because requirements are not met");
            return false;
        }

        // Load latest info for software update, and start the process, or check if update is already on the go
        bool productHasAvailableUpdate = await LoadLatestUpdateInfoAsync(syrotecProduct);

        if (productHasAvailableUpdate)
        {
            bool shouldStartDownload = await CheckShouldStartTransferAsync(syrotecProduct);
            if (shouldStartDownload)
            {
                // Start background download of the update
                _transferHandler.StartUpdateTransfer(syrotecProduct);
            }
            else
            {
                _logger.Debug(() => $"Background update couldn't start - downloading already finished, or something went wrong");
            }
        }
        else
        {
            _logger.Debug(() => "Background update couldn't start - no available update, or software update manager indicates and error");
        }

        // The result reflects only whether an update is available, not whether a download was
        // actually started.
        return productHasAvailableUpdate;
    }

    /// <summary>
    /// Returns true as soon as either the earbud update or, for combined OTA, the case update has
    /// not yet reached a downloaded or installing state. If both have, the method sends the
    /// transfer-completed notification and returns false, so no duplicate download starts.
    /// </summary>
    private async Task<bool> CheckShouldStartTransferAsync(ISyrotecProduct syrotecProduct)
    {
        bool isProductUpdateDownloadedOrInstalling = CheckIsProductUpdateDownloadedOrInstalling(syrotecProduct.SyrotecBackgroundSoftwareUpdate.CurrentUpdateState);

        if (!isProductUpdateDownloadedOrInstalling)
        {
            // Update has not been downloaded yet
            return true;
        }

        bool isCaseUpdateDownloadedOrInstalling = false;

        // Without combined OTA, the case state is ignored and the earbud state alone decides.
        if (syrotecProduct.SyrotecBackgroundSoftwareUpdate.SupportsCombinedOta)
        {
            isCaseUpdateDownloadedOrInstalling = CheckIsProductUpdateDownloadedOrInstalling(syrotecProduct.SyrotecProductCaseManager.ProductCase.BackgroundSoftwareUpdateManager.CurrentUpdateState);

            if (!isCaseUpdateDownloadedOrInstalling)
            {
                // Case update has not been downloaded yet
                return true;
            }
        }
        
        // Both product and case updates are downloaded
        await _localNotificationHandler.SendTransferCompletedNotificationAsync(syrotecProduct.ProductInfo);
        
        return false;
    }

    private bool CheckIsProductUpdateDownloadedOrInstalling(CommonSoftwareUpdateStatesEnum state)
    {
        // Downloading counts as "downloaded" here, so a transfer in progress is never restarted.
        // Installed also counts, so a finished update is not downloaded again.
        return state is CommonSoftwareUpdateStatesEnum.Downloaded
                    or CommonSoftwareUpdateStatesEnum.Downloading
                    or CommonSoftwareUpdateStatesEnum.ToInstall
                    or CommonSoftwareUpdateStatesEnum.Installed;
    }

    private bool CheckShouldStartInstallationForCombinedOta(ISyrotecProduct syrotecProduct)
    {
        bool productReadyForInstallation =
            syrotecProduct.SyrotecBackgroundSoftwareUpdate.CurrentUpdateState is
                CommonSoftwareUpdateStatesEnum.ToInstall;
        
        bool caseReadyForInstallation =
            syrotecProduct.SyrotecProductCaseManager.ProductCase.BackgroundSoftwareUpdateManager.CurrentUpdateState is
                CommonSoftwareUpdateStatesEnum.ToInstall;

        return productReadyForInstallation && caseReadyForInstallation;
    }

    /// <summary>
    /// Loads latest update info from update info manager.
    /// </summary>
    private async Task<bool> LoadLatestUpdateInfoAsync(ISyrotecProduct syrotecProduct)
    {
        // An empty version string is passed for the earbuds. Only the case lookup may receive an
        // earbud version.
        await syrotecProduct.SyrotecBackgroundSoftwareUpdate.LoadLatestSoftwareUpdateInfoAsync(string.Empty);

        return syrotecProduct.SyrotecBackgroundSoftwareUpdate.CurrentUpdateInfo?.HasUpdate is true;
    }

    /// <summary>
    /// Loads latest update info from update info manager.
    /// </summary>
    private async Task<bool> LoadLatestCaseUpdateInfoAsync(ISyrotecProduct syrotecProduct)
    {
        // Without combined OTA there is no case update to look for, so this reports no update.
        if (!syrotecProduct.SyrotecBackgroundSoftwareUpdate.SupportsCombinedOta)
        {
            return false;
        }

        string availableBinaryVersion = string.Empty;
        var productCase = syrotecProduct.SyrotecProductCaseManager.ProductCase;

        // On non-live builds, the case lookup receives the earbud version that is about to be
        // installed. On live builds it receives an empty string.
        if (!StaticBuildTypeManager.IsLiveAnyWhere)
        {
            // For internal builds, we should get earbud version, and pass it to the case ota checker
            // On live cloud, we don't send earbud version, so that we get appropriate case update for the earbuds
            availableBinaryVersion = await GetEarbudSoftwareVersionForInternalCaseUpdateAsync(syrotecProduct);
        }

        await productCase.BackgroundSoftwareUpdateManager.LoadLatestSoftwareUpdateInfoAsync(availableBinaryVersion);

        return productCase.BackgroundSoftwareUpdateManager.CurrentUpdateInfo?.HasUpdate is true;
    }

    /// <summary>
    /// Gets the earbud software version for case update, in order to check the downgrade of case software.
    /// </summary>
    private async Task<string> GetEarbudSoftwareVersionForInternalCaseUpdateAsync(ISyrotecProduct syrotecProduct)
    {
        // Only for internal builds
        if (StaticBuildTypeManager.IsLiveAnyWhere)
        {
            return string.Empty;
        }

        string availableBinaryVersion = string.Empty;
        var productCase = syrotecProduct.SyrotecProductCaseManager.ProductCase;
        
        AppProductSoftwareUpdateInfo appProductSoftwareUpdateInfo =
            await _updateInfoRetriever.RetreiveProductSoftwareUpdateInfoAsync(syrotecProduct);

        // Perform also the check, to get the closer insight if update is available
        if (appProductSoftwareUpdateInfo.UpdateInfo?.NewVersion is null)
        {
            _logger.Debug(() => $"Background update couldn't start - No update is available for product " + productCase.RalvinexCaseBleProduct?.FriendlyName);
            return string.Empty;
        }

        // The version is converted with 4 components so that it can be compared as a string with
        // the case's reported SoftwareVersion below.
        availableBinaryVersion = VersionHelper.ConvertVersionToString(
            appProductSoftwareUpdateInfo.UpdateInfo.NewVersion.Version, 4);
        if (string.IsNullOrEmpty(availableBinaryVersion))
        {
            _logger.Debug(() => $"Background update couldn't start - Update is available but version is empty for product " + productCase.RalvinexCaseBleProduct?.FriendlyName);
            return string.Empty;
        }

        // If the available version equals the current one, the server reports an update that is not new,
        // hence we have to stop the background update from starting
        if (productCase is SyrotecCaseAppProduct syrotecCaseAppProduct)
        {
            // The comparison is an exact string match. Any formatting difference between the two
            // versions counts as a different version.
            if (syrotecCaseAppProduct.RalvinexCaseBleProduct?.SoftwareVersion == availableBinaryVersion)
            {
                _logger.Debug(() => "Background update couldn't start - Available version is the same as current one for product " + syrotecCaseAppProduct.RalvinexCaseBleProduct.FriendlyName);
                return string.Empty;
            }
        }

        return availableBinaryVersion;
    }

    #endregion Private Methods
}
