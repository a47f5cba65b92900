/*
 * Drives the software update of a Mozart product through its MozartApi: it checks for updates,
 * reports cached version and auto-update info, and runs an update through download, install and
 * reboot until the product's state machine returns to Idle. Product state reaches the class two
 * ways: notifications handled by HandleSoftwareUpdateState, which store CurrentUpdateState and the
 * progress fields, and direct status polls. During an update,
 * StartUpgradeAndWaitForCompletionAsync calls HandleCurrentStateAsync every 500 ms. That method
 * reads the shared state, sends the next command when the product waits for one, and turns the
 * state into a progress report or a final result. Concurrent update checks share one pending task,
 * and ShouldCheckForUpdates marks the cached FullSoftwareUpdateInfo as stale.
 */
using OneApp.Core.Interfaces.Product;
using OneApp.Core.Models.Product.Software;
using OneApp.Core.Models.SoftwareUpdate;
using OneApp.Core.Utilities.StateMachine;
using OneApp.Logging;
using OneApp.Mozart.Extensions;
using OneApp.Mozart.Notifications;
using OneApp.Strings;
using OneApp.Utilities;

namespace OneApp.Mozart.Managers;

internal class MozartSoftwareUpdateManager : IProductSoftwareUpdateManager, ISharedProductSoftwareUpdateManager
{
    /// <summary>
    /// Pause in milliseconds between status polls in CheckVersionAndGetStatusAsync.
    /// </summary>
    private const int DelayBetweenProgressChecks = 500;
    private readonly ILogger _logger;
    private readonly IMozartNotificationEvents _notificationEvents;
    private readonly MozartApi _mozartApi;

    private readonly IProductConnectionManager _connectionManager;

    /// <summary>
    /// Upper bound on the status polling that follows the check command in
    /// CheckVersionAndGetStatusAsync.
    /// </summary>
    private readonly TimeSpan _maxCheckForUpdatesTime = TimeSpan.FromMinutes(2);
    /// <summary>
    /// Default window without any progress change before the update loop polls status itself. The
    /// loop allows _notificationRetryCounter such windows, so with no changes at all an update
    /// fails after 5 × 8 = 40 minutes.
    /// </summary>
    private readonly TimeSpan _maxRadioSilenceTime = TimeSpan.FromMinutes(8);
    /// <summary>
    /// Longer window used once the last reported progress state is Restarting.
    /// </summary>
    private readonly TimeSpan _maxRadioSilenceDuringRebootTime = TimeSpan.FromMinutes(20);
    /// <summary>
    /// Longer window used once the last reported progress state is Downloading.
    /// </summary>
    private readonly TimeSpan _maxRadioSilenceDuringDownloadTime = TimeSpan.FromMinutes(30);

    /// <summary>
    /// Seconds remaining from the latest notification, or recomputed from the reboot timestamp
    /// while Rebooting; it is sent with every progress report.
    /// </summary>
    private int _lastSecondsRemaining;
    /// <summary>
    /// UTC time of the latest Rebooting notification; together with _rebootingTimeRemaining it
    /// gives the reboot countdown in HandleCurrentStateAsync.
    /// </summary>
    private DateTime _rebootingTimeStamp;
    private int _rebootingTimeRemaining;
    /// <summary>
    /// Countdown from the first notification with a non-zero value; all progress percentages are
    /// measured against it. While it is 0, the next notification sets it and resets progress to 0.
    /// </summary>
    private int _initTimeRemaning;
    /// <summary>
    /// Number of silence windows StartUpgradeAndWaitForCompletionAsync waits through before it
    /// gives up.
    /// </summary>
    private int _notificationRetryCounter = 5;
    /// <summary>
    /// Cached result of GetNewFullSoftwareUpdateInfoIfAnyAsync, rebuilt only when null or when
    /// ShouldCheckForUpdates is set.
    /// </summary>
    private FullSoftwareUpdateInfo? _softwareInfo;

    /// <summary>
    /// Check still in flight, if any; StartOrAwaitCheckingForUpdateAsync hands it to every caller
    /// that arrives before it completes.
    /// </summary>
    private Task<MozartSoftwareUpdateStatus?>? _checkingForUpdateTask;

