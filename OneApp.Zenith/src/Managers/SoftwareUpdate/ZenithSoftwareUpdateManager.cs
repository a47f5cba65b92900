/*
 * Manages software updates for the device through its software API: it asks the device to check,
 * reads its status and settings, and sends the download-and-install command.
 * GetNewFullSoftwareUpdateInfoIfAnyAsync caches the combined result in _softwareInfo. The
 * ShouldCheckForUpdates flag decides whether the next call reuses that cache or queries the device
 * again. Methods that change device state set the flag afterwards, so later reads refresh. Status
 * and settings reads do not throw: failures are logged and replaced by empty objects, whose fields
 * then read as missing.
 */
using System;
using System.Threading;
using System.Threading.Tasks;
using OneApp.Core.Interfaces.Product;
using OneApp.Core.Models.Product.Software;
using OneApp.Zenith.Api;
using OneApp.Logging;

namespace OneApp.Zenith.Managers.SoftwareUpdate
{
    public class ZenithSoftwareUpdateManager : IProductSoftwareUpdateManager, ISharedProductSoftwareUpdateManager
    {
        private readonly ZenithApi _zenithApi;
        private readonly ILogger _logger;

        /// <summary>
        /// Holds the last combined update info. It is null until the first query and is refreshed
        /// only while ShouldCheckForUpdates is true.
        /// </summary>
        private FullSoftwareUpdateInfo _softwareInfo;


        public ZenithSoftwareUpdateManager(ZenithApi zenithApi)
        {
            _zenithApi = zenithApi;
            _logger = LoggerFactory.CreateLogger($"ZenithSoftwareUpdateManager_{zenithApi.ProductInfo?.LogName}");
        }

        public bool ShouldCheckForUpdates { get; set; }

        public async Task<SetupUpdateCheckState> CheckForUpdateAvailableAsync()
        {
            ShouldCheckForUpdates = true;
            var newUpdateInfo = await GetNewFullSoftwareUpdateInfoIfAnyAsync();
            // Any non-null NewVersion counts as an update, so an empty status after a failed read
            // yields NoUpdateAvailable.
            return newUpdateInfo?.NewVersion != null ? SetupUpdateCheckState.UpdateAvailable : SetupUpdateCheckState.NoUpdateAvailable;
        }

        public async Task<FullSoftwareUpdateInfo> GetNewFullSoftwareUpdateInfoIfAnyAsync()
        {
            if (_softwareInfo == null || ShouldCheckForUpdates)
            {
                // First try to trigger software update in Zenith
                // If update is available it will be shown in getSoftwareInfo
                await _zenithApi.SoftwareApi.SetSoftwareUpdateCommand(ZenithSwupdatecommand.Check);

                // Failed reads come back as empty objects, so the ?. chains below turn them into
                // null versions and an autoUpdate of false.
                var status = await GetStatusAsync();
                var settings = await GetSettingsAsync();

                var autoUpdate = settings?.AutomaticUpdate ?? false;
                // new Version throws on a string it cannot parse; "2.1.0", for example, parses to
                // major 2, minor 1, build 0 and is wrapped as the new version.
                var newVersion = status?.AvailableUpdate != null ? new SoftwareVersion(new Version(status.AvailableUpdate)) : null;

                _softwareInfo = new FullSoftwareUpdateInfo(
                    status?.SoftwareVersion != null ? new Version(status.SoftwareVersion) : null,
                    autoUpdate,
                    newVersion);

                _softwareInfo.ZenithOnlyUpdateInProgress = status?.State?.Value is ZenithSoftwareUpdateStateValue.DownloadingUpdate;

                // The flag stays true while the device is downloading or its download failed, so
                // the next call polls again. Any other state, including a missing one, lets later
                // calls return the cache.
                ShouldCheckForUpdates = (status?.State?.Value is ZenithSoftwareUpdateStateValue.DownloadingUpdate or ZenithSoftwareUpdateStateValue.DownloadFailed);
            }

            return _softwareInfo;
        }

