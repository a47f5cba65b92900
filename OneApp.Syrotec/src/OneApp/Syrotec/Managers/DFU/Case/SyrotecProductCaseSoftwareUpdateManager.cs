/*
 * Updates the firmware of a product's charging case and reports progress to a caller-supplied
 * callback. RunUpdateProcessAsync looks up update information for the case, downloads the package
 * through the factory's case update check manager and hands it to DoRunUpdateProcessAsync, while
 * RunUpdateProcessFromLocalPackageAsync skips lookup and download. DoRunUpdateProcessAsync clears
 * the last snapshot and stores the callback and target version before the run starts.
 * RunSoftwareUpdateAsync then creates a new AmaduesCaseFirmwareUpdateManager, triggers the update
 * and awaits its update task, while ProgressUpdated turns each of that manager's reports into a
 * SoftwareUpdateProgress and a stored snapshot.
 */
using OneApp.Syrotec.Managers.Case;
using OneApp.Syrotec.Managers.SoftwareUpdate;
using OneApp.Core.Interfaces;
using OneApp.Core.Interfaces.Managers.ABToggles;
using OneApp.Core.Interfaces.Product;
using OneApp.Core.Interfaces.Product.Software;
using System;
using System.Diagnostics.CodeAnalysis;
using System.Threading.Tasks;
using OneApp.Core.Models.Product.Software;
using static OneApp.Core.Models.CloudIds;
using OneApp.SharedPortableAudio.Interfaces.DFU;
using OneApp.SharedPortableAudio.Managers.Case;
using OneApp.Logging;
using OneApp.SharedPortableAudio.Models.SoftwareUpdate;
using OneApp.SharedPortableAudio.Interfaces.Connection;
using OneApp.SharedPlatforms.Interfaces.Software;
using System.Threading;
using OneApp.Core.Models.SoftwareUpdate;

namespace OneApp.Syrotec.Managers.DFU.Case;

public class SyrotecProductCaseSoftwareUpdateManager : ProductCaseManagerBase, ISharedProductSoftwareUpdateManager, ILocalFileProductSoftwareUpdateManager
{
    /// <summary>
    /// Snapshot built in ProgressUpdated that pairs the common progress with the inner update state
    /// and the version being installed.
    /// </summary>
    public class SoftwareProgressInfo
    {
        public SoftwareProgressInfo(SoftwareUpdateProgress softwareUpdateProgress, PortableSoftwareUpdateStatesEnum innerUpdateState, Version versionToUpdateTo)
        {
            SoftwareUpdateProgress = softwareUpdateProgress;
            InnerUpdateState = innerUpdateState;
            VersionToUpdateTo = versionToUpdateTo;
        }

        public SoftwareUpdateProgress SoftwareUpdateProgress { get; }
        public PortableSoftwareUpdateStatesEnum InnerUpdateState { get; }
        public Version VersionToUpdateTo { get; }
    }

    private readonly SyrotecCaseSoftwareUpdateInfoRetriever _caseSoftwareUpdateInfoRetriever;
    private readonly IFirmwareUpdateFactory _firmwareUpdateCheckFactory;
    private static readonly Logging.ILogger _logger = LoggerFactory.CreateLogger(nameof(SyrotecProductCaseSoftwareUpdateManager));
    private readonly IABToggleManager _abToggleManager;
    private readonly IPortableProductConnector _productConnector;

    /// <summary>
    /// Replaced with a new instance on every run; ProgressUpdated reads its current state.
    /// </summary>
    private AmaduesCaseFirmwareUpdateManager? _syrotecFirmwareUpdateManager;
    /// <summary>
    /// Set per run by DoRunUpdateProcessAsync and invoked from ProgressUpdated.
    /// </summary>
    private Action<SoftwareUpdateProgress>? _progressCallback;
    private Version? _latestUpdateVersion;

    public SyrotecProductCaseSoftwareUpdateManager(ICloudFirmwareChecker cloudFirmwareChecker, IFirmwareUpdateFactory firmwareUpdateCheckFactory, IABToggleManager abToggleManager, IPortableProductConnector productCaseConnector)
    {
        _caseSoftwareUpdateInfoRetriever = new SyrotecCaseSoftwareUpdateInfoRetriever(cloudFirmwareChecker);
        _firmwareUpdateCheckFactory = firmwareUpdateCheckFactory;
        _abToggleManager = abToggleManager;
        _productConnector = productCaseConnector;
    }

    /// <summary>
    /// Queries for the connected case under the DE16_Case cloud id; targetVersion is forwarded as
    /// given.
    /// </summary>
    public async Task<PortableProductFirmwareUpdateInformation?> GetSyrotecCaseSoftwareUpdateAsync(string targetVersion = "")
        => await _caseSoftwareUpdateInfoRetriever.GetSyrotecCaseSoftwareUpdateAsync(RalvinexCaseBleProduct, DE16_Case, targetVersion);

    public async Task<SoftwareUpdateResult> RunUpdateProcessAsync(Action<SoftwareUpdateProgress> progressCallback, string? softwareVersionTarget = null, bool withAnalytics = true, CancellationToken token = default)
    {
        // A null target is passed through as null rather than falling back to the parameter's
        // default.
        var upgradeInformation = await GetSyrotecCaseSoftwareUpdateAsync(softwareVersionTarget);
        if (upgradeInformation == null)
        {
            _logger.Info("No software update information available");
            return SoftwareUpdateResult.NoUpdates;
        }

        // A missing package is reported as NotSuccesReasonUnknown, which callers can tell apart
        // from NoUpdates.
        var updatePackage = await DownloadZipUpdatePackageAsync(upgradeInformation);
        if (updatePackage == null)
        {
            _logger.Info("No software update package available");
            return SoftwareUpdateResult.NotSuccesReasonUnknown;
        }

        return await DoRunUpdateProcessAsync(progressCallback, updatePackage, token);
    }