    public MozartSoftwareUpdateManager(MozartApi mozartApi, IProductConnectionManager connectionManager, IMozartNotificationEvents notificationEvents)
    {
        _mozartApi = mozartApi;
        _connectionManager = connectionManager;
        // The logger name carries the product log name and serial, which are left empty in the
        // name when ProductInfo is null.
        _logger = LoggerFactory.CreateLogger($"MozartSoftwareUpdateManager_{_mozartApi.ProductInfo?.LogName}_{_mozartApi.ProductInfo?.Serial}");
        _notificationEvents = notificationEvents;

        CurrentUpdateState = MozartSoftwareUpdateStateValue.Idle;
        // From here on, product notifications update CurrentUpdateState and the progress fields
        // independently of any running call.
        _notificationEvents.OnSoftwareUpdate += HandleSoftwareUpdateState;
    }

    public MozartSoftwareUpdateStateValue CurrentUpdateState { get; private set; }
    public double ProgressInPercentage { get; private set; }
    /// <summary>
    /// Set to mark the cached update info stale; GetNewFullSoftwareUpdateInfoIfAnyAsync clears it
    /// when it refreshes.
    /// </summary>
    public bool ShouldCheckForUpdates { get; set; }

    public async Task<SetupUpdateCheckState> CheckForUpdateAvailableAsync()
    {
        // The check may change what the product reports, so the cached info is marked stale.
        ShouldCheckForUpdates = true;
        MozartSoftwareUpdateStatus? updateStatus = await StartOrAwaitCheckingForUpdateAsync();
        // A null status means the check command failed, timed out or threw; UpdateCheckFailed
        // counts as a failure too.
        if (updateStatus == null || !HasSuccessfullyChecked(updateStatus))
        {
            return SetupUpdateCheckState.ConnectivityFailed;
        }

        // Any other checked state, including Idle and states of an update already in progress,
        // reports UpdateAvailable.
        return updateStatus.State!.Value == MozartSoftwareUpdateStateValue.NoUpdatesAvailable
            ? SetupUpdateCheckState.NoUpdateAvailable
            : SetupUpdateCheckState.UpdateAvailable;
    }

    public async Task<SoftwareUpdateResult> RunUpdateProcessAsync(Action<SoftwareUpdateProgress> progressCallback, string? softwareVersionTarget = null,
        bool withAnalytics = true, CancellationToken token = default)
    {
        ShouldCheckForUpdates = true;
        // The -1 values report progress and remaining time as not yet known.
        progressCallback?.Invoke(new SoftwareUpdateProgress(CommonSoftwareUpdateStatesEnum.Started, -1, -1));

        _logger.Debug(() => "Starting check for SW update on the product");
        MozartSoftwareUpdateStatus? updateStatus = await StartOrAwaitCheckingForUpdateAsync(token);
        if (updateStatus == null || !HasSuccessfullyChecked(updateStatus))
        {
            return SoftwareUpdateResult.FailedToCheckForUpdate;
        }

        // State is non-null here because HasSuccessfullyChecked required it.
        MozartSoftwareUpdateStateValue status = updateStatus.State!.Value;
        switch (status)
        {
            case MozartSoftwareUpdateStateValue.Idle:
            case MozartSoftwareUpdateStateValue.NoUpdatesAvailable:
                return SoftwareUpdateResult.AlreadyUpdated;
            case MozartSoftwareUpdateStateValue.UpdateAvailable:
            case MozartSoftwareUpdateStateValue.DownloadingUpdate:
            case MozartSoftwareUpdateStateValue.UpdateDownloaded:
            case MozartSoftwareUpdateStateValue.InstallingUpdate:
            case MozartSoftwareUpdateStateValue.InstallingAutomaticUpdate:
            case MozartSoftwareUpdateStateValue.InstallationDonePendingReboot:
                // An update already under way is picked up from its current state, so the first
                // command sent depends on that state; see SendStartUpdateAsync.
                return await StartUpgradeAndWaitForCompletionAsync(status, progressCallback, token);
            default:
                return SoftwareUpdateResult.FailedToCheckForUpdate;
        }
    }

    public Task<FullSoftwareUpdateInfo?> GetSpecificFullSoftwareUpdateInfoAsync()
    {
        // GetSpecificFullSoftwareUpdateInfoAsync should be used to get specific info directly from the product after
        // running check for update. In Mozart this is not needed, so it will never be called
        return DebugTask.ShouldNotBeCalledAsync<FullSoftwareUpdateInfo?>(null);
    }