        public async Task<SoftwareUpdateResult> RunUpdateProcessAsync(Action<SoftwareUpdateProgress> progressCallback, string softwareVersionTarget = null, bool withAnalytics = true, CancellationToken token = default)
        {
            // Once the command is sent, the device carries out the update on its own; this method
            // only refreshes the cached info.
            await _zenithApi.SoftwareApi.SetSoftwareUpdateCommand(ZenithSwupdatecommand.DownloadInstall);

            // Updating within Zencontrolled will take time and will in this case not show any progress,
            // so the app will just have to watch the state
            await CheckForUpdateAvailableAsync();

            // The check just above may have cleared the flag based on the device state right after
            // the command, so it is set again to force a fresh read next time.
            ShouldCheckForUpdates = true;

            // This result is returned whatever the command or check produced, so callers follow
            // progress by polling GetNewFullSoftwareUpdateInfoIfAnyAsync.
            return SoftwareUpdateResult.OtherUpdateInProgress;
        }

        public async Task<bool> SetAutomaticallyUpdateAsync(bool shouldAutomaticallyUpdate)
        {
            var settingsResonse = await _zenithApi.SoftwareApi.SetAutomaticallyUpdate(shouldAutomaticallyUpdate);

            if (!settingsResonse.IsSuccessful)
            {
                _logger.Warn($"Failed to SetAutomaticallyUpdateAsync: {settingsResonse?.ResponseError?.ToLogString()}");
                return false;
            }

            // The cache is marked stale only when the device accepted the change, so the next read
            // picks up the new AutomaticUpdate value.
            ShouldCheckForUpdates = true;

            return true;
        }

        public async Task<(string, string)> GetSimpleSWStatusAsync()
        {
            var statusResponse = await GetStatusAsync();
            // GetStatusAsync turns failures into an empty status rather than null, so this branch
            // is skipped only when a successful response carries a null result.
            if (statusResponse != null)
            {
                return (statusResponse.SoftwareVersion, statusResponse.AvailableUpdate);
            }
            return (null, null);
        }

        public Task<AccessoriesSoftwareUpdateInfo> GetAccessoriesSoftwareUpdateInfoAsync(string version)
        {
            // No accessory update info is provided; a completed null task is returned for any
            // version.
            return Task.FromResult<AccessoriesSoftwareUpdateInfo>(null);
        }

        public Task<FullSoftwareUpdateInfo> GetSpecificFullSoftwareUpdateInfoAsync()
        {
            return Utilities.DebugTask.ShouldNotBeCalledAsync<FullSoftwareUpdateInfo>();
        }

        public Task<SoftwareUpdateResult> RunLanguageUpdateProcessAsync(Action<SoftwareUpdateProgress> progressCallback, string softwareVersionTarget, string languageCode, bool withAnalytics = true, CancellationToken token = default)
        {
            return Utilities.DebugTask.ShouldNotBeCalledAsync<SoftwareUpdateResult>();
        }

        private async Task<ZenithSoftwareUpdateStatus> GetStatusAsync()
        {
            try
            {
                var statusResponse = await _zenithApi.SoftwareApi.GetSoftwareInfo();

                if (!statusResponse.IsSuccessful)
                {
                    _logger.Warn($"Failed to get the software update status: {statusResponse.ResponseError?.ToLogString()}");
                    // An empty status is returned instead of null here and also after any
                    // exception below, which is logged only at debug level.
                    return new ZenithSoftwareUpdateStatus();
                }

                return statusResponse.Result;
            }
            catch (Exception exc)
            {
                _logger.Debug(() => $"Failed in GetStatusAsync with exception message: {exc.Message}");
                return new ZenithSoftwareUpdateStatus();
            }
        }

        private async Task<ZenithSoftwareUpdateSettings> GetSettingsAsync()
        {
            try
            {
                var settingsResponse = await _zenithApi.SoftwareApi.GetSoftwareUpdateSettings();
                if (!settingsResponse.IsSuccessful)
                {
                    _logger.Warn($"Failed to get the software update settings: {settingsResponse.ResponseError?.ToLogString()}");
                    // Same fallback as for status. An empty settings object makes AutomaticUpdate
                    // read as missing, which the caller treats as false.
                    return new ZenithSoftwareUpdateSettings();
                }

                return settingsResponse.Result;
            }
            catch (Exception exc)
            {
                _logger.Debug(() => $"Failed in GetSettingsAsync with exception message: {exc.Message}");
                return new ZenithSoftwareUpdateSettings();
            }
        }
    }
}