    public async Task<FullSoftwareUpdateInfo?> GetNewFullSoftwareUpdateInfoIfAnyAsync()
    {
        // No update yields a SoftwareVersion whose version and release notes are null, not a null
        // result.
        var upgradeInformation = await GetSyrotecCaseSoftwareUpdateAsync();
        // Without a case, or a version it reports, the current version is null.
        var currentSoftwareVersion = Version.TryParse(RalvinexCaseBleProduct?.SoftwareVersion, out var version) ? version : null;

        return new FullSoftwareUpdateInfo(currentSoftwareVersion, false, new SoftwareVersion(upgradeInformation?.Version, upgradeInformation?.ReleaseNotes), false);
    }

    public async Task<SoftwareUpdateResult> RunUpdateProcessFromLocalPackageAsync(Action<SoftwareUpdateProgress> progressCallback, IPortableProductFirmwareUpdatePackage localUpdatePackage, CancellationToken token = default)
    {
        return await DoRunUpdateProcessAsync(progressCallback, localUpdatePackage, token);
    }

    private async Task<SoftwareUpdateResult> DoRunUpdateProcessAsync(Action<SoftwareUpdateProgress> progressCallback, IPortableProductFirmwareUpdatePackage updatePackage, CancellationToken token = default)
    {
        try
        {
            // Cleared first so readers never see a snapshot left over from an earlier run.
            LatestSoftwareUpdateInfo = null;
            _progressCallback = progressCallback;
            // Set before the run so ProgressUpdated can attach the target version to every
            // snapshot.
            _latestUpdateVersion = updatePackage.NewSoftwareVersion;
            await RunSoftwareUpdateAsync(updatePackage, token);
            // Success is returned even when the case is not an SyrotecCaseBleProduct or no update
            // task ran, because RunSoftwareUpdateAsync only logs those cases and returns normally.
            return SoftwareUpdateResult.Success;
        }
        catch (Exception e)
        {
            _logger.Error(e, "Failed running update");
            // Exceptions reach the caller after logging instead of being turned into a result
            // value.
            throw;
        }
    }
    /// <summary>
    /// Updated on every progress report; null from the start of a run until the first report
    /// arrives.
    /// </summary>
    public SoftwareProgressInfo? LatestSoftwareUpdateInfo { get; private set; } = null;

    private async Task<IPortableProductFirmwareUpdatePackage?> DownloadZipUpdatePackageAsync(IPortableProductFirmwareUpdateInformation updateInformation)
        => await _firmwareUpdateCheckFactory.GetSyrotecCaseFirmwareUpdateCheckManager().DownloadUpdatePackageAsync(updateInformation, "");

    private async Task RunSoftwareUpdateAsync(IPortableProductFirmwareUpdatePackage updatePackage, CancellationToken cancellationToken = default)
    {
        try
        {
            if (RalvinexCaseBleProduct is SyrotecCaseBleProduct syrotecCaseBle)
            {
                _syrotecFirmwareUpdateManager = new AmaduesCaseFirmwareUpdateManager(syrotecCaseBle,
                    _productConnector, _abToggleManager)
                {
                    UpdateProgressCallback = ProgressUpdated
                };

                _logger.Info($"Triggering update; version={updatePackage.NewSoftwareVersion}");
                // A false result is only logged; whether to wait is then decided by UpdateTask
                // alone.
                var updateTriggered = await _syrotecFirmwareUpdateManager.TriggerUpdateAsync(updatePackage, cancellationToken);
                if (!updateTriggered)
                    _logger.Error($"Failed to trigger update for Syrotec Case; version={updatePackage.NewSoftwareVersion}");

                _logger.Info($"Triggered update; version={updatePackage.NewSoftwareVersion}");
                
                // A null task ends the method normally, so the caller still receives Success.
                if (_syrotecFirmwareUpdateManager.UpdateTask == null)
                {
                    _logger.Error($"No update task is running; version={updatePackage.NewSoftwareVersion}");
                    return;
                }

                _logger.Info($"Wait for the software update task to complete; version={updatePackage.NewSoftwareVersion}");
                // Awaiting the task passes any exception from the update on to the caller through
                // the catch below.
                await _syrotecFirmwareUpdateManager.UpdateTask;
                _logger.Info($"Software update finished; version={updatePackage.NewSoftwareVersion}");
            }
            else
            {
                _logger.Error("RalvinexCaseBle is not SyrotecCaseBleProduct or null - cannot start update");
            }
        }
        catch(Exception e)
        {
            Console.WriteLine(e);
            throw;
        }
    }

    /// <summary>
    /// Called by the case manager through UpdateProgressCallback and ignored when no manager
    /// exists. It maps the manager's state to the common state, builds progress with -1 and the
    /// manager's estimated remaining seconds, stores the snapshot first and then notifies the
    /// callback.
    /// </summary>
    private void ProgressUpdated()
    {
        if(_syrotecFirmwareUpdateManager == null)
            return;
        var commonState = _syrotecFirmwareUpdateManager.CurrentUpdateState.MapSoftwareUpdateStateToCommon();
        var softwareUpdateProgress = new SoftwareUpdateProgress(commonState, 
            -1,
            _syrotecFirmwareUpdateManager.EstimatedRemainingTimeInSec, 
            _syrotecFirmwareUpdateManager.DeveloperSoftwareProgressInfo);
        LatestSoftwareUpdateInfo = new SoftwareProgressInfo(softwareUpdateProgress, _syrotecFirmwareUpdateManager.CurrentUpdateState, _latestUpdateVersion!);
        _progressCallback?.Invoke(softwareUpdateProgress);
    }
}