    public Task<SoftwareUpdateResult> RunLanguageUpdateProcessAsync(Action<SoftwareUpdateProgress> progressCallback, string softwareVersionTarget,
        string languageCode, bool withAnalytics = true, CancellationToken token = default)
    {
        // Mozart Manager doesn't support language model updates via UpdateManager
        return DebugTask.ShouldNotBeCalledAsync<SoftwareUpdateResult>(default);
    }

    public async Task<FullSoftwareUpdateInfo?> GetNewFullSoftwareUpdateInfoIfAnyAsync()
    {
        // Example: after SetAutomaticallyUpdateAsync sets ShouldCheckForUpdates, the next call
        // rebuilds the info even though a cached value exists.
        if (_softwareInfo is null || ShouldCheckForUpdates)
        {
            try
            {
                // Cleared before the awaits, so a caller that sets it during the refresh causes
                // another refresh on the next call.
                ShouldCheckForUpdates = false;
                Task<MozartSoftwareUpdateStatus?> statusTask = StartOrAwaitCheckingForUpdateAsync();
                Task<MozartResponse<MozartSoftwareUpdateSettings>?> settingsTask = _mozartApi.SoftwareUpdate.GetSoftwareupdateSettings();
                // The status check and the settings request run concurrently; if either throws,
                // the catch below caches a failure entry.
                await Task.WhenAll(statusTask, settingsTask);

                MozartSoftwareUpdateStatus? softwareStatus = statusTask.Result;
                // A null settings response throws here and also ends in the catch block; a
                // successful response with a null Result gives false for automatic update.
                MozartSoftwareUpdateSettings? updateSettings = settingsTask.Result!.Result;
                // A missing or unparsable current version becomes 0.0, while a missing or
                // unparsable available version means no new version.
                Version softwareVersion = Version.TryParse(softwareStatus?.SoftwareVersion, out Version? version) ? version : new Version(0, 0);
                Version? availableUpdateVersion = Version.TryParse(softwareStatus?.AvailableUpdate, out Version? availableVersion) ? availableVersion : null;
                SoftwareVersion? newVersion = availableUpdateVersion == null ? null : new SoftwareVersion(availableUpdateVersion, softwareStatus?.AvailableUpdate ?? string.Empty);
                SoftwareUpdateState? softwareUpdateState = softwareStatus?.State?.Value.ConvertFromMozartStatus();
                bool isContentPlatformMismatch = softwareUpdateState == SoftwareUpdateState.ContentPlatformMismatch;
                // HasSuccessfullyChecked tolerates null, so a failed check yields a null status
                // here and marks the info as failed.
                bool failedGettingSoftwareInfo = !HasSuccessfullyChecked(softwareStatus!);
                _softwareInfo = new FullSoftwareUpdateInfo(softwareVersion, updateSettings?.AutomaticUpdate ?? false, newVersion,
                    failedGettingSoftwareInfo, isContentPlatformIncompatible: isContentPlatformMismatch);
            }
            catch (Exception e)
            {
                _logger.Warn($"Unable to retreive FullSoftwareUpdateInfo with exception message: {e.Message}");
                // The failure entry is cached like a real one and is returned until
                // ShouldCheckForUpdates is set again.
                _softwareInfo = new FullSoftwareUpdateInfo(new Version(0, 0), false, null, true);
            }
        }

        return _softwareInfo;
    }

    public async Task<(string?, string?)> GetSimpleSWStatusAsync()
    {
        MozartResponse<MozartSoftwareUpdateStatus?> swUpdateResponse = await _mozartApi.SoftwareUpdate.GetSoftwareupdateStatus();
        // Only a successful response yields values; otherwise both parts are null.
        if (swUpdateResponse is { IsSuccessful: true })
        {
            return (swUpdateResponse.Result!.SoftwareVersion, swUpdateResponse.Result!.AvailableUpdate);
        }

        return (null, null);
    }

    public async Task<bool> SetAutomaticallyUpdateAsync(bool shouldAutomaticallyUpdate)
    {
        MozartResponse<MozartSoftwareUpdateSettings?> response = await _mozartApi.SoftwareUpdate.SetSoftwareupdateSettings(new MozartSoftwareUpdateSettings
        {
            AutomaticUpdate = shouldAutomaticallyUpdate
        });
        // Marked stale whether or not the request succeeded, so the next info fetch rereads the
        // automatic update setting.
        ShouldCheckForUpdates = true;
        return response is { IsSuccessful: true };
    }

    public Task<AccessoriesSoftwareUpdateInfo?> GetAccessoriesSoftwareUpdateInfoAsync(string version)
    {
        // Mozart accessories currently are not be upgradeable by the user 
        return Task.FromResult<AccessoriesSoftwareUpdateInfo?>(default);
    }

    private void HandleSoftwareUpdateState(object? sender, Core.Models.Notification.NotificationEventArgs<MozartSoftwareUpdateState?> e)
    {
        // Runs for notifications and for statuses polled by StartUpgradeAndWaitForCompletionAsync;
        // a null args object or notification is ignored.
        MozartSoftwareUpdateState? softwareUpdateInfo = e?.Notification;
        if (softwareUpdateInfo is null)
        {
            return;
        }

        if (softwareUpdateInfo?.Value == MozartSoftwareUpdateStateValue.SchedulerFailed)
        {
            // A scheduler failure is only logged here; HandleCurrentStateAsync turns it into a
            // failed result.
            _logger.Error("Error while updating: reasons");
        }

        int secondsRemaining = softwareUpdateInfo!.SecondsRemaining;
        if (softwareUpdateInfo?.Value == MozartSoftwareUpdateStateValue.Rebooting)
        {
            // The reboot countdown restarts from each Rebooting notification: the product's
            // remaining seconds plus 100, counted from now.
            _rebootingTimeStamp = DateTime.UtcNow;
            _rebootingTimeRemaining = secondsRemaining + 100;
        }

        _lastSecondsRemaining = secondsRemaining;

        // Example: a first notification with 600 s sets the base; a later one with 150 s gives 100
        // - 150/600 × 100 = 75 %. A later notification with 0 s leaves progress unchanged.
        if (_initTimeRemaning == 0)
        {
            _initTimeRemaning = secondsRemaining;
            ProgressInPercentage = 0;
        }
        else if (secondsRemaining > 0)
        {
            ProgressInPercentage = CalculateProgress(secondsRemaining, _initTimeRemaning);
        }

        _logger.Debug(() => $"MOZART - STATE {softwareUpdateInfo.Value} [{DateTime.Now}]");
        // The polling loop in HandleCurrentStateAsync acts on this value at its next tick.
        CurrentUpdateState = softwareUpdateInfo.Value;
    }

    /// <summary>
    /// Sends the command that moves the update on from its current state, then waits through up to
    /// _notificationRetryCounter silence windows for the product to reach Idle or a failure state.
    /// Returns FailedToUpdate when the settings request fails, the command fails, or every window
    /// runs out.
    /// </summary>
    private async Task<SoftwareUpdateResult> StartUpgradeAndWaitForCompletionAsync(MozartSoftwareUpdateStateValue initialUpdateState,
        Action<SoftwareUpdateProgress> progressCallback, CancellationToken token)
    {
        var updateState = initialUpdateState;

        _logger.Debug(() => $"Starting SWUpdate, current state is [{updateState}]");
        var lastProgress = new SoftwareUpdateProgress(updateState.ToCommon(), -1, -1);
        progressCallback?.Invoke(lastProgress);

        // The settings value is used only to check that the product answers; a null response does
        // not stop the update.
        MozartResponse<MozartSoftwareUpdateSettings?> settings = await _mozartApi.SoftwareUpdate.GetSoftwareupdateSettings();
        if (settings != null && !settings.IsSuccessful)
        {
            _logger.Warn($"Failed to get software update settings at the start of software update. Current state is [{updateState}]");
            return SoftwareUpdateResult.FailedToUpdate;
        }

        if (!await SendStartUpdateAsync(updateState))
        {
            _logger.Warn($"Failed to trigger the start of software update. Current state is [{updateState}]");
            return SoftwareUpdateResult.FailedToUpdate;
        }

        // Each round waits until a silence deadline passes; any change in the progress report
        // moves that deadline forward.
        for (int notificationCount = 0; notificationCount < _notificationRetryCounter; notificationCount++)
        {
            DateTime endTime = DateTime.UtcNow + _maxRadioSilenceTime;
            while (DateTime.UtcNow < endTime)
            {
                const int DelayBetweenProgressChecksMs = 500;
                // Cancelling the token throws out of this method as an OperationCanceledException.
                await Task.Delay(DelayBetweenProgressChecksMs, token);

                // Note: we're polling here as we can get some azure messages around the middle of the update 
                (SoftwareUpdateProgress? progressReport, SoftwareUpdateResult? result) = await HandleCurrentStateAsync();

                // A result means Idle or a failure state was reached.
                if (result != null)
                {
                    return result.Value;
                }

                if (progressReport == null)
                {
                    continue;
                }

                lastProgress ??= progressReport;

                // The callback fires only when the report differs from the last one sent, and each
                // change resets the deadline from the new state: 20 minutes for Restarting, 30 for
                // Downloading, otherwise 8.
                if (!lastProgress.Equals(progressReport))
                {
                    lastProgress = progressReport;
                    progressCallback?.Invoke(lastProgress);
                    _logger.Debug(() => $"New progress: {lastProgress.UpdateProgressInPercentage}, state={lastProgress.CurrentSoftwareUpdateState}");
                    if (progressReport?.CurrentSoftwareUpdateState == CommonSoftwareUpdateStatesEnum.Restarting)
                    {
                        endTime = DateTime.UtcNow + _maxRadioSilenceDuringRebootTime;
                    }
                    else if (progressReport?.CurrentSoftwareUpdateState == CommonSoftwareUpdateStatesEnum.Downloading)
                    {
                        endTime = DateTime.UtcNow + _maxRadioSilenceDuringDownloadTime;
                    }
                    else
                    {
                        endTime = DateTime.UtcNow + _maxRadioSilenceTime;
                    }
                }
            }

            _logger.Info($"Radio silence, trying to call for an update. So we have been waiting for {notificationCount * _maxRadioSilenceTime.TotalSeconds} s");
            // After a silent window the status is polled and passed to HandleSoftwareUpdateState
            // as if it were a notification, so the next round starts from fresh state.
            MozartSoftwareUpdateStatus? stateStatus = await GetStatusAsync();
            if (stateStatus is not null)
            {
                HandleSoftwareUpdateState(this, new Core.Models.Notification.NotificationEventArgs<MozartSoftwareUpdateState?>(stateStatus.State));
            }
        }

        // Reached after all rounds end without a result.
        _logger.Info($"Product software statemachine did not transition to an exit state in time. Current state[{updateState}]. Failing update");
        return SoftwareUpdateResult.FailedToUpdate;
    }

    /// <summary>
    /// Reads CurrentUpdateState, performs any action the product waits for, and returns either a
    /// progress report to keep waiting or a final result; each return sets exactly one of the two.
    /// </summary>
    private async Task<(SoftwareUpdateProgress? progressReport, SoftwareUpdateResult? result)> HandleCurrentStateAsync()
    {
        var currentUpdateStatus = string.Empty;
        var commonState = CommonSoftwareUpdateStatesEnum.Ready;
        MozartSoftwareUpdateStateValue updateState = CurrentUpdateState;

        // While the connection is down and the last state is not Rebooting, the report repeats the
        // current progress with state Ready and no command is sent.
        if (_connectionManager?.IsConnected != true && updateState != MozartSoftwareUpdateStateValue.Rebooting)
        {
            currentUpdateStatus = FeatureResources.SetupProductFlowRebooting.Replace(" [break]", "\n");
            return (new SoftwareUpdateProgress(commonState, ProgressInPercentage, _lastSecondsRemaining), null);
        }

        // on some cases we don't get the rebooting state in the notification
        if (_connectionManager?.IsConnected == true && updateState == MozartSoftwareUpdateStateValue.Rebooting)
        {
            // A connected product that last reported Rebooting is asked for its real state; if
            // that poll fails, Rebooting is kept.
            MozartSoftwareUpdateStatus? stateStatus = await GetStatusAsync();
            if (stateStatus is not null)
            {
                updateState = stateStatus.State!.Value;
            }
        }

        switch (updateState)
        {
            case MozartSoftwareUpdateStateValue.DownloadFailed:
            case MozartSoftwareUpdateStateValue.InstallationFailed:
                return (null, SoftwareUpdateResult.FailedToUpdate);
            case MozartSoftwareUpdateStateValue.SchedulerFailed:
                return (null, SoftwareUpdateResult.FailedToUpdate);
            // The Install command is sent again on every poll while the state remains
            // UpdateDownloaded, and the report stays Ready.
            case MozartSoftwareUpdateStateValue.UpdateDownloaded:
                _logger.Info("Triggering Installing state in Manual mode");
                await SendStartUpdateAsync(updateState);
                break;
            case MozartSoftwareUpdateStateValue.InstallingUpdate:
            case MozartSoftwareUpdateStateValue.InstallingAutomaticUpdate:
                // Installing while connected, Restarting if the connection has dropped.
                commonState = _connectionManager?.IsConnected == true ? CommonSoftwareUpdateStatesEnum.Installing : CommonSoftwareUpdateStatesEnum.Restarting;
                break;
            case MozartSoftwareUpdateStateValue.InstallationDonePendingReboot:
                _logger.Info("Triggering reboot state in Manual mode");
                // A reboot is requested on every poll that still sees this state.
                await _mozartApi.PowerApi.Reboot();
                commonState = CommonSoftwareUpdateStatesEnum.Restarting;
                break;
            case MozartSoftwareUpdateStateValue.Rebooting:
                DateTime nowUTC = DateTime.UtcNow;
                // The timestamp check was added because we noticed that the update sometimes got stuck at the same percentage.
                // This was due to the product still sending rebooting notifications constantly after reboot.
                // By comparing notification timestamp with initial rebootstamp we can determine if the notifcation belongs to the initial notification event or not.
                // If not then we ignore.
                if (nowUTC > _rebootingTimeStamp)
                {
                    // Example: a Rebooting notification reporting 200 s sets a 300 s countdown; 60
                    // s later 240 s remain, and with a 600 s base, progress is 100 - 40 = 60 %.
                    TimeSpan remaining = _rebootingTimeStamp.AddSeconds(_rebootingTimeRemaining) - nowUTC;
                    _lastSecondsRemaining = (int)remaining.TotalSeconds;
                    if (_initTimeRemaning > 0)
                    {
                        ProgressInPercentage = CalculateProgress((int)remaining.TotalSeconds, _initTimeRemaning);
                    }
                }

                commonState = CommonSoftwareUpdateStatesEnum.Restarting;
                break;
            // Idle during an update marks the end of the product's state machine;
            // RunUpdateProcessAsync already returned AlreadyUpdated when Idle was seen before
            // starting.
            case MozartSoftwareUpdateStateValue.Idle:
                _logger.Info("Product software statemachine returned to Idle. We consider the update completed");
                return (null, SoftwareUpdateResult.Success);
        }

        // States not handled above, such as UpdateAvailable or DownloadingUpdate, report Ready
        // with the current progress.
        return (new SoftwareUpdateProgress(commonState, ProgressInPercentage, _lastSecondsRemaining), null);
    }

    /// <summary>
    /// Maps the current state to the step that starts or continues the update: Download before
    /// anything is downloaded, Install after the download, a reboot when installation waits for
    /// one. Other states are left for the product to handle and count as success.
    /// </summary>
    private async Task<bool> SendStartUpdateAsync(MozartSoftwareUpdateStateValue updateState)
    {
        MozartSwupdatecommand commandToSend;
        switch (updateState)
        {
            case MozartSoftwareUpdateStateValue.Idle:
            case MozartSoftwareUpdateStateValue.NoUpdatesAvailable:
            case MozartSoftwareUpdateStateValue.UpdateAvailable:
                commandToSend = MozartSwupdatecommand.Download;
                break;
            case MozartSoftwareUpdateStateValue.UpdateDownloaded:
                commandToSend = MozartSwupdatecommand.Install;
                break;
            case MozartSoftwareUpdateStateValue.InstallationDonePendingReboot:
                _logger.Debug(() => "Pending reboot state has been reached, try reboot product");
                MozartEmptyResponse rebootResult = await _mozartApi.PowerApi.Reboot();
                return rebootResult is { IsSuccessful: true };
            default:
                _logger.Info($"Update state: {updateState} should be automatically handled. Will not try transitioning...");
                return true;
        }

        try
        {
            // Only the command request is guarded; an exception from the reboot request above
            // reaches the caller.
            MozartEmptyResponse startUpdateResult = await _mozartApi.SoftwareUpdate.PostSoftwareupdateCommand(commandToSend);
            return startUpdateResult is { IsSuccessful: true };
        }
        catch (Exception exception)
        {
            _logger.Info("Failed in SendStartUpdateAsync with exception message: " + exception.Message);
            return false;
        }
    }

    /// <summary>
    /// Returns the running check when one exists, so concurrent callers share a single check; the
    /// token of the caller that started it governs it, and later callers' tokens are ignored.
    /// </summary>
    private Task<MozartSoftwareUpdateStatus?> StartOrAwaitCheckingForUpdateAsync(CancellationToken cancellationToken = default)
    {
        if (_checkingForUpdateTask is not null && !_checkingForUpdateTask.IsCompleted)
        {
            return _checkingForUpdateTask;
        }

        _checkingForUpdateTask = CheckVersionAndGetStatusAsync(cancellationToken);
        return _checkingForUpdateTask;
    }

    private async Task<MozartSoftwareUpdateStatus?> CheckVersionAndGetStatusAsync(CancellationToken cancellationToken = default)
    {
        try
        {
            // The Download command starts the product's check for updates here; the state is then
            // polled until it settles.
            MozartEmptyResponse checkResponse = await _mozartApi.SoftwareUpdate.PostSoftwareupdateCommand(MozartSwupdatecommand.Download);
            if (checkResponse is not { IsSuccessful: true })
            {
                return null;
            }

            var started = DateTime.UtcNow;

            while (DateTime.UtcNow - started < _maxCheckForUpdatesTime)
            {
                cancellationToken.ThrowIfCancellationRequested();
                var result = await GetStatusAsync();
                _logger.Debug(() => $"Software update version and status {result?.State.Value}");

                // A failed poll stores the enum's default value as the current state.
                CurrentUpdateState = result?.State.Value ?? default;
                // The delay comes before the result is checked, so each poll, including the final
                // one, takes at least 500 ms.
                await Task.Delay(DelayBetweenProgressChecks, cancellationToken);
                // States not listed, or a null status, keep the loop polling until the two-minute
                // limit, after which null is returned.
                switch (result?.State.Value)
                {
                    case MozartSoftwareUpdateStateValue.Idle:
                    case MozartSoftwareUpdateStateValue.NoUpdatesAvailable:
                    case MozartSoftwareUpdateStateValue.UpdateAvailable:
                    case MozartSoftwareUpdateStateValue.DownloadingUpdate:
                    case MozartSoftwareUpdateStateValue.UpdateDownloaded:
                    case MozartSoftwareUpdateStateValue.InstallingUpdate:
                    case MozartSoftwareUpdateStateValue.InstallingAutomaticUpdate:
                    case MozartSoftwareUpdateStateValue.InstallationDonePendingReboot:
                        return result;

                    case MozartSoftwareUpdateStateValue.UpdateCheckFailed:
                        _logger.Info($"Update check failed");
                        return result;
                }
            }

            _logger.Info("Exiting setup with timeout.");
            return null;
        }
        catch (Exception e)
        {
            // Cancellation and request errors both end here and give null, which callers treat as
            // a failed check.
            _logger.Info("Failed in CheckVersionAndGetStatusAsync with exception message: " + e.Message);
            return null;
        }
    }

    private bool HasSuccessfullyChecked(MozartSoftwareUpdateStatus status)
    {
        // A null status or state counts as not checked, as does UpdateCheckFailed.
        return status?.State != null && status.State.Value != MozartSoftwareUpdateStateValue.UpdateCheckFailed;
    }

    private async Task<MozartSoftwareUpdateStatus?> GetStatusAsync()
    {
        try
        {
            MozartResponse<MozartSoftwareUpdateStatus> statusResponse = await _mozartApi.SoftwareUpdate.GetSoftwareupdateStatus();
            // An unsuccessful or null response logs the error and gives null, as does any
            // exception.
            if (statusResponse is not { IsSuccessful: true })
            {
                _logger.Warn($"Failed to get the software update status: {statusResponse?.ResponseError?.ToLogString()}");
                return null;
            }

            return statusResponse.Result;
        }
        catch (Exception exc)
        {
            _logger.Debug(() => "Failed in GetStatusAsync with exception message: " + exc.Message);
            return null;
        }
    }

    /// <summary>
    /// Percentage of the base countdown already elapsed. Example: 150 s with a base of 600 gives
    /// 100 - 25 = 75. Both callers pass a base only when it is non-zero.
    /// </summary>
    private double CalculateProgress(int seconds, int initTimeRemaning) => 100 - ((double)seconds / initTimeRemaning) * 100;
}
